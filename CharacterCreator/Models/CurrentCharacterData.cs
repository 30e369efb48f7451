/*
 * Holds one character sheet as bindable properties, each set through Notifier.SetField so views
 * hear every replacement. A new object first becomes EditorState's current character. Then
 * SetDefaultValue fills a blank sheet, or LoadData rebuilds the choice lists and re-links stored
 * selections after XmlSerializer has read a file. One of the two must run before ClassList,
 * InventoryService or the commands are used. Level and ProfiencyBonus have no storage: they are
 * recomputed from the CharacterClasses rows, and handlers on that collection and on each row
 * announce both when a row is added, removed or changes level.
 */
using CharacterCreator.Services;
using CharacterCreator.ViewModels;
using CharacterCreator.Windows;
using CommonClasses;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CharacterCreator.Models
{
    /// <summary>
    /// The character being edited; MainViewModel writes it to and reads it from .vscc files with
    /// XmlSerializer. The lists that only offer choices are not written: LoadData makes them again.
    /// </summary>
    public class CurrentCharacterData : Notifier
    {
        /// <summary>
        /// Makes the new object the editor's current character and nothing else: Parameter, Ability
        /// and Attack read that character while they are built, also while XmlSerializer reads a
        /// file, and XmlSerializer would add to lists that the constructor filled.
        /// </summary>
        public CurrentCharacterData()
        {
            EditorState.GetInstance().CurrentCharacter = this;
        }

        private string? id;
        public string? Id
        {
            get => id;
            set => SetField(ref id, value);
        }

        private string name;
        public string Name
        {
            get => name;
            set => SetField(ref name, value);
        }

        /// <summary>
        /// Written to the file; LoadData swaps it for the entry of Races with the same Id, so the
        /// selection is an object the list holds.
        /// </summary>
        private Race? race;
        public Race? Race
        {
            get => race;
            set => SetField(ref race, value);
        }

        private ObservableCollection<Race> races;
        [XmlIgnore]
        public ObservableCollection<Race> Races
        {
            get => races;
            set => SetField(ref races, value);
        }

        /// <summary>
        /// Free text, next to the Race choice; the Long Story Short import puts the file's race
        /// here.
        /// </summary>
        private string userRace;
        public string UserRace
        {
            get => userRace;
            set => SetField(ref userRace, value);
        }

        /// <summary>
        /// LoadData matches the stored value against Alignments by Type.
        /// </summary>
        private Alignment? alignment;
        public Alignment? Alignment
        {
            get => alignment;
            set => SetField(ref alignment, value);
        }

        private ObservableCollection<Alignment> alignments;
        [XmlIgnore]
        public ObservableCollection<Alignment> Alignments
        {
            get => alignments;
            set => SetField(ref alignments, value);
        }

        /// <summary>
        /// Medium on a new sheet; LoadData matches it against Sizes by Type, leaving null when no
        /// size has that Type.
        /// </summary>
        private Size? selectedSize;
        public Size? SelectedSize
        {
            get => selectedSize;
            set => SetField(ref selectedSize, value);
        }

        private ObservableCollection<Size> sizes;
        [XmlIgnore]
        public ObservableCollection<Size> Sizes
        {
            get => sizes;
            set => SetField(ref sizes, value);
        }

        private int speed;
        public int Speed
        {
            get => speed;
            set => SetField(ref speed, value);
        }

        private int armor;
        public int Armor
        {
            get => armor;
            set => SetField(ref armor, value);
        }

        private int iniBonus;
        public int IniBonus
        {
            get => iniBonus;
            set => SetField(ref iniBonus, value);
        }

        private int hitPoints;
        public int HitPoints
        {
            get => hitPoints;
            set => SetField(ref hitPoints, value);
        }

        private int currentHitPoints;
        public int CurrentHitPoints
        {
            get => currentHitPoints;
            set => SetField(ref currentHitPoints, value);
        }

        private int tempHitPoints;
        public int TempHitPoints
        {
            get => tempHitPoints;
            set => SetField(ref tempHitPoints, value);
        }

        private int tempCurrentHitPoints;
        public int TempCurrentHitPoints
        {
            get => tempCurrentHitPoints;
            set => SetField(ref tempCurrentHitPoints, value);
        }

        private int hitDiceCount;
        public int HitDiceCount
        {
            get => hitDiceCount;
            set => SetField(ref hitDiceCount, value);
        }

        private string hitDiceFormula;
        public string HitDiceFormula
        {
            get => hitDiceFormula;
            set => SetField(ref hitDiceFormula, value);
        }

        private int inspiration;
        public int Inspiration
        {
            get => inspiration;
            set => SetField(ref inspiration, value);
        }

        private bool hasInspiration;
        public bool HasInspiration
        {
            get => hasInspiration;
            set => SetField(ref hasInspiration, value);
        }

        private bool eyeEnabled;
        public bool EyeEnabled
        {
            get => eyeEnabled;
            set => SetField(ref eyeEnabled, value);
        }

        private bool seeInTheDark;
        public bool SeeInTheDark
        {
            get => seeInTheDark;
            set => SetField(ref seeInTheDark, value);
        }

        private int cellEyeValue;
        public int CellEyeValue
        {
            get => cellEyeValue;
            set => SetField(ref cellEyeValue, value);
        }

        private bool twoHanded;
        public bool TwoHanded
        {
            get => twoHanded;
            set => SetField(ref twoHanded, value);
        }

        private int copper;
        public int Copper
        {
            get => copper;
            set => SetField(ref copper, value);
        }

        private int silver;
        public int Silver
        {
            get => silver;
            set => SetField(ref silver, value);
        }

        private int gold;
        public int Gold
        {
            get => gold;
            set => SetField(ref gold, value);
        }

        private int experience;
        public int Experience
        {
            get => experience;
            set => SetField(ref experience, value);
        }

        /// <summary>
        /// Starts empty rather than null, so a blank sheet has text to bind.
        /// </summary>
        private string note = string.Empty;
        public string Note
        {
            get => note;
            set => SetField(ref note, value);
        }

        private string skills = string.Empty;
        public string Skills
        {
            get => skills;
            set => SetField(ref skills, value);
        }

        private string? choosenAvatar;
        public string? ChoosenAvatar
        {
            get => choosenAvatar;
            set => SetField(ref choosenAvatar, value);
        }

        /// <summary>
        /// Written to the file, unlike the choice lists; LoadData keeps these same objects and only
        /// reprocesses them.
        /// </summary>
        private ObservableCollection<Parameter> parameters;
        public ObservableCollection<Parameter> Parameters
        {
            get => parameters;
            set => SetField(ref parameters, value);
        }

        /// <summary>
        /// Restored in LoadData as the entry of Parameters with the same Name, or null.
        /// </summary>
        private Parameter? saveThrow;
        public Parameter? SaveThrow
        {
            get => saveThrow;
            set => SetField(ref saveThrow, value);
        }

        /// <summary>
        /// Catalogue of classes to choose from, not written to the file; AddClass() takes its first
        /// entry, and LoadData finds each stored row's class here by Id.
        /// </summary>
        private ObservableCollection<CharacterClass> classList;
        [XmlIgnore]
        public ObservableCollection<CharacterClass> ClassList
        {
            get => classList;
            set => SetField(ref classList, value);
        }

        private ObservableCollection<Damage> damages;
        public ObservableCollection<Damage> Damages
        {
            get => damages;
            set => SetField(ref damages, value);
        }

        private ObservableCollection<Language> characterLanguages;
        public ObservableCollection<Language> CharacterLanguages
        {
            get => characterLanguages;
            set => SetField(ref characterLanguages, value);
        }

        /// <summary>
        /// Plain lists: adding to one or checking an entry raises nothing, only replacing the whole
        /// list through the setter does.
        /// </summary>
        private List<EquipmentType> tools;
        public List<EquipmentType> Tools
        {
            get => tools;
            set => SetField(ref tools, value);
        }

        private List<EquipmentType> armorTypes;
        public List<EquipmentType> ArmorTypes
        {
            get => armorTypes;
            set => SetField(ref armorTypes, value);
        }

        private List<EquipmentType> weaponTypes;
        public List<EquipmentType> WeaponTypes
        {
            get => weaponTypes;
            set => SetField(ref weaponTypes, value);
        }

        /// <summary>
        /// The stored records; LoadData clears this list and replays each record through a new
        /// InventoryService.
        /// </summary>
        private List<InventoryItem> inventoryItems;
        public List<InventoryItem> InventoryItems
        {
            get => inventoryItems;
            set => SetField(ref inventoryItems, value);
        }

        private ObservableCollection<Spell> spells;
        public ObservableCollection<Spell> Spells
        {
            get => spells;
            set => SetField(ref spells, value);
        }

        private ObservableCollection<Attack> attacks;
        public ObservableCollection<Attack> Attacks
        {
            get => attacks;
            set => SetField(ref attacks, value);
        }

        private ObservableCollection<PersonalClass> characterClasses;
        public ObservableCollection<PersonalClass> CharacterClasses
        {
            get => characterClasses;
            set
            {
                // The old collection loses its handler, so its later changes no longer move Level.
                if (characterClasses != null)
                {
                    characterClasses.CollectionChanged -= CharacterClassesChanged;
                }
                SetField(ref characterClasses, value);
                if (characterClasses != null)
                {
                    characterClasses.CollectionChanged += CharacterClassesChanged;
                    // CollectionChanged only reports later additions, so rows already in the new
                    // collection are subscribed here one by one.
                    foreach (var item in characterClasses)
                    {
                        item.PropertyChanged += CharacterClassChanged;
                    }
                }
                // Raised even when SetField found the same collection, so Level and ProfiencyBonus
                // are announced on every assignment.
                LevelChanged();
            }
        }

        private InventoryService inventoryService;
        [XmlIgnore]
        public InventoryService InventoryService
        {
            get => inventoryService;
            set
            {
                SetField(ref inventoryService, value);
                // Every inventory change marks the character as changed.
                inventoryService.IsChanged += () => OnPropertyChanged(nameof(InventoryItems));
            }
        }

        /// <summary>
        /// The sum of the class rows' levels, 0 with no row.
        /// </summary>
        public int Level => CharacterClasses?.Sum(i => i.Level) ?? 0;

        /// <summary>
        /// The Services prefix is spelled out because the property has the class's name. The bonus
        /// table, as the tests check it: level 0 or 4 gives 2, 5 gives 3, 20 gives 6 and 21 gives
        /// 0.
        /// </summary>
        public int ProfiencyBonus => Services.ProfiencyBonus.GetBonus(Level);

        /// <summary>
        /// Gives a PropertyChanged handler to the rows the event reports as added and takes it from
        /// those reported as removed, then announces Level. Example: adding one row of level 3 to
        /// rows summing 4 announces Level 7.
        /// </summary>
        private void CharacterClassesChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (PersonalClass item in e.NewItems)
                {
                    item.PropertyChanged += CharacterClassChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (PersonalClass item in e.OldItems)
                {
                    item.PropertyChanged -= CharacterClassChanged;
                }
            }
            LevelChanged();
        }

        private void CharacterClassChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only a row's Level matters here; a row changing anything else leaves Level and the
            // bonus untouched.
            if (e.PropertyName == nameof(PersonalClass.Level))
            {
                LevelChanged();
            }
        }

        private void LevelChanged()
        {
            // Neither property has a setter or field, so these two calls are how bindings learn
            // that the class rows changed them.
            OnPropertyChanged(nameof(Level));
            OnPropertyChanged(nameof(ProfiencyBonus));
        }

        /// <summary>
        /// Fills a new, blank sheet.
        /// </summary>
        public void SetDefaultValue()
        {
            var dataBase = DataBase.GetInstance();
            Name = "Новый персонаж";
            Speed = 30;
            // An empty class list first, so Level is 0 on a new sheet.
            CharacterClasses = new ObservableCollection<PersonalClass>();
            Parameters = dataBase.GetParametersForCharacter();
            Races = dataBase.GetRaces();
            Alignments = dataBase.GetAllAligments();
            Sizes = dataBase.GetSizes();
            // First throws if GetSizes holds no Medium size.
            SelectedSize = Sizes.First(i => i.Type == SizeType.Medium);
            ClassList = dataBase.GetCharacterClasses();
            Damages = dataBase.GetDamageTypes();
            // Each language is copied into a new Language, so checking one on this sheet changes
            // no entry of DataBase.Languages.
            CharacterLanguages = new ObservableCollection<Language>(dataBase.Languages.Select(i => new Language().SetLanguage(i.Id, i.Name)));
            Tools = dataBase.GetTools();
            ArmorTypes = dataBase.GetArmorTypes();
            // GetWeaponTypes' list is shared between characters, so each character checks its own copies.
            WeaponTypes = dataBase.GetWeaponTypes().Select(i => new EquipmentType(i.Type)).ToList();
            Attacks = new ObservableCollection<Attack>();
            Spells = new ObservableCollection<Spell>();
            InventoryItems = new List<InventoryItem>();
            // Created last and given this character; its setter also hooks the service's
            // IsChanged.
            InventoryService = new InventoryService(this);
        }

        /// <summary>
        /// Rebuilds, after XmlSerializer has read a file, what a file does not carry.
        /// </summary>
        public void LoadData()
        {
            var dataBase = DataBase.GetInstance();
            // Takes the current-character place again, since any CurrentCharacterData built after
            // this one took it, and objects rebuilt below read the current character.
            EditorState.GetInstance().CurrentCharacter = this;

            // The deserialized Race is a separate object with the same Id as a list entry; it is
            // kept just long enough to find that entry.
            var race = Race;
            Races = dataBase.GetRaces();
            Race = Races.FirstOrDefault(i => i.Id == race?.Id);
            var alignment = Alignment;
            Alignments = dataBase.GetAllAligments();
            Alignment = Alignments.FirstOrDefault(i => i.Type == alignment?.Type);
            var size = SelectedSize;
            Sizes = dataBase.GetSizes();
            SelectedSize = Sizes.FirstOrDefault(i => i.Type == size?.Type);
            ClassList = dataBase.GetCharacterClasses();

            // Parameters are processed before the SaveThrow lookup below, which compares Names.
            foreach (var parameter in Parameters)
            {
                parameter.SetTypeByName();
                parameter.SetNameByType();
            }
            var saveThrow = SaveThrow;
            SaveThrow = Parameters.FirstOrDefault(i => i.Name == saveThrow?.Name);

            // Each attack's stored selection is replaced by the parameter of the same Name in that
            // attack's own Parameters, or null when none matches.
            foreach (var attack in Attacks)
            {
                var selected = attack.SelectedParameter;
                attack.SelectedParameter = attack.Parameters.FirstOrDefault(i => i.Name == selected?.Name);
            }

            // The stored rows are copied before Clear, then each is rebuilt through AddClass with
            // the catalogue class of the same Id and its stored level; First throws when a stored
            // Id is missing from ClassList.
            var classes = CharacterClasses.ToList();
            CharacterClasses.Clear();
            foreach (var item in classes)
            {
                AddClass(ClassList.First(i => i.Id == item.SelectedClass.Id), item.Level);
            }

            // The service adds the records again, so it works from a copy of the stored list.
            var items = InventoryItems.ToList();
            // Emptied before the service is made so the replayed records are not added next to the
            // old ones.
            InventoryItems.Clear();
            InventoryService = new InventoryService(this);
            foreach (var item in items)
            {
                // A record with an Id is a catalogue item; one without is a free item carried by
                // its SimpleItem text and Weight.
                if (item.Id != null)
                {
                    InventoryService.AddItemToInventory(item.Id, item.Count);
                }
                else
                {
                    InventoryService.AddSimpleItemToInventory(item.SimpleItem, item.Count, item.Weight);
                }
            }
        }

        public void AddClass()
        {
            // A new row of the catalogue's first class at level 1; First throws when ClassList is
            // empty and fails when it was never filled.
            AddClass(ClassList.First(), 1);
        }

        public void AddClass(CharacterClass characterClass, int level)
        {
            // Adding to the collection fires CharacterClassesChanged, which subscribes the row and
            // announces the new Level.
            CharacterClasses.Add(new PersonalClass().SetClass(characterClass, level));
        }

        private RelayCommand addAttack;
        public RelayCommand AddAttack
        {
            // Built on first read and cached in the field, so bindings get the same command each
            // time.
            get => addAttack ?? (addAttack = new RelayCommand(obj =>
            {
                // The command adds nothing itself; AddAttackViewModel.EditItWindow puts a
                // confirmed result that is not yet listed into the Attacks of EditorState's
                // current character.
                new AddAttackViewModel().EditIt.Execute(null);
            }));
        }

        private RelayCommand editAttack;
        public RelayCommand EditAttack
        {
            get => editAttack ?? (editAttack = new RelayCommand(obj =>
            {
                // The parameter must be an Attack; EditItWindow skips adding when Attacks already
                // contains the dialog's result.
                new AddAttackViewModel { Attack = (Attack)obj }.EditIt.Execute(null);
            }));
        }

        private RelayCommand addSpell;
        public RelayCommand AddSpell
        {
            get => addSpell ?? (addSpell = new RelayCommand(obj =>
            {
                var window = new AddSpellWindow();
                // ShowDialog returns a nullable bool, so a closed or cancelled dialog adds no
                // spell.
                if (window.ShowDialog() == true)
                {
                    Spells.Add(window.SelectedSpell);
                }
            }));
        }

        private RelayCommand editExperience;
        public RelayCommand EditExperience
        {
            get => editExperience ?? (editExperience = new RelayCommand(obj =>
            {
                new AddExperienceWindow().ShowDialog();
                // Enough experience for the next level: the user spreads the new levels over the classes.
                if (CharacterClasses.Count > 0 && Experience >= DataBase.GetInstance().GetMaxExperienceByLevel(Level))
                {
                    // Reached only when at least one class row exists and Experience meets the
                    // threshold for the current Level; the check runs after the experience dialog
                    // closes.
                    new UpYourClass().ShowDialog();
                }
            }));
        }
    }
}
