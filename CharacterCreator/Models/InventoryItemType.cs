/*
 * Defines the inventory item kinds. Each kind keeps a relative image path in its Description
 * attribute.
 */
using System.ComponentModel;

namespace CharacterCreator.Models
{
	public enum InventoryItemType
	{
		[Description(@"..\Images\Weapon.png")]
		Weapon = 0,
		[Description(@"..\Images\Armor.png")]
		Armor = 1,
		[Description(@"..\Images\Thing.png")]
		Thing = 2,
		[Description(@"..\Images\Tool.png")]
		Tool = 3,
		/// <summary>
		/// Equipment reuses the same image path as Thing.
		/// </summary>
		[Description(@"..\Images\Thing.png")]
		Equipment = 4,
		[Description(@"..\Images\Magic.png")]
		Magic = 5,
	}

}
