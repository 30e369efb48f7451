/*
 * Represents one class taken by a character: a class chosen from the database list plus a level
 * that the step commands keep between 1 and 20. SetClass loads that list on first use and must run
 * before SelectedClass is assigned, because the setter searches the list. The commands remove this
 * entry from the current character's class list or step the level by one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CharacterCreator.Services;
using CharacterClass = CharacterCreator.Models.CharacterClass;

namespace CharacterCreator.Models
{
	public class PersonalClass : Services.Notifier
	{
		public ObservableCollection<CharacterClass> CharacterClassList { get; set; }
		private CharacterClass selectedClass;
		public CharacterClass SelectedClass
		{
			get => selectedClass;
			set
			{
				// A class instance that is not in the list is swapped for the list entry with the
				// same Id, and its Level is carried over. The Id must exist in the list.
				if (!CharacterClassList.Contains(value))
				{
					CharacterClass foundClass = CharacterClassList.Where(i => i.Id == value.Id).FirstOrDefault();
					foundClass.Level = value.Level;
					value = foundClass;
				}
				SetField(ref selectedClass, value);
			}
		}

		private int level = 1;
		public int Level
		{
			get => level;
			set
			{
				SetField(ref level, value);
			}
		}

		public PersonalClass SetClass(CharacterClass thisClass, int level = 1)
		{
			if (CharacterClassList == null) CharacterClassList = DataBase.GetInstance().GetCharacterClasses();
			SelectedClass = thisClass;
			Level = level;
			return this;
		}

		private CommonClasses.RelayCommand deleteClassExecute;

		public CommonClasses.RelayCommand DeleteClassExecute
		{
			get => deleteClassExecute ?? (deleteClassExecute = new CommonClasses.RelayCommand(obj =>
										  {
											  EditorState.GetInstance().CurrentCharacter.CharacterClasses.Remove(this);
										  }));
		}
		private CommonClasses.RelayCommand levelUp;
		public CommonClasses.RelayCommand LevelUp
		{
			get => levelUp ?? (levelUp = new CommonClasses.RelayCommand(obj =>
			{
				Level++;
				if (Level > 20) Level = 20;
			}));
		}
		private CommonClasses.RelayCommand levelDown;
		public CommonClasses.RelayCommand LevelDown
		{
			get => levelDown ?? (levelDown = new CommonClasses.RelayCommand(obj =>
			{
				Level--;
				if (Level == 0) Level = 1;
			}));
		}
	}
}
