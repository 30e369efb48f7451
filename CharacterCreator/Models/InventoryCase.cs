namespace CharacterCreator.Models
{
    /// <summary>
    /// A container of the exported sheet. Items holds the entries as they are written out.
    /// </summary>
    public class InventoryCase
    {
        public string Name { get; set; }
        public int CapacityCount { get; set; }
        public List<object> Items { get; set; } = new List<object>();
    }
}
