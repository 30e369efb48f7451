/*
 * Describes one race, with an optional subrace, as data for character creation. The name and
 * description come from the Race and SubRace enums, while speed, size, languages, resistances,
 * proficiencies, ability modifiers and extra skills are plain fields, lists and dictionaries set
 * by whoever builds the object. Each instance also carries its own list of seven dragon ancestries
 * with one of them preselected. Clone returns a copy whose lists and main dictionaries can be
 * edited without touching the original. The class has no access modifier, so it is internal to its
 * assembly.
 */
using System;
using System.Collections.Generic;
using CharacterCreator.Models;
using EnumsNET;
using System.Collections.ObjectModel;

namespace CharacterCreator.Services.Master
{
    /// <summary>
    /// ICloneable is implemented by Clone below, which returns object, so callers cast the result
    /// back to RaceData.
    /// </summary>
    class RaceData : Notifier, ICloneable
    {
        public Races Race { get; set; }
        public SubRace SubRace { get; set; }
        /// <summary>
        /// A SubRace of НЕТ means none, and then only the race name is shown. Otherwise the result is
        /// "&lt;race&gt; &lt;subrace&gt;", built from the enum member names.
        /// </summary>
        public string Name
        {
            get 
            {
                string name = Race.ToString();
                if (SubRace != SubRace.НЕТ) name += " " + SubRace.ToString();
                
                return name; 
            }
        }

        private string description = string.Empty;
        public string Description
        {
            get 
            {
                // The description is built on first read and then cached, so changing Race or
                // SubRace after that first read leaves the old text in place. The subrace text
                // goes on a new line.
                if (description == string.Empty)
                {
                    description = Race.AsString(EnumFormat.Description);
                    if (SubRace != SubRace.НЕТ)
                    {
                        description += "\n";
                        description += SubRace.AsString(EnumFormat.Description);
                    }
                }

                return description; 
            }
        }
        /// <summary>
        /// These are public fields, not SetField properties, so assigning them raises no change
        /// notification. The defaults hold until the builder overwrites them.
        /// </summary>
        public int Speed = 30;
        public SizeType Size = SizeType.Medium;
        public AlignmentType Alignment = AlignmentType.LawfulNeutral;
        public int LanguagesCount = 0;
        public List<string> RequiedInstruments { get; set; } = new List<string>();
        public int Initiative = 0;
        public List<int> RequiedLanguages { get; set; } = new List<int>();
        public List<DamageType> Resist = new List<DamageType>();
        public List<DamageType> Immuns = new List<DamageType>();
        public List<DamageType> Vulners = new List<DamageType>();
        public bool DarkVision = false;
        public int DarkVisionRadius = 0;
        public List<EquipmentTypes> Weapons = new List<EquipmentTypes>();
        public List<EquipmentTypes> Armors = new List<EquipmentTypes>();

        private ObservableCollection<AdditionalSkill> additionalSkill = new ObservableCollection<AdditionalSkill>();
        public ObservableCollection<AdditionalSkill> AdditionalSkill
        {
            get { return additionalSkill; }
            set { SetField(ref additionalSkill, value); }
        }
        
        public int AbilityCount = 0;
        /// <summary>
        /// Keyed by int, unlike Abilities and Modifiers, which are keyed by PropertyType.
        /// </summary>
        public Dictionary<int, int> AdditionalModifiers = new Dictionary<int, int>();
        public Dictionary<PropertyType, int> Abilities = new Dictionary<PropertyType, int>();
        public Dictionary<PropertyType, int> Modifiers = new Dictionary<PropertyType, int>();

        public int InstrumentsCount = 0;
        public int ExternalHP = 0;

        public int CantripCount = 0;


        private ObservableCollection<DragonLegacy> dragonLegacies = new ObservableCollection<DragonLegacy>();
        public ObservableCollection<DragonLegacy> DragonLegacies
        {
            get { return dragonLegacies; }
            set { SetField(ref dragonLegacies, value); }
        }

        private DragonLegacy selectedLegacy;

        public DragonLegacy SelectedLegacy
        {
            get { return selectedLegacy; }
            set { SetField(ref selectedLegacy, value); }
        }

        public RaceData() 
        {
            // Every new RaceData builds its own seven ancestries, each with a new AdditionalSkill
            // for its breath weapon.
            DragonLegacies.Add(new DragonLegacy { Name = "Белый/Серебряный", Resist = DamageType.Frost, Weapon = new AdditionalSkill { Name = "Оружие дыхания", Description = "15-фт. конус (спас. Тел.)" } });
            DragonLegacies.Add(new DragonLegacy { Name = "Бронзовый/Синий", Resist = DamageType.Electricy, Weapon = new AdditionalSkill { Name = "Оружие дыхания", Description = "Линия 5 на 30 фт. (спас. Лов.)" } });
            DragonLegacies.Add(new DragonLegacy { Name = "Зелёный", Resist = DamageType.Poison, Weapon = new AdditionalSkill { Name = "Оружие дыхания", Description = "15-фт. конус (спас. Тел.)" } });
            DragonLegacies.Add(new DragonLegacy { Name = "Золотой/Красный", Resist = DamageType.Fire, Weapon = new AdditionalSkill { Name = "Оружие дыхания", Description = "15-фт. конус (спас. Лов.)" } });
            DragonLegacies.Add(new DragonLegacy { Name = "Латунный", Resist = DamageType.Fire, Weapon = new AdditionalSkill { Name = "Оружие дыхания", Description = "Линия 5 на 30 фт. (спас. Лов.)" } });
            DragonLegacies.Add(new DragonLegacy { Name = "Медный", Resist = DamageType.Acid, Weapon = new AdditionalSkill { Name = "Оружие дыхания", Description = "Линия 5 на 30 фт. (спас. Лов.)" } });
            DragonLegacies.Add(new DragonLegacy { Name = "Чёрный", Resist = DamageType.Acid, Weapon = new AdditionalSkill { Name = "Оружие дыхания", Description = "Линия 5 на 30 фт. (спас. Лов.)" } });
            // Index 3 is the fourth entry, Золотой/Красный with Fire resistance, so a new race
            // starts with that ancestry selected. This line must come after the Add calls, or the
            // index would be out of range.
            SelectedLegacy = DragonLegacies[3];
        }

        public object Clone()
        {
            // MemberwiseClone also copies the cached description. Fields not replaced below keep
            // the same reference, so AdditionalModifiers, DragonLegacies and
            // SelectedLegacy stay shared with the original.
            RaceData clone = (RaceData)MemberwiseClone();

            // Copying each list and dictionary lets the clone add or remove entries without
            // changing the original's.
            clone.Weapons = new List<EquipmentTypes>(Weapons);
            clone.Armors = new List<EquipmentTypes>(Armors);
            clone.RequiedLanguages = new List<int>(RequiedLanguages);
            clone.RequiedInstruments = new List<string>(RequiedInstruments);
            clone.Resist = new List<DamageType>(Resist);
            clone.Immuns = new List<DamageType>(Immuns);
            clone.Vulners = new List<DamageType>(Vulners);
            // The new collection still holds the same AdditionalSkill objects, so editing one
            // skill's Name or Description shows up in both the clone and the original.
            clone.AdditionalSkill = new ObservableCollection<AdditionalSkill>(AdditionalSkill);
            clone.Modifiers = new Dictionary<PropertyType, int>(Modifiers);
            clone.Abilities = new Dictionary<PropertyType, int>(Abilities);

            return clone;
        }
    }
}
