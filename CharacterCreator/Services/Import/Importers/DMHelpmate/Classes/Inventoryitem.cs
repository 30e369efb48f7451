/*
 * An inventory container from the import file. The driver iterates its Items, and the capacity
 * fields describe the container.
 */
namespace CharacterCreator.Services.Import.Importers.DMHelpmate.Classes
{
    public class Inventoryitem
    {
        public string Name { get; set; }
        public bool IsInfinity { get; set; }
        public int CapacityCount { get; set; }
        public float CapacityWeight { get; set; }
        public bool IsBlocked { get; set; }
        public Item[] Items { get; set; }
    }
}
