/*
 * Lists the ability kinds: None, the default value 0, followed by the six abilities.
 */
namespace CharacterCreator.Models
{
	public enum PropertyType
	{
		None,
		STR,
		DEX,
		CON,
		INT,
		WIS,
		CHA
	}
}
