/*
 * A single inventory entry from the import file. A null Id marks a free-text item, described by
 * SimpleItem, Weight and Count rather than a database lookup.
 */
namespace CharacterCreator.Services.Import.Importers.DMHelpmate.Classes
{
    public class Item
    {
        public string Id { get; set; }
        public string InventoryId { get; set; }
        public bool IsMagicGlow { get; set; }
        public bool IsMagicFocus { get; set; }
        public bool IsRecognized { get; set; }
        public bool OnEquip { get; set; }
        public bool Focused { get; set; }
        public int Count { get; set; }
        public string SimpleItem { get; set; }
        public double Weight { get; set; }
    }
}
