/*
 * Counts the levels the shared current character still has to take: the level its experience
 * earns, fetched once from the database, minus its current Level, so experience for level 5 with
 * Level 3 gives 2. Every property change on the character recomputes Points, and IsCanBeClosed
 * becomes true only at zero. Release must be called to drop the subscription.
 */
using CharacterCreator.Models;
using CharacterCreator.Services;

namespace CharacterCreator.ViewModels
{
    class UpYourClassViewModel : Notifier
    {
        private CurrentCharacterData character;
        public CurrentCharacterData Character
        {
            get => character;
            set => SetField(ref character, value);
        }

        private bool isCanBeClosed;
        public bool IsCanBeClosed
        {
            get => isCanBeClosed;
            set => SetField(ref isCanBeClosed, value);
        }

        private int points;
        public int Points
        {
            get => points;
            set
            {
                SetField(ref points, value);
                IsCanBeClosed = points == 0;
            }
        }

        /// <summary>
        /// Fixed at construction, so later experience changes do not move the target level.
        /// </summary>
        private readonly int actualLevel;

        public UpYourClassViewModel()
        {
            Character = EditorState.GetInstance().CurrentCharacter;
            actualLevel = DataBase.GetInstance().GetLevelByExperience(Character.Experience);
            Points = actualLevel - Character.Level;

            Character.PropertyChanged += characterUpdated;
        }

        private void characterUpdated(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Points = actualLevel - Character.Level;
        }

        /// <summary>
        /// Detaches from the shared character when the window closes.
        /// </summary>
        public void Release()
        {
            Character.PropertyChanged -= characterUpdated;
        }
    }
}
