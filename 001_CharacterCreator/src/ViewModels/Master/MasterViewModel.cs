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
        /// Wizard order; GoToNextStep only moves forward, one step at a time.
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
            // Created lazily once; clicks do nothing until CharacterData is set.
            get => chooseAvatar ?? (chooseAvatar = new RelayCommand(obj =>
            {
                if (CharacterData != null)
                {
                    OpenChooseAvatar();
                }
            }));
        }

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

        private void GoToNextStep()
        {
            // Class is the last step and has no case, so further NextStep calls leave the state
            // unchanged.
            switch (step)
            {
                case Steps.Name:
                    step = Steps.Race;
                    RaceTabEnabled = true;
                    RaceTabSelected = true;
                    break;
                case Steps.Race:
                    // Without a selected race the wizard stays on the Race step.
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
            CharacterData = new CurrentCharacterData();
            CharacterData.SetDefaultValue();
        }

        // Private
        private void OpenChooseAvatar()
        {
            // Only .jpg, .jpeg and .png files are offered.
            OpenFileDialog dialog = new OpenFileDialog
            {
                 Filter = "Images |*.jpg;*.jpeg;*.png"
            };

            // ShowDialog returns null or false on cancel, which leaves the previous avatar in
            // place.
            if (dialog.ShowDialog() == true)
            {
                // Only the file path is stored; the image is not read here.
                CharacterData.ChoosenAvatar = dialog.FileName;
            }
        }
    }
}
