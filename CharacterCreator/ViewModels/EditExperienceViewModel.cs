/*
 * Edits the experience of the current character taken from the EditorState singleton, adding or
 * subtracting NewValue through two lazily created commands.
 */
using CharacterCreator.Models;
using CharacterCreator.Services;
using CommonClasses;

namespace CharacterCreator.ViewModels
{
	class EditExperienceViewModel : Services.Notifier
	{
		CurrentCharacterData character;
		public CurrentCharacterData Character
		{
			get { return character; }
			set
			{
				SetField(ref character, value, nameof(Character));
			}
		}

		int newValue;
		public int NewValue
		{
			get { return newValue; }
			set
			{
				SetField(ref newValue, value, nameof(NewValue));
			}
		}

		RelayCommand addExperience;
		public RelayCommand AddExperience
		{
			get
			{
				return
					addExperience ??
					(addExperience = new RelayCommand(obj =>
					{
						// Adding has no upper bound.
						Character.Experience += NewValue;
					}));
			}
		}

		RelayCommand cutExperience;
		public RelayCommand CutExperience
		{
			get
			{
				return
					cutExperience ??
					(cutExperience = new RelayCommand(obj =>
					{
						Character.Experience -= NewValue;
						// Experience never stays below zero here: with 100 and NewValue 150 it
						// becomes -50, then 0.
						if (Character.Experience < 0)
							Character.Experience = 0;
					}));
			}
		}



		public EditExperienceViewModel()
		{
			// The character object is shared, so changes apply directly to the character being
			// edited.
			Character = EditorState.GetInstance().CurrentCharacter;
		}
	}
}
