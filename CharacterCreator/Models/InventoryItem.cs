namespace CharacterCreator.Models
{
    /// <summary>
    /// A stored inventory record: a catalogue item by Id, or a free item by SimpleItem and Weight.
    /// </summary>
    public class InventoryItem
    {
        public string Id { get; set; }
        public int Count { get; set; }
        public string SimpleItem { get; set; }
        public double Weight { get; set; }
    }
}
