/*
 * Defines an armor item that adds integer and flag fields to Item's data. All of them default to
 * zero or false except PropertyArmor, which starts null.
 */
namespace CharacterCreator.Models.Items
{
	internal class Armor : Item
	{
		public int ArmorInt { get; set; } = 0;
		public bool StealthDis { get; set; } = false;
		public int StrArmor { get; set; } = 0;
		public bool FullDexArmor { get; set; } = false;
		public bool ShortDexArmor { get; set; } = false;
		public bool NoDexArmor { get; set; } = false;
		public object PropertyArmor { get; set; }
	}
}
