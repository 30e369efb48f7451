/*
 * Reads a Long Story Short export chosen in an open-file dialog and turns it into a new current
 * character. Import parses the outer JSON, then parses the string held in its "data" member as a
 * second document. It builds a default sheet and lays each value found over it through Find,
 * GetNumber and GetText, which return null for anything absent, so most gaps are skipped. Class
 * names the catalogue lacks go to logList, which IsHaveErrors and GetErrors read after Import
 * returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using CharacterCreator.Models;
using Microsoft.Win32;

namespace CharacterCreator.Services.Import.Drivers
{
    /// <summary>
    /// Imports a Long Story Short character file: a JSON object whose member "data" is a string
    /// holding the character as JSON. Members that are missing are skipped.
    /// </summary>
    partial class LongStoryShortDriver
    {
        /// <summary>
        /// Filled by one Import and emptied at the start of the next; GetErrors hands out this same
        /// list, not a copy.
        /// </summary>
        private List<string> logList = new List<string>();

        /// <summary>
        /// The file's skill keys and the names of the abilities they stand for.
        /// </summary>
        private static readonly Dictionary<string, string> skills = new Dictionary<string, string>
        {
            { "acrobatics", "Акробатика" },
            { "investigation", "Анализ" },
            { "athletics", "Атлетика" },
            { "perception", "Восприятие" },
            { "survival", "Выживание" },
            { "performance", "Выступление" },
            { "intimidation", "Запугивание" },
            { "history", "История" },
            { "sleight of hand", "Ловкость рук" },
            { "arcana", "Магия" },
            { "medicine", "Медицина" },
            { "deception", "Обман" },
            { "nature", "Природа" },
            { "insight", "Проницательность" },
            { "religion", "Религия" },
            { "stealth", "Скрытность" },
            { "persuasion", "Убеждение" },
            { "animal handling", "Уход за животными (Дрессировка)" }
        };

        public bool IsHaveErrors()
        {
            return logList.Count > 0;
        }

        public List<string> GetErrors()
        {
            return logList;
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, otherwise a new character with the file's
        /// values laid over the defaults.
        /// </summary>
        public CurrentCharacterData Import()
        {
            logList.Clear();
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.DefaultExt = ".json";
            openFile.Filter = "Long Story Short (.json)|*.json";
            // Anything but true, including a closed dialog, ends the import with null before any
            // file is read.
            if (openFile.ShowDialog() != true)
            {
                return null;
            }

            // GetProperty throws when the file has no "data" member, and a non-string "data" makes
            // GetString throw, so unlike the other members these are not optional; both documents
            // live until the method returns, which keeps data usable.
            using var file = JsonDocument.Parse(File.ReadAllText(openFile.FileName));
            using var document = JsonDocument.Parse(file.RootElement.GetProperty("data").GetString());
            var data = document.RootElement;

            // The constructor makes this the current character, and SetDefaultValue fills
            // ClassList, Parameters and Attacks, which the steps below read and add to.
            CurrentCharacterData characterData = new CurrentCharacterData();
            characterData.SetDefaultValue();

            // Lays a number of the file over a field when the file has it.
            void SetNumber(Action<int> set, params string[] path)
            {
                var number = GetNumber(data, path);
                if (number != null) set(number.Value);
            }

            var name = GetText(data, "name", "value");
            if (name != null) characterData.Name = name;
            var race = GetText(data, "info", "race", "value");
            if (race != null) characterData.UserRace = race;

            var className = GetText(data, "info", "charClass", "value");
            if (className != null)
            {
                // Matched by exact Name; a miss is logged with the name and no class row is added.
                // The level comes from info.level.value, or is 1 when that is absent.
                var characterClass = characterData.ClassList.FirstOrDefault(i => i.Name == className);
                if (characterClass == null)
                {
                    logList.Add("Не найден класс: " + className);
                }
                else
                {
                    characterData.AddClass(characterClass, GetNumber(data, "info", "level", "value") ?? 1);
                }
            }
            SetNumber(v => characterData.Experience = v, "info", "experience", "value");

            foreach (var parameter in characterData.Parameters)
            {
                // The stat key is the PropertyType name in lower case, so STR reads
                // stats.str.score and saves.str.isProf.
                var key = parameter.PropertyType.ToString().ToLower();
                SetNumber(v => parameter.Value = v, "stats", key, "score");
                // Any value above 0, or true, sets proficiency; 0 or false clears it; a missing
                // value keeps the default.
                SetNumber(v => parameter.Proficiency = v > 0, "saves", key, "isProf");
            }

            foreach (var skill in skills)
            {
                // A missing skill gives null, and null > 0 is false, so it is skipped; a skill
                // whose Russian name appears in no parameter's abilities is skipped without a log
                // entry.
                if (GetNumber(data, "skills", skill.Key, "isProf") > 0)
                {
                    var ability = characterData.Parameters.SelectMany(i => i.Abilities).FirstOrDefault(i => i.Name == skill.Value);
                    if (ability != null) ability.Proficiency = true;
                }
            }

            SetNumber(v => characterData.HitPoints = v, "vitality", "hp-max", "value");
            SetNumber(v => characterData.CurrentHitPoints = v, "vitality", "hp-current", "value");
            SetNumber(v => characterData.TempHitPoints = v, "vitality", "hp-temp", "value");
            SetNumber(v => characterData.Speed = v, "vitality", "speed", "value");
            SetNumber(v => characterData.Armor = v, "vitality", "ac", "value");
            var hitDie = GetText(data, "vitality", "hit-die", "value");
            if (hitDie != null) characterData.HitDiceFormula = hitDie;
            SetNumber(v => characterData.Copper = v, "coins", "cp", "value");
            SetNumber(v => characterData.Silver = v, "coins", "sp", "value");
            SetNumber(v => characterData.Gold = v, "coins", "gp", "value");

            // Only an array is read; each element becomes an Attack whose fields stay null where
            // its name, mod or dmg value is missing.
            if (data.TryGetProperty("weaponsList", out var weapons) && weapons.ValueKind == JsonValueKind.Array)
            {
                foreach (var weapon in weapons.EnumerateArray())
                {
                    characterData.Attacks.Add(new Attack
                    {
                        Name = GetText(weapon, "name", "value"),
                        Bonus = GetText(weapon, "mod", "value"),
                        Damage = GetText(weapon, "dmg", "value")
                    });
                }
            }

            return characterData;
        }

        /// <summary>
        /// The member at the path, or null when one is missing.
        /// </summary>
        private static JsonElement? Find(JsonElement element, string[] path)
        {
            foreach (var name in path)
            {
                // Each step needs an object holding the named member; an empty path returns the
                // element itself.
                if (element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(name, out element))
                {
                    return null;
                }
            }
            return element;
        }

        /// <summary>
        /// A number given as a number, as text or as a flag (true is 1); null when missing or empty.
        /// </summary>
        private static int? GetNumber(JsonElement element, params string[] path)
        {
            var found = Find(element, path);
            switch (found?.ValueKind)
            {
                case JsonValueKind.Number:
                    // The cast truncates toward zero: 3.7 gives 3 and -1.5 gives -1.
                    return (int)found.Value.GetDouble();
                case JsonValueKind.String:
                    // Text must be a whole number: "12" gives 12, while "12.5" or "abc" gives
                    // null.
                    return int.TryParse(found.Value.GetString(), out int number) ? number : null;
                case JsonValueKind.True:
                    return 1;
                case JsonValueKind.False:
                    return 0;
                default:
                    return null;
            }
        }

        private static string? GetText(JsonElement element, params string[] path)
        {
            var found = Find(element, path);
            switch (found?.ValueKind)
            {
                case JsonValueKind.String:
                    // Numbers come back as their JSON text, so 10 gives "10"; true, false, null,
                    // objects and arrays give null.
                    return found.Value.GetString();
                case JsonValueKind.Number:
                    return found.Value.GetRawText();
                default:
                    return null;
            }
        }
    }
}
