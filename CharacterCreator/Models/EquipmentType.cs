using EnumsNET;

namespace CharacterCreator.Models
{
    /// <summary>
    /// A kind of weapon, armour or tool the character may be proficient with.
    /// </summary>
    public class EquipmentType
    {
        public EquipmentTypes Type { get; set; }
        public string Name { get; set; }
        public bool IsChecked { get; set; }
        public string Id { get; set; }

        public EquipmentType()
        {
        }

        public EquipmentType(EquipmentTypes type)
        {
            Type = type;
            Name = type.AsString(EnumFormat.Description);
        }
    }
}
