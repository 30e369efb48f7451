/*
 * Imports a character from a JSON file the user picks in a file dialog. The file is deserialized
 * into the DMHelpmate classes, then mapped onto a fresh CurrentCharacterData that has its defaults
 * set. References to races, tools, languages, spells, items, parameters, classes and damage types
 * are resolved against lookup lists. An unresolved reference adds a message to logList and the
 * import goes on. Callers check IsHaveErrors or GetErrors after Import, since each Import clears
 * the list first. A cancelled dialog returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using CharacterCreator.Models;
using CharacterCreator.Services.Import.Importers.DMHelpmate.Classes;
using Microsoft.Win32;

namespace CharacterCreator.Services.Import.Drivers
{
    class DMHelpmateDriver : IImportDriver
    {
        /// <summary>
        /// GetErrors hands out this same list instance, so a later Import clears the list a caller
        /// is holding.
        /// </summary>
        private List<string> logList = new List<string>();

        public bool IsHaveErrors()
        {
            return logList.Count > 0;
        }

        public List<string> GetErrors()
        {
            return logList;
        }

        public CurrentCharacterData Import()
        {
            // Cleared before the dialog, so a cancelled import also reports no errors.
            logList.Clear();
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.DefaultExt = ".json";
            openFile.Filter = "Character sheet (.json)|*.json";
            // ShowDialog returns a nullable bool; only true goes on, and false or null falls
            // through to return null.
            bool? result = openFile.ShowDialog();
            if (result == true)
            {
                var jsonString = File.ReadAllText(openFile.FileName);
                // Lets the parser skip comments inside the file.
                var options = new JsonSerializerOptions
                {
                    ReadCommentHandling = JsonCommentHandling.Skip,
                };
                var character = JsonSerializer.Deserialize<Importers.DMHelpmate.Classes.Character>(jsonString, options);
                CurrentCharacterData characterData = new CurrentCharacterData();
                // Defaults go in first, so every mapped value below overwrites a default rather
                // than being overwritten by one.
                characterData.SetDefaultValue();
                // The sheet's name comes from the file name, e.g. "Hero.json" gives "Hero".
                characterData.Name = Path.GetFileNameWithoutExtension(openFile.FileName);
                // Only the empty string is skipped; null is not equal to string.Empty, so a null
                // UserRace is copied.
                if (character.UserRace != string.Empty)
                {
                    characterData.UserRace = character.UserRace;
                }

                if (character.MyRaceId != null)
                {
                    // An unknown race id leaves Race null and adds no log entry.
                    characterData.Race = characterData.Races.Where(i => i.Id == character.MyRaceId).FirstOrDefault();
                }

                characterData.Speed = character.Speed;
                characterData.CellEyeValue = character.CellEyeValue;
                characterData.EyeEnabled = character.EyeEnabled;
                characterData.SeeInTheDark = character.SeeInTheDark;
                characterData.Gold = character.Gold;
                characterData.Silver = character.Silver;
                characterData.Copper = character.Copper;
                characterData.HitPoints = character.HitPoints;
                characterData.CurrentHitPoints = character.CurrentHitPoints;
                characterData.TempHitPoints = character.TempHitPoints;
                characterData.TempCurrentHitPoints = character.TempCurrentHitPoints;
                characterData.HasInspiration = character.HasInspiration;
                characterData.HitDiceCount = character.HitDiceCount;
                characterData.TwoHanded = character.TwoHanded;
                // A key of 0 or less leaves the default SaveThrow; a positive key is compared with
                // each PropertyType's integer value.
                if (character.SelectedSaveThrowKey > 0)
                {
                    characterData.SaveThrow = characterData.Parameters.Where(i => (int)i.PropertyType == character.SelectedSaveThrowKey).FirstOrDefault();

                }
                // Assigned even when no alignment type matches, in which case Alignment becomes
                // null.
                characterData.Alignment = characterData.Alignments.FirstOrDefault(i => (int)i.Type == character.Alignment);

                if (character.InstrumentsSelected != null)
                {
                    // The field holds pipe-separated tool ids, e.g. "a|b" checks two tools; ids
                    // with no match are ignored and not logged.
                    foreach (var instrumentsId in character.InstrumentsSelected.Split('|'))
                    {
                        var item = characterData.Tools.Where(i => i.Id == instrumentsId).FirstOrDefault();
                        if (item != null)
                        {
                            item.IsChecked = true;
                        }
                    }
                }

                // First throws InvalidOperationException when no size has a Type equal to
                // SizeIndex.
                characterData.SelectedSize = characterData.Sizes.Where(i => (int)i.Type == character.SizeIndex).First();
                if (character.Languages != string.Empty)
                {
                    foreach (var language in character.Languages.Split('|'))
                    {
                        // Each pipe-separated token goes through int.Parse, so a token that is not
                        // a number throws FormatException.
                        var item = characterData.CharacterLanguages.Where(i => i.Id == int.Parse(language)).FirstOrDefault();
                        if (item != null)
                        {
                            item.IsChecked = true;
                        }
                    }
                }

                characterData.Inspiration = character.Inspiration;
                characterData.Armor = character.Armor;
                characterData.IniBonus = character.IniBonus;
                characterData.Note = character.Note;
                // Replaced with a new collection so only the imported spells remain.
                characterData.Spells = new System.Collections.ObjectModel.ObservableCollection<Spell>();
                DataBase dataBase = DataBase.GetInstance();
                foreach (var spellId in character.Spells)
                {
                    var spell = dataBase.spells.Where(i => i.Id == spellId).FirstOrDefault();
                    if (spell != null)
                    {
                        characterData.Spells.Add(spell);
                    }
                    else
                    {
                        logList.Add("Не найдено заклинание с ID: " + spellId);
                    }
                }

                // Container details such as Name and capacity are not carried over. Items with an
                // Id go through AddItemToInventory, and a false result is logged as missing. Items
                // without an Id are free-text entries added with their count and weight.
                foreach (var inItem in character.InventoryItems)
                {
                    foreach (var item in inItem.Items)
                    {
                        if (item.Id != null)
                        {
                            if (!characterData.InventoryService.AddItemToInventory(item.Id, item.Count))
                            {
                                logList.Add(string.Format("Не найдено предмет с ID: {0}", item.Id));
                            }
                        }
                        else
                        {
                            characterData.InventoryService.AddSimpleItemToInventory(item.SimpleItem, item.Count, item.Weight);
                        }
                    }
                }

                foreach (var parameter in character.Parameters)
                {
                    // Matches by enum name, so the file's Name must equal PropertyType.ToString()
                    // exactly.
                    var charParam = characterData.Parameters.Where(i => i.PropertyType.ToString() == parameter.Name).FirstOrDefault();
                    if (charParam == null)
                    {
                        logList.Add(string.Format("Не найдена характеристика: {0}", parameter.Name));
                        continue;
                    }
                    charParam.Value = parameter.Value;
                    charParam.Proficiency = parameter.Proficiency;
                    // Abilities are matched by position: the imported ability at index i sets the
                    // proficiency of the ability whose FixedIndex is i.
                    for (int i = 0; i < parameter.Abilities.Count(); i++)
                    {
                        charParam.Abilities.Where(a => a.FixedIndex == i).FirstOrDefault().Proficiency = parameter.Abilities[i].Proficiency;
                    }
                }

                foreach (var userClass in character.Classes)
                {
                    var cClass = characterData.ClassList.Where(c => c.Id == userClass.Id).FirstOrDefault();
                    if (cClass == null)
                    {
                        logList.Add(string.Format("Не найдено Класс с ID: {0}", userClass.Id));
                    }
                    else
                    {
                        characterData.AddClass(cClass, userClass.Level);
                    }
                }
                // The same pattern runs three times, for resistances, immunities and
                // vulnerabilities. Each pipe-separated token is parsed as an int and compared with
                // the damage type's integer value, e.g. "3|7" flags two types. Unknown values are
                // logged.
                if (character.DamageResist != string.Empty)
                {
                    foreach (var damage in character.DamageResist.Split('|'))
                    {
                        var item = characterData.Damages.Where(d => (int)d.Type == int.Parse(damage)).FirstOrDefault();
                        if (item == null)
                        {
                            logList.Add(string.Format("Не найдено вид урона с ID: {0}", damage));
                        }
                        else
                        {
                            item.IsResist = true;
                        }
                    }
                }

                if (character.DamageImmun != string.Empty)
                {
                    foreach (var damage in character.DamageImmun.Split('|'))
                    {
                        var item = characterData.Damages.Where(d => (int)d.Type == int.Parse(damage)).FirstOrDefault();
                        if (item == null)
                        {
                            logList.Add(string.Format("Не найдено вид урона с ID: {0}", damage));
                        }
                        else
                        {
                            item.IsImmun = true;
                        }
                    }
                }

                if (character.DamageVulner != string.Empty)
                {
                    foreach (var damage in character.DamageVulner.Split('|'))
                    {
                        var item = characterData.Damages.Where(d => (int)d.Type == int.Parse(damage)).FirstOrDefault();
                        if (item == null)
                        {
                            logList.Add(string.Format("Не найдено вид урона с ID: {0}", damage));
                        }
                        else
                        {
                            item.IsVulner = true;
                        }
                    }
                }

                return characterData;
            }

            // Reached only when the dialog did not return true.
            return null;
        }
    }
}
