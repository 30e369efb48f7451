/*
 * Defines a tool item kind with no fields beyond those of Item.
 */
namespace CharacterCreator.Models.Items
{
	internal class Tool : Item
	{
	}
}
