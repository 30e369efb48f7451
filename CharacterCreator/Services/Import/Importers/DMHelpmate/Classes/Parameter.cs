/*
 * An imported parameter. Name must equal a PropertyType enum name, and each entry's position in
 * Abilities matches an ability's FixedIndex.
 */
namespace CharacterCreator.Services.Import.Importers.DMHelpmate.Classes
{
    public class Parameter
    {
        public string Name { get; set; }
        public int Value { get; set; }
        public int UserSpasValue { get; set; }
        public bool Proficiency { get; set; }
        public Ability[] Abilities { get; set; }
    }

    public class Ability
    {
        public int UserValue { get; set; }
        public int MinValue { get; set; }
        public bool Proficiency { get; set; }
    }
}
