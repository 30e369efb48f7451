/*
 * An ability score that can be bound to the UI: its displayed Value is derived, not stored. The
 * owner pushes a modifier in through SetModifier, and UpdateValue adds the current character's
 * proficiency bonus when Proficiency is on. Each Value assignment also rebuilds ValueBonus, the
 * signed text shown beside it. SetAbility sets the name, property type and fixed index in one
 * fluent call.
 */
using System;
using CharacterCreator.Services;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace CharacterCreator.Models
{
    [Serializable]
    public class Ability : Notifier
    {
        private int modifier;
        private bool proficiency;
        private string name;
        private int value;

        public bool Proficiency
        {
            get => proficiency; set
            {
                SetField(ref proficiency, value, nameof(Proficiency));
                // Recomputes at once so the total follows the proficiency toggle without a
                // separate modifier update.
                UpdateValue();
            }
        }

        /// <summary>
        /// Starts from the stored modifier and adds EditorState's current character's
        /// ProfiencyBonus only when proficient. For example, modifier 2 and bonus 3 give Value 5
        /// and ValueBonus "+5". This needs CurrentCharacter to be set when called.
        /// </summary>
        public void UpdateValue()
        {
            Value = modifier;
            if (Proficiency)
            {
                Value += EditorState.GetInstance().CurrentCharacter.ProfiencyBonus;
            }
        }

        internal void SetModifier(int modifierValue)
        {
            // Stores the raw modifier, then derives Value from it, so Value is never set from a
            // stale modifier.
            modifier = modifierValue;
            UpdateValue();
        }

        [JsonIgnore]
        public string Name
        {
            get => name;
            set
            {
                SetField(ref name, value, nameof(Name));
            }
        }
        [JsonIgnore]
        public int Value
        {
            get => value; set
            {
                SetField(ref this.value, value, nameof(Value));
                // Only positive values get a "+" prefix; zero gives "0", and negative values rely
                // on ToString's own minus sign, so -1 gives "-1".
                ValueBonus = "";
                if (Value > 0)
                {
                    ValueBonus = "+";
                }
                else if (Value < 0)
                {
                    ValueBonus = "";
                }
                ValueBonus = ValueBonus + Value.ToString();
            }
        }

        /// <summary>
        /// Starts as "0", which matches a Value of 0 before any update.
        /// </summary>
        public string valueBonus = "0";

        [JsonIgnore]
        public string ValueBonus { get => valueBonus; set => SetField(ref valueBonus, value, nameof(ValueBonus)); }

        public int MinValue { get; set; }
        public int UserValue { get; set; }
        [JsonIgnore]
        public PropertyType PropertyType { get; set; }
        [JsonIgnore]
        public int FixedIndex { get; set; }

        public Ability SetAbility(string name, PropertyType type, int fixedIndex = 0)
        {
            // Writes the field directly, so the Name setter and its SetField call are not used
            // here.
            this.name = name;
            PropertyType = type;
            // DMHelpmateDriver matches an imported ability to this one when its array position
            // equals FixedIndex.
            FixedIndex = fixedIndex;
            return this;
        }
    }
}
