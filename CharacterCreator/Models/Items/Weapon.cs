/*
 * Defines a weapon item that adds a fencing flag, an attack bonus, formula strings and a
 * magic-attack flag. WeaponDamageType holds a plain int rather than a DamageType value.
 */
namespace CharacterCreator.Models.Items
{
	public class Weapon : Item
	{
		public bool IsFencing { get; set; }
		public string WeaponFormula { get; set; }
		public int WeaponAttackBonus { get; set; }
		public string PropertyWeapon { get; set; }
		public int WeaponDamageType { get; set; }
		public string AttackFormula { get; set; }
		public string DamageFormula { get; set; }
		public object SecondDamageFormula { get; set; }
		public bool ItsMagicAttack { get; set; }
	}
}
