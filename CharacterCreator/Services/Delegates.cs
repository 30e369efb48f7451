/*
 * Declares two callback signatures: one parameterless, and one that receives character data.
 */
namespace CharacterCreator.Services
{
	public delegate void Changed();
	public delegate void loaded(Models.CurrentCharacterData currentCharacterData);
}
