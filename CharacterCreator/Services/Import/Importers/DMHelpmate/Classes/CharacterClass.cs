/*
 * A class entry from the import file; the driver uses Id and Level. SpellCells give each spell
 * level's Left and Max counts.
 */
namespace CharacterCreator.Services.Import.Importers.DMHelpmate.Classes
{
    public class CharacterClass
    {
        public string Id { get; set; }
        public int Level { get; set; }
        public Spellcell[] SpellCells { get; set; }
    }

    public class Spellcell
    {
        public int Level { get; set; }
        public int Left { get; set; }
        public int Max { get; set; }
    }
}
