/*
 * Runs the character editor window. It holds the character being edited and exposes commands to
 * create, load, import, save, delete and export it, and it tracks unsaved edits through the shared
 * EditorState. Each path that installs a character (CreateCharacter, LoadCharacter(fileName) and
 * the import service's isLoaded event) sets CharacterData and then calls SubscribeToChanges, so
 * edits raise IsChanged. The project save writes CurrentCharacterData as XML to a .vscc file whose
 * path is kept in currentCharacterFile. The sheet save copies fields into a Character record and
 * writes it as JSON, asking for a location every time. Both saves clear IsChanged, and OnClosing
 * asks before closing while it is set.
 */
using CharacterCreator.Models;
using CharacterCreator.Services;
using CharacterCreator.Windows;
using CommonClasses;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Windows;

namespace CharacterCreator.ViewModels
{
    internal class MainViewModel : Notifier
    {
        /// <summary>
        /// Path of the .vscc project file. It stays null until a project save or a load, and it is
        /// reset to null whenever a new, imported or deleted character replaces the current one, so
        /// the next project save asks for a location.
        /// </summary>
        private string? currentCharacterFile;
        /// <summary>
        /// Created together with the view model, and the constructor hooks its isLoaded event, so a
        /// character produced by the import service reaches this class through IsCharacterLoaded.
        /// </summary>
        private ImportCharacterService importService = new ImportCharacterService();
        public ImportCharacterService ImportService => importService;

        public MainViewModel()
        {
            // Both shared instances come from GetInstance; EditorState's Status text and IsChanged
            // flag are written throughout this class.
            EditorState = EditorState.GetInstance();
            DataBase = DataBase.GetInstance();
            importService.isLoaded += IsCharacterLoaded;
        }

        /// <summary>
        /// Handler for the import service's isLoaded event; a null argument leaves the current
        /// character and its file path untouched.
        /// </summary>
        private void IsCharacterLoaded(CurrentCharacterData? currentCharacterData)
        {
            if (currentCharacterData is not null)
            {
                CharacterData = currentCharacterData;
                // An imported character has no file yet, like a new one.
                currentCharacterFile = null;
                SubscribeToChanges();
            }
        }

        #region Поля, доступы
        private bool visibility;
        /// <summary>
        /// Follows whether a character is present, because CharacterData's setter writes it: false
        /// after deletion, true after any create, load or import.
        /// </summary>
        public bool Visibility
        {
            get => visibility;
            set => SetField(ref visibility, value);
        }

        private CurrentCharacterData? currentCharacterData;
        public CurrentCharacterData? CharacterData
        {
            get => currentCharacterData;
            set
            {
                // The character is stored first and Visibility is derived from the new value
                // afterwards, so assigning null, as DeleteCharacter does, sets Visibility to
                // false.
                SetField(ref currentCharacterData, value);
                Visibility = value is not null;
            }
        }

        private EditorState? editorState;
        /// <summary>
        /// Хранит состояние
        /// </summary>
        public EditorState? EditorState
        {
            get => editorState;
            set => SetField(ref editorState, value);
        }

        private DataBase? dataBase;
        /// <summary>
        /// База данных продуктов
        /// </summary>
        public DataBase? DataBase
        {
            get => dataBase;
            set => SetField(ref dataBase, value);
        }

        private RelayCommand? loadCharacterFile;
        public RelayCommand? LoadCharacterFile
        {
            // Each command is created on first read and cached in its backing field, so bindings
            // reuse one instance; every command below follows the same pattern.
            get => loadCharacterFile ?? (loadCharacterFile = new(obj =>
            {
                LoadCharacter();
            }));
        }
        private RelayCommand? deleteCharacter;
        public RelayCommand? DeleteCharacter
        {
            get => deleteCharacter ?? (deleteCharacter = new(obj =>
            {
                // Only a Yes answer clears anything. It clears the editor's current character and
                // the sheet's character, resets IsChanged so closing no longer warns, and forgets
                // the project path so the next project save asks for a location.
                if (MessageBox.Show("Вы уверены, что хотите удалить даные о персонаже?\nЕсли вы не сохраняли его ранее, то это действие необратимо", "Удаление", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    editorState!.CurrentCharacter = null;
                    CharacterData = null;
                    editorState.IsChanged = false;
                    currentCharacterFile = null;
                }
            }));
        } 

        private RelayCommand? saveCharacter;
        public RelayCommand? SaveCharacter
        {
            get => saveCharacter ?? (saveCharacter = new(obj =>
            {
                SaveCharacterFile();
            }));
        }
        private RelayCommand? saveCharacterProject;
        public RelayCommand? SaveCharacterProject
        {
            get => saveCharacterProject ?? (saveCharacterProject = new(obj =>
            {
                SaveCharacterProjectFile();
            }));
        }
        private RelayCommand? createCharacterList;
        public RelayCommand? CreateCharacterList
        {
            get => createCharacterList ?? (createCharacterList = new(obj =>
            {
                CreatePdf();
            }));
        }

        private void CreatePdf()
        {
            // Any exception from building the card is caught: the user sees a message box, the
            // message and stack trace are logged with a [PDF] prefix, and Status gets a failure
            // text instead of the success text.
            try
            {
                var pdfService = new PdfService();
                pdfService.MakeCharacterCard(CharacterData!);

                EditorState!.Status = "Карточка сохранена";

            }
            catch (System.Exception ex)
            {
                MessageBox.Show("При создании карточки персонажа произошла ошибка. Подробности в лог файле", "Жаль...", MessageBoxButton.OK, MessageBoxImage.Error);
                Logger.Log("[PDF] " + ex.Message + ": " + ex.StackTrace);
                EditorState!.Status = "Так себе пошло...";
            }
        }
        private RelayCommand? addClassCommand;
        public RelayCommand? AddClassCommand
        {
            get => addClassCommand ?? (addClassCommand = new(obj =>
            {
                // Adding a class, like choosing an avatar below, does nothing while no character
                // is loaded.
                if (CharacterData != null)
                {
                    AddClassToCharacter();
                }
            }));
        }
        private RelayCommand? chooseAvatar;
        public RelayCommand? ChooseAvatar
        {
            get => chooseAvatar ?? (chooseAvatar = new(obj =>
            {
                if (CharacterData != null)
                {
                    OpenChooseAvatar();
                }
            }));
        }

        private void OpenChooseAvatar()
        {
            // Only .jpg, .jpeg and .png files are offered. The chosen path string is stored, not
            // the image data, and cancelling leaves the current avatar unchanged.
            var dialog = new OpenFileDialog()
            {
                Filter = "Images |*.jpg;*.jpeg;*.png"
            };
            if (dialog.ShowDialog() == true)
            {
                CharacterData!.ChoosenAvatar = dialog.FileName;
            }
        }

        private void AddClassToCharacter()
        {
            CharacterData!.AddClass();
        }
        private RelayCommand? newCharacter;

        public RelayCommand? NewCharacter
        {
            get => newCharacter ?? (newCharacter = new(obj =>
            {
                CreateCharacter();
            }));
        }
        private RelayCommand? newCharacterByMaster;
        public RelayCommand? NewCharacterByMaster
        {
            get => newCharacterByMaster ?? (newCharacterByMaster = new(obj =>
            {
                Windows.Master.CharacterMasterWindow win = new();
                // The view model is taken from the window before it is shown, so the same instance
                // that collected the answers fills the character afterwards; only a true dialog
                // result builds a character from it.
                var master = (Master.MasterViewModel)win.DataContext;
                if (win.ShowDialog() == true)
                {
                    master.FillCharacter();
                    CreateCharacter(master.CharacterData);
                }
                else
                {
                    // The master's new character took the editor's current one.
                    EditorState!.CurrentCharacter = CharacterData;
                }
            }));
        }
        #endregion

        private void CreateCharacter(CurrentCharacterData? character = null)
        {
            // With no argument, a fresh CurrentCharacterData gets SetDefaultValue; a character
            // from the master is used as passed, without defaults. In both cases the project path
            // is cleared, so the first project save asks where to write.
            currentCharacterFile = null;
            CharacterData = character ?? new CurrentCharacterData();
            if (character is null) CharacterData.SetDefaultValue();
            SubscribeToChanges();
        }

        private void SubscribeToChanges()
        {
            // Hooks SomthingIsChanged on three levels: the character, each parameter, and each
            // ability of each parameter. Only the parameters and abilities present at this call
            // are hooked.
            CharacterData!.PropertyChanged += SomthingIsChanged;
            foreach (var item in CharacterData.Parameters)
            {
                item.PropertyChanged += SomthingIsChanged;
                foreach (var ability in item.Abilities)
                {
                    ability.PropertyChanged += SomthingIsChanged;
                }
            }
        }

        /// <summary>
        /// Installs a change flag on the character
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SomthingIsChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Any property change in a hooked object marks the editor as having unsaved changes;
            // both save methods and DeleteCharacter clear the flag.
            EditorState!.IsChanged = true;
        }
        private void SaveCharacterProjectFile()
        {
            // The location dialog appears only when no path is remembered; after a load or an
            // earlier project save, the same file is rewritten without asking.
            if (currentCharacterFile is null)
            {
                editorState!.Status = "Выбор места сохранения";
                SaveFileDialog sfd = new()
                {
                    FileName = CharacterData!.Name,
                    DefaultExt = ".vscc",
                    Filter = "Character file (.vscc)|*.vscc",
                    RestoreDirectory = true
                };

                if (sfd.ShowDialog() == true)
                {
                    // Only the folder of the chosen file is kept, and the file name is rebuilt
                    // from Name plus .vscc. For example, choosing hero.vscc in folder Chars for a
                    // character named Arin gives Chars\Arin.vscc.
                    string? path = Path.GetDirectoryName(sfd.FileName);
                    currentCharacterFile = Path.Combine(path!, CharacterData!.Name + ".vscc");
                }
                else
                {
                    // Returning here writes nothing, so currentCharacterFile stays null and
                    // IsChanged keeps its value.
                    editorState!.Status = "Отмена сохранения";
                    return;
                }
            }

            if (currentCharacterFile is not null)
            {
                editorState!.Status = "Подготовка файла";
                System.Xml.Serialization.XmlSerializer ser = new(typeof(CurrentCharacterData));
                // The mode depends on File.Exists because Truncate needs an existing file and
                // CreateNew throws if the file already exists.
                FileMode mode = File.Exists(currentCharacterFile) ? FileMode.Truncate : FileMode.CreateNew;

                using (FileStream fs = new(currentCharacterFile, mode))
                {
                    ser.Serialize(fs, CharacterData);
                }

                // There is no try here, so an exception while opening or serializing leaves the
                // command with IsChanged still set and Status at the preparing text.
                EditorState!.IsChanged = false;
                editorState!.Status = "Сохранено";
            }
        }
        /// <summary>
        /// Сохраняет текущего персонажа в json файл
        /// </summary>
        private void SaveCharacterFile()
        {
            // Builds a separate Character record from CharacterData and only then asks where to
            // write it, so the record is built even when the dialog is cancelled.
            editorState!.Status = "Начало компановки данных";
            Character character = new();

            #region Подготовка данных
            // A race picked from the list stores its Id and Name. Without one, only the free-text
            // UserRace is stored and MyRaceId keeps Character's default.
            if (CharacterData!.Race is not null)
            {
                character.MyRaceId = CharacterData!.Race.Id;
                character.UserRace = CharacterData!.Race.Name;
            }
            else
            {
                character.UserRace = CharacterData.UserRace;
            }
            if (CharacterData!.Alignment is not null)
            {
                // Alignment, save throw and size are stored as integer enum values, and a null
                // choice leaves the Character default in place.
                character.Alignment = (int)CharacterData!.Alignment!.Type;
            }

            character.Armor = CharacterData.Armor;
            character.Speed = CharacterData.Speed;
            character.IniBonus = CharacterData.IniBonus;
            character.CurrentHitPoints = CharacterData.CurrentHitPoints;
            character.HitPoints = CharacterData.HitPoints;

            character.Copper = CharacterData.Copper;
            character.Silver = CharacterData.Silver;
            character.Gold = CharacterData.Gold;

            character.CurrentHitPoints = CharacterData.CurrentHitPoints;
            character.TempHitPoints = CharacterData.TempHitPoints;
            character.TempCurrentHitPoints = CharacterData.TempCurrentHitPoints;

            character.HasInspiration = CharacterData.HasInspiration;
            character.HitDiceCount = CharacterData.HitDiceCount;

            if (CharacterData.SaveThrow != null)
            {
                character.SelectedSaveThrowKey = (int)CharacterData.SaveThrow.PropertyType;
            }

            character.Inspiration = CharacterData.Inspiration;
            character.EyeEnabled = CharacterData.EyeEnabled;
            character.CellEyeValue = CharacterData.CellEyeValue;
            character.SeeInTheDark = CharacterData.SeeInTheDark;
            character.TwoHanded = CharacterData.TwoHanded;

            if (CharacterData.SelectedSize != null)
            {
                character.SizeIndex = (int)CharacterData.SelectedSize.Type;
            }

            if (character.Classes == null)
            {
                character.Classes = new List<CharacterClass>();
            }

            // The parameters go into a new list on the record, so the record does not hold
            // CharacterData's own collection.
            character.Parameters = new List<Parameter>(CharacterData.Parameters);

            if (CharacterData.CharacterClasses.Count > 0)
            {
                foreach (var item in CharacterData.CharacterClasses)
                {
                    // The entry's Level is written onto its SelectedClass object itself before
                    // that object is added to the record.
                    var newClass = item.SelectedClass;
                    newClass!.Level = item.Level;
                    character.Classes.Add(newClass);
                }
            }
            var resList = new List<string>();
            var immList = new List<string>();
            var vulnList = new List<string>();
            // One damage type can land in several lists. Each list stores integer enum values as
            // text joined by '|': resist on types 2 and 5 gives "2|5", and no flagged type gives
            // an empty string.
            foreach (var damage in CharacterData.Damages)
            {
                if (damage.IsResist)
                {
                    resList.Add(((int)damage.Type).ToString());
                }
                if (damage.IsVulner)
                {
                    vulnList.Add(((int)damage.Type).ToString());
                }
                if (damage.IsImmun)
                {
                    immList.Add(((int)damage.Type).ToString());
                }
            }
            character.DamageResist = string.Join('|', resList);
            character.DamageImmun = string.Join('|', immList);
            character.DamageVulner = string.Join('|', vulnList);
            // A character without an Id gets a new GUID only in the record; CharacterData.Id is
            // not changed, so each sheet save of such a character gets a fresh value.
            character.Id = CharacterData.Id ?? System.Guid.NewGuid().ToString();
            // Only checked languages, and below only checked tools, are stored, as their Ids
            // joined by '|'.
            character.Languages = string.Join('|', CharacterData.CharacterLanguages.Where(i => i.IsChecked).Select(i => i.Id).ToList());

            // All inventory items go into this one container with CapacityCount 0, which is then
            // added to the record's InventoryItems.
            var packet = new InventoryCase() { CapacityCount = 0, Name = "Сумка" };

            foreach (var item in CharacterData.InventoryItems)
            {
                // ExpandoObject lets the two item shapes serialize with different members. An item
                // with an Id gets Id plus five false flags, an item without one gets SimpleItem
                // and Weight, and both get Count.
                dynamic inventoryItem = new ExpandoObject();
                if (item.Id is not null)
                {
                    inventoryItem.Id = item.Id;
                    inventoryItem.IsMagicGlow = false;
                    inventoryItem.IsMagicFocus = false;
                    inventoryItem.IsRecognized = false;
                    inventoryItem.OnEquip = false;
                    inventoryItem.Focused = false;
                }
                else
                {
                    inventoryItem.SimpleItem = item.SimpleItem;
                    inventoryItem.Weight = item.Weight;
                }
                inventoryItem.Count = item.Count;

                packet.Items.Add(inventoryItem);
            }

            character.InventoryItems.Add(packet);

            character.InstrumentsSelected = string.Join('|', CharacterData.Tools.Where(i => i.IsChecked).Select(i => i.Id).ToList());

            character.Spells = CharacterData.Spells.Select(i => i.Id).ToList();
            #endregion

            character.Note = CharacterData.Note;

            #region Сохранение
            editorState.Status = "Выбор места сохранения";
            SaveFileDialog sfd = new()
            {
                FileName = CharacterData!.Name,
                DefaultExt = ".json",
                Filter = "Character sheet (.json)|*.json",
                RestoreDirectory = true
            };

            if (sfd.ShowDialog() == true)
            {
                string? path = Path.GetDirectoryName(sfd.FileName);
                // As in the project save, only the folder is kept and the name becomes Name plus
                // .json; StreamWriter overwrites an existing file at that path.
                path = Path.Combine(path!, CharacterData!.Name + ".json");
                var options = new System.Text.Json.JsonSerializerOptions
                {
                    Encoder = System.Text.Encodings.Web.JavaScriptEncoder.Create(System.Text.Unicode.UnicodeRanges.BasicLatin, System.Text.Unicode.UnicodeRanges.Cyrillic),
                    WriteIndented = true
                };
                editorState!.Status = "Подготовка файла";
                string json = System.Text.Json.JsonSerializer.Serialize(character, options);
                editorState!.Status = "Сохранение файла";
                using StreamWriter sw = new(path);
                sw.Write(json);
                sw.Close();
                EditorState!.IsChanged = false;
                editorState.Status = "Сохранено";
            }
            else
            {
                editorState.Status = "Отмена сохранения";
            }

            #endregion
        }
        /// <summary>
        /// Загружает персонажа
        /// </summary>
        /// <param name="fileName">Путь до файла</param>
        public void LoadCharacter(string fileName)
        {
            // Exceptions from opening or deserializing propagate to the caller; the parameterless
            // overload catches them. FileMode.OpenOrCreate creates an empty file when the path
            // does not exist.
            System.Xml.Serialization.XmlSerializer ser = new(typeof(CurrentCharacterData));
            using (FileStream fs = new(fileName, FileMode.OpenOrCreate))
            {
                CharacterData = ser.Deserialize(fs) as CurrentCharacterData;
                // The path is stored once the character is read, so later project saves go back to this file.
                currentCharacterFile = fileName;
                // LoadData and then SubscribeToChanges run after deserialization. Changes made by
                // LoadData happen before any handler is attached, so they do not set IsChanged.
                CharacterData!.LoadData();
                SubscribeToChanges();
            }
        }

        /// <summary>
        /// Загружает персонажа
        /// </summary>
        private void LoadCharacter()
        {
            // Only .vscc files are offered; cancelling does nothing, and an exception from
            // LoadCharacter(fileName) is shown as a message box with its text.
            OpenFileDialog ofd = new()
            {
                DefaultExt = ".vscc",
                Filter = "Character file|*.vscc"
            };
            try
            {

                if (ofd.ShowDialog() == true)
                {
                    LoadCharacter(ofd.FileName);
                }
            }
            catch (System.Exception ex)
            {
                // A half-read character made itself the current one, so the sheet's character
                // becomes the current one again.
                EditorState!.CurrentCharacter = CharacterData;
                MessageBox.Show(ex.Message, "Ошибка загрузки", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Отлавливает закрытие окна
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void OnClosing(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            // Если данные не сохранены предупреждаем об этом
            if (EditorState!.IsChanged && MessageBox.Show(
                "Есть несохранённые изменения. Вы уверены, что хотите закрыть редактор без сохранения?",
                "Внимание",
                MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                // Cancelling the event keeps the window open. When IsChanged is false, &&
                // short-circuits, so no message box appears and the window closes.
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Метод, вызываемый при первом запуске редактора. Ловит файл с информацией и при необходимости открывает его
        /// </summary>
        internal void OpenFirstRun()
        {
            // The notes file is looked up in the application's base directory. It is shown once in
            // a modal window and then deleted, so the window appears only while the file exists.
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "first_run.notes");
            if (File.Exists(fileName))
            {
                var win = new InformationWindow();
                win.SetText(File.ReadAllText(fileName));
                win.ShowDialog();

                // Deletion comes after the modal window closes; if showing it throws, the file
                // stays for the next start.
                File.Delete(fileName);
            }
        }
        /// <summary>
        /// Метод, вызываемый при не первом запуске текущей версии. Ловит файл с информацией и при необходимости открывает его
        /// </summary>
        internal void OpenFirstVersionRun()
        {
            // Follows the same show-then-delete pattern as OpenFirstRun but uses release.notes, so
            // the two files are shown and removed independently.
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "release.notes");
            if (File.Exists(fileName))
            {
                var win = new InformationWindow();
                win.SetText(File.ReadAllText(fileName));
                win.ShowDialog();

                File.Delete(fileName);
            }
        }
    }
}
