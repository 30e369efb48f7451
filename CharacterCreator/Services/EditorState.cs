/*
 * Holds one shared EditorState, made on the first GetInstance call, whose properties announce
 * changes; CurrentCharacterData puts each new character here.
 */
using CharacterCreator.Models;

namespace CharacterCreator.Services
{
    /// <summary>
    /// The editor's shared state: the character being edited, the unsaved flag and the status line.
    /// </summary>
    public class EditorState : Notifier
    {
        static EditorState? instance;

        /// <summary>
        /// Created on the first call; each later call returns that same object, which keeps its
        /// CurrentCharacter between uses.
        /// </summary>
        public static EditorState GetInstance()
        {
            if (instance == null)
            {
                instance = new EditorState();
            }
            return instance;
        }

        private CurrentCharacterData? currentCharacter;
        public CurrentCharacterData? CurrentCharacter
        {
            get => currentCharacter;
            set => SetField(ref currentCharacter, value);
        }

        private bool isChanged;
        public bool IsChanged
        {
            get => isChanged;
            set => SetField(ref isChanged, value);
        }

        private string status = string.Empty;
        public string Status
        {
            get => status;
            set => SetField(ref status, value);
        }
    }
}
