/*
 * A flat character model whose properties mirror the DMHelpmate import Character class nearly
 * field for field. Some types differ: MyRaceId and TagString are object, FirstSpellText is a
 * string, Multiplier is a double, and collections are Lists instead of arrays. All members are
 * plain auto-properties. Although the class derives from Notifier, none of these setters call
 * SetField. Initialisers give the defaults a new character starts with.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using CharacterCreator.Services;

namespace CharacterCreator.Models
{
    public class Character : Notifier
    {
        public string Id { get; set; }
        public string UserRace { get; set; } = string.Empty;
        public object MyRaceId { get; set; }
        /// <summary>
        /// Four pipe-separated numeric components kept as one string.
        /// </summary>
        public string TokenColor { get; set; } = "87|24|12|255";
        public int Speed { get; set; } = 30;
        public bool IHaveLight { get; set; }
        public int TorchValue { get; set; }
        public int TorchValueSecond { get; set; }
        public int CellEyeValue { get; set; } = 15;
        public bool EyeEnabled { get; set; }
        public bool SeeInTheDark { get; set; }
        public int Gold { get; set; }
        public int Silver { get; set; }
        public int Copper { get; set; }
        public int HitPoints { get; set; }
        public int CurrentHitPoints { get; set; }
        public int TempHitPoints { get; set; }
        public int TempCurrentHitPoints { get; set; }
        public bool HasInspiration { get; set; }
        public int Alignment { get; set; }
        public int HitDice { get; set; }
        public int HitDiceCount { get; set; }
        public bool IsArmorTakeOf { get; set; }
        public bool TwoHanded { get; set; }
        public int SelectedSaveThrowKey { get; set; }
        public string InstrumentsSelected { get; set; }
        /// <summary>
        /// New characters start at size index 3.
        /// </summary>
        public int SizeIndex { get; set; } = 3;
        public object TagString { get; set; }
        /// <summary>
        /// This and the three damage strings below start empty rather than null, so reading them
        /// before assignment yields "".
        /// </summary>
        public string Languages { get; set; } = string.Empty;
        /// <summary>
        /// A factor of 1 by default.
        /// </summary>
        public double Multiplier { get; set; } = 1;
        public int Inspiration { get; set; }
        public int Armor { get; set; }
        public int Bditelnost { get; set; }
        public int IniBonus { get; set; }
        public bool IsPlaying { get; set; }
        public string Note { get; set; } = string.Empty;
        public string FirstSpellText { get; set; }
        public object SecondSpellText { get; set; }
        /// <summary>
        /// Unlike the other collections, it has no initialiser and stays null until something
        /// assigns it.
        /// </summary>
        public List<Parameter> Parameters { get; set; }
        public List<string> Spells { get; set; } = new List<string>();
        public int HandsCapacity { get; set; } = 1;
        public List<InventoryItem> HandsItems { get; set; } = new List<InventoryItem>();
        public List<InventoryItem> MainHandsItems { get; set; } = new List<InventoryItem>();
        public List<InventoryItem> ArrowItems { get; set; } = new List<InventoryItem>();
        public List<InventoryCase> InventoryItems { get; set; } = new List<InventoryCase>();
        public List<CharacterClass> Classes { get; set; } = new List<CharacterClass>();
        public string DamageResist { get; set; } = string.Empty;
        public string DamageImmun { get; set; } = string.Empty;
        public string DamageVulner { get; set; } = string.Empty;
        public List<CustomStatus> CustomStatuses { get; set; } = new List<CustomStatus>();

    }
}
