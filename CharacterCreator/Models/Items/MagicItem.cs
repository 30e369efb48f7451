/*
 * Defines a magic item, which adds only an untyped Comment value to Item.
 */
namespace CharacterCreator.Models.Items
{
	internal class MagicItem : Item
	{
		public object Comment { get; set; }
	}
}
