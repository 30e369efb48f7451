/*
 * The deserialization target for a DMHelpmate character JSON file. Property names must match the
 * JSON keys, and by default System.Text.Json matches them case-sensitively. DMHelpmateDriver reads
 * several fields as pipe-separated id lists: InstrumentsSelected, Languages and the three damage
 * strings. Fields typed object accept any JSON value.
 */
namespace CharacterCreator.Services.Import.Importers.DMHelpmate.Classes
{
    public class Character
    {
        public string Id { get; set; }
        /// <summary>
        /// Compared as a string against race Ids during import.
        /// </summary>
        public string MyRaceId { get; set; }
        public string UserRace { get; set; }
        public string TokenColor { get; set; }
        public int Speed { get; set; }
        public bool IHaveLight { get; set; }
        public int TorchValue { get; set; }
        public int TorchValueSecond { get; set; }
        public int CellEyeValue { get; set; }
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
        /// <summary>
        /// Compared with the integer value of AlignmentType.
        /// </summary>
        public int Alignment { get; set; }
        public int HitDice { get; set; }
        public int HitDiceCount { get; set; }
        public bool IsArmorTakeOf { get; set; }
        public bool TwoHanded { get; set; }
        /// <summary>
        /// Matched against the integer value of a parameter's PropertyType when greater than zero.
        /// </summary>
        public int SelectedSaveThrowKey { get; set; }
        public string InstrumentsSelected { get; set; }
        /// <summary>
        /// Must match a size type's integer value; the driver uses First for this lookup.
        /// </summary>
        public int SizeIndex { get; set; }
        public object TagString { get; set; }
        /// <summary>
        /// Pipe-separated integer language ids.
        /// </summary>
        public string Languages { get; set; }
        public float Multiplier { get; set; }
        public int Inspiration { get; set; }
        public int Armor { get; set; }
        public int Bditelnost { get; set; }
        public int IniBonus { get; set; }
        public bool IsPlaying { get; set; }
        public string Note { get; set; }
        public object FirstSpellText { get; set; }
        public object SecondSpellText { get; set; }
        /// <summary>
        /// Spell ids looked up in DataBase; ids that are not found are logged.
        /// </summary>
        public string[] Spells { get; set; }
        public int HandsCapacity { get; set; }
        public object[] HandsItems { get; set; }
        public object[] MainHandsItems { get; set; }
        public object[] ArrowItems { get; set; }
        public Inventoryitem[] InventoryItems { get; set; }
        public Parameter[] Parameters { get; set; }
        public CharacterClass[] Classes { get; set; }
        /// <summary>
        /// This and the next two hold pipe-separated integer damage type ids.
        /// </summary>
        public string DamageResist { get; set; }
        public string DamageImmun { get; set; }
        public string DamageVulner { get; set; }
        public object[] CustomStatuses { get; set; }
    }
}
