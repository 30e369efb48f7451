/*
 * Pairs a size category with a name. SizeType declares six categories, valued 0 to 5, each with a
 * Russian display name in its Description attribute.
 */
using System;
using System.ComponentModel;

namespace CharacterCreator.Models
{
	[Serializable]
	public class Size
	{
		public SizeType Type { get; set; }
		public string Name { get; set; }
	}

	public enum SizeType
	{
		[Description("Крохотный")]
		Smallest,
		[Description("Маленький")]
		Small,
		[Description("Средний")]
		Medium,
		[Description("Большой")]
		Large,
		[Description("Гигантский")]
		Giant,
		[Description("Огромный")]
		Huge
	}
}
