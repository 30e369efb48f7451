/*
 * Defines the character classes, using Russian identifiers as member names so that ToString yields
 * the Russian class name directly. Each member has a Description attribute, but only the first two
 * hold non-empty flavour text.
 */
using System.ComponentModel;

namespace CharacterCreator.Services.Master
{
	public enum Classes
	{
		[Description("В мирах D&D слова и музыка это не просто колебания воздуха, тут они содержат в себе силу. И бард является мастером речей, песен, и волшебства, заложенного в них. Барды говорят, что вся мультивселенная была вызвана к существованию и сформирована словами, которые произнесли боги.")]
		Бард,
		[Description("Высокий, закутанный в шкуры дикарь пробирается сквозь метель, сжимая в руке свой топор. Он со смехом бросается на морозного великана, который посмел убить лося в стаде его народа.")]
		Варвар,
		[Description("")]
		Воин,
		[Description("")]
		Волшебник,
		[Description("")]
		Друид,
		[Description("")]
		Жрец,
		[Description("")]
		Колдун,
		[Description("")]
		Монах,
		[Description("")]
		Паладин,
		[Description("")]
		Плут,
		[Description("")]
		Следопыт,
		[Description("")]
		Чародей,
	}
}
