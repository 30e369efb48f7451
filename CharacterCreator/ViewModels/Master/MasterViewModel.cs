/*
 * View model for a step-by-step character creation master that moves through name, race and class
 * steps and turns on the matching tabs as it goes. The constructor creates CharacterData with
 * defaults. NextStep advances the step, and the race step only moves on once RacesService has a
 * selected race. FillCharacter then copies the race picked in RacesService and the class picked in
 * ClassesService onto CharacterData, race first, and ChooseAvatar stores a picked image path.
 */
using Microsoft.Win32;
using CharacterCreator.Models;
using CharacterCreator.Services;
using CommonClasses;
using CharacterCreator.Services.Master;

namespace CharacterCreator.ViewModels.Master
{
    class MasterViewModel : Notifier
    {
        /// <summary>
        /// The steps only move forward in this order; GoToNextStep has no case for Class, so once
        /// there further NextStep calls change nothing.
        /// </summary>
        private enum Steps
        {
            Name,
            Race,
            Class
        }

        // Steps
        private Steps step = Steps.Name;

        public RacesService RacesService { get; } = new RacesService();
        public ClassesService ClassesService { get; } = new ClassesService();

        // Fields
        private CurrentCharacterData characterData;
        public CurrentCharacterData CharacterData
        {
            get => characterData;
            set => SetField(ref characterData, value);
        }

        // Commands
        private RelayCommand chooseAvatar;
        public RelayCommand ChooseAvatar
        {
            get => chooseAvatar ?? (chooseAvatar = new RelayCommand(obj =>
            {
                if (CharacterData != null)
                {
                    OpenChooseAvatar();
                }
            }));
        }

        /// <summary>
        /// The tab flags are only set by GoToNextStep: enabling and selecting the race tab on
        /// leaving Name, then moving the selection to the class tab on leaving Race.
        /// </summary>
        private bool raceTabEnabled;
        public bool RaceTabEnabled
        {
            get => raceTabEnabled;
            set => SetField(ref raceTabEnabled, value);
        }

        private bool classTabEnabled;
        public bool ClassTabEnabled
        {
            get => classTabEnabled;
            set => SetField(ref classTabEnabled, value);
        }

        private bool raceTabSelected;
        public bool RaceTabSelected
        {
            get => raceTabSelected;
            set => SetField(ref raceTabSelected, value);
        }

        private bool classTabSelected;
        public bool ClassTabSelected
        {
            get => classTabSelected;
            set => SetField(ref classTabSelected, value);
        }

        private RelayCommand nextStep;
        public RelayCommand NextStep
        {
            get => nextStep ?? (nextStep = new RelayCommand(obj =>
            {
                if (CharacterData != null)
                {
                    GoToNextStep();
                }
            }));
        }

        /// <summary>
        /// Name always advances to Race, while Race advances only with a selected race, otherwise
        /// the step and the tabs stay as they are.
        /// </summary>
        private void GoToNextStep()
        {
            switch (step)
            {
                case Steps.Name:
                    step = Steps.Race;
                    RaceTabEnabled = true;
                    RaceTabSelected = true;
                    break;
                case Steps.Race:
                    if (RacesService.SelectedRace != null)
                    {
                        step = Steps.Class;
                        RaceTabSelected = false;
                        ClassTabSelected = true;
                        ClassTabEnabled = true;
                    }
                    break;
            }
        }

        // Public
        public MasterViewModel()
        {
            // FillCharacter later looks entries up in this object's sizes, alignments, parameters
            // and class list with First, which throws when nothing matches, so these collections
            // must already hold every needed entry.
            CharacterData = new CurrentCharacterData();
            CharacterData.SetDefaultValue();
        }

        /// <summary>
        /// Writes the chosen race and class onto CharacterData wherever a field maps one to one.
        /// What the master has no step to choose (languages, abilities, instruments to pick) stays out.
        /// </summary>
        public void FillCharacter()
        {
            var race = RacesService.SelectedRace;
            var skills = new List<AdditionalSkill>();
            if (race != null)
            {
                // Races are matched by the enum value's name as a string, and FirstOrDefault
                // leaves Race null when no entry has that name.
                CharacterData.Race = CharacterData.Races.FirstOrDefault(i => i.Name == race.Race.ToString());
                CharacterData.Speed = race.Speed;
                CharacterData.SelectedSize = CharacterData.Sizes.First(i => i.Type == race.Size);
                CharacterData.Alignment = CharacterData.Alignments.First(i => i.Type == race.Alignment);
                CharacterData.IniBonus = race.Initiative;
                CharacterData.SeeInTheDark = race.DarkVision;
                foreach (var modifier in race.Modifiers)
                {
                    // Modifiers are added to the current value, so a parameter at 10 with a +2
                    // modifier becomes 12.
                    CharacterData.Parameters.First(i => i.PropertyType == modifier.Key).Value += modifier.Value;
                }

                foreach (var ability in race.Abilities)
                {
                    // Each ability pairs a parameter type with a FixedIndex, and the matching
                    // ability under that parameter gets proficiency.
                    CharacterData.Parameters.First(i => i.PropertyType == ability.Key).Abilities.First(i => i.FixedIndex == ability.Value).Proficiency = true;
                }

                skills.AddRange(race.AdditionalSkill);
                // ToList gives a separate list, so adding the legacy resistance below leaves
                // race.Resist unchanged.
                var resist = race.Resist.ToList();
                // Only Races.Драконорожденный with a chosen legacy gets the legacy's resistance
                // and its weapon entry as an extra skill.
                if (race.Race == Races.Драконорожденный && race.SelectedLegacy != null)
                {
                    resist.Add(race.SelectedLegacy.Resist);
                    skills.Add(race.SelectedLegacy.Weapon);
                }
                foreach (var damage in CharacterData.Damages)
                {
                    // The |= only ever sets these flags, so flags already true stay true even when
                    // the race does not list that damage type.
                    damage.IsResist |= resist.Contains(damage.Type);
                    damage.IsImmun |= race.Immuns.Contains(damage.Type);
                    damage.IsVulner |= race.Vulners.Contains(damage.Type);
                }
                foreach (var language in CharacterData.CharacterLanguages.Where(i => race.RequiedLanguages.Contains(i.Id)))
                {
                    language.IsChecked = true;
                }
                foreach (var tool in CharacterData.Tools.Where(i => race.RequiedInstruments.Contains(i.Id)))
                {
                    tool.IsChecked = true;
                }
                CheckTypes(race.Weapons, race.Armors);
            }

            var chosenClass = ClassesService.SelectedClass;
            if (chosenClass != null)
            {
                // The class is added at level 1, found by ID with First, which throws if ClassList
                // has no such ID.
                CharacterData.AddClass(CharacterData.ClassList.First(i => i.Id == chosenClass.ID), 1);
                foreach (var parameter in CharacterData.Parameters.Where(i => chosenClass.SaveThrows.Contains(i.PropertyType)))
                {
                    parameter.Proficiency = true;
                }
                CheckTypes(chosenClass.Weapons, chosenClass.Armors);
                CharacterData.HitDiceFormula = chosenClass.HitDice;
                skills.AddRange(chosenClass.AdditionalSkill);
            }
            // Race skills come before class skills, one per line as "Name: Description"; this
            // replaces Skills outright and is empty when neither selection exists.
            CharacterData.Skills = string.Join("\n", skills.Select(i => i.Name + ": " + i.Description));
        }

        private void CheckTypes(List<EquipmentTypes> weapons, List<EquipmentTypes> armors)
        {
            // Marks every weapon and armor type whose Type is in the given lists; types already
            // checked are never unchecked.
            foreach (var type in CharacterData.WeaponTypes.Where(i => weapons.Contains(i.Type)).Concat(CharacterData.ArmorTypes.Where(i => armors.Contains(i.Type))))
            {
                type.IsChecked = true;
            }
        }

        // Private
        private void OpenChooseAvatar()
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                 Filter = "Images |*.jpg;*.jpeg;*.png"
            };

            // ShowDialog returns a nullable bool, and only true means a file was picked, so a
            // cancel leaves the avatar unchanged.
            if (dialog.ShowDialog() == true)
            {
                CharacterData.ChoosenAvatar = dialog.FileName;
            }
        }
    }
}
