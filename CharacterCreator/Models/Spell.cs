/*
 * Spell holds a spell's catalogue data as strings, an integer level and three flags. SpellSchool
 * translates school ids "1" to "8" into Russian school names for display.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CharacterCreator.Models
{
	public class Spell
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string OrigName { get; set; }
		public int Level { get; set; }
		public string School { get; set; }
		public string Time { get; set; }
		public string Range { get; set; }
		public bool V { get; set; }
		public bool S { get; set; }
		public bool M { get; set; }
		public string ComponentText { get; set; }
		public string Duration { get; set; }
		public string Classes { get; set; }
		public string HtmlText { get; set; }
	}

	class SpellSchool
	{
		private Dictionary<string, string> schools;

		public SpellSchool()
		{
			schools = new Dictionary<string, string>
			{
				{ "1", "Воплощение" },
				{ "2", "Вызов" },
				{ "3", "Иллюзия" },
				{ "4", "Некромантия" },
				{ "5", "Ограждение" },
				{ "6", "Очарование" },
				{ "7", "Преобразование" },
				{ "8", "Прорицание" }
			};
		}

		public string GetSchool(string id)
		{
			// An unknown id comes back unchanged, so "9" returns "9". A null id makes the
			// dictionary lookup throw.
			return schools.TryGetValue(id, out string school) && school != null ? school : id;
		}
	}
}
