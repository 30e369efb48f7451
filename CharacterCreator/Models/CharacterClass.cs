/*
 * A class entry with an Id and Level. Its Name is resolved by looking up the Id in the current
 * character's class list.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using CharacterCreator.Services;

namespace CharacterCreator.Models
{
    [Serializable()]
    public class CharacterClass
    {
        /// <summary>
        /// Excluded from JSON; after loading, SetNameById restores it. First throws if no class in
        /// ClassList has this Id.
        /// </summary>
        [JsonIgnore]
        public string Name { get; set; }
        public string Id { get; set; }
        public int Level { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public CharacterClass SetClass(string id, string name)
        {
            Id = id;
            Name = name;
            return this;
        }

        public void SetNameById()
        {
            Name = EditorState.GetInstance().CurrentCharacter.ClassList.Where(i => i.Id == Id).First().Name;
        }
    }
}
