/*
 * Backs a spell picker: the full list comes from the shared DataBase instance, and a search text
 * narrows a separate displayed list.
 */
using CharacterCreator.Models;
using CommonClasses;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace CharacterCreator.ViewModels
{
	class AddSpellViewModel : Services.Notifier
	{
		ObservableCollection<Spell> spells;
		public ObservableCollection<Spell> Spells
		{
			get { return spells; }
			set { SetField(ref spells, value, nameof(Spells)); }
		}

		ObservableCollection<Spell> displeyedSpells;
		public ObservableCollection<Spell> DispleyedSpells
		{
			get { return displeyedSpells; }
			set { SetField(ref displeyedSpells, value, nameof(DispleyedSpells)); }
		}

		Spell selectedSpell;
		public Spell SelectedSpell
		{
			get { return selectedSpell; }
			set { SetField(ref selectedSpell, value, nameof(SelectedSpell)); }
		}

		string searchingText;
		public string SearchingText
		{
			get { return searchingText; }
			set
			{
				SetField(ref searchingText, value, nameof(SearchingText));

				// Filtering starts only at three characters and matches anywhere in the name,
				// ignoring case; with one or two characters the previous list stays, and clearing
				// the text restores the full collection itself.
				if (searchingText.Length > 2)
					DispleyedSpells = new ObservableCollection<Spell>(Spells.Where(i=>i.Name.ToLower().Contains(value.ToLower())).ToList());
				else if(searchingText.Length == 0)
					DispleyedSpells = Spells;

			}
		}


		public AddSpellViewModel()
		{
			Spells = Services.DataBase.GetInstance().spells;
			DispleyedSpells = Spells;
			// The first spell starts selected.
			SelectedSpell = DispleyedSpells[0];
		}
	}
}
