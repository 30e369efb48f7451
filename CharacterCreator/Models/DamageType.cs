/*
 * Defines the damage types, numbered 10 to 31 without gaps. Each carries a Russian display name in
 * its Description attribute. Plain physical, elemental and other types come first, then magical
 * and silver variants of the three physical types, then Melee and Treatment.
 */
using System.ComponentModel;
namespace CharacterCreator.Models
{
	public enum DamageType
	{
		[Description("Дробящий")]		Crushing = 10,
		[Description("Рубящий")]		Slashing = 11,
		[Description("Колющий")]		Piercing = 12,
		[Description("Огнём")]			Fire = 13,
		[Description("Холодом")]		Frost = 14,
		[Description("Электричеством")] Electricy = 15,
		[Description("Ядом")]			Poison = 16,
		[Description("Кислотой")]		Acid = 17,
		[Description("Звуком")]			Sound = 18,
		/// <summary>
		/// Declaration order here is not value order. Special is 23, so anything that lists values
		/// in numeric order places it after Psychic (22).
		/// </summary>
		[Description("Особый")]			Special = 23,
		[Description("Лучевой")]		Beam = 19,
		[Description("Силовой")]		Force = 20,
		[Description("Некротический")]	Necrotic = 21,
		[Description("Психический")]	Psychic = 22,

		[Description("Магический дробящий")]	MagicCrushing = 24,
		[Description("Магический рубящий")]		MagicSlashing = 25,
		[Description("Магический колющий")]		MagicPiercing = 26,

		[Description("Серебряный Дробяий")]	SilverCrushing = 27,
		[Description("Серебряный рубящий")]	SilverSlashing = 28,
		[Description("Серебряный колющий")]	SilverPiercing = 29,
		[Description("Рукопашный")] Melee = 30,

		[Description("Излечение")]		Treatment = 31,
	}
}
