/*
 * A language the character may know; SetLanguage fills Id and Name and returns the object for
 * chaining.
 */
namespace CharacterCreator.Models
{
    public class Language
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsChecked { get; set; }

        public Language SetLanguage(int id, string name)
        {
            Id = id;
            Name = name;
            return this;
        }
    }
}
