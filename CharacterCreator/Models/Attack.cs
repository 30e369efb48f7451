/*
 * An attack row whose Bonus text is recomputed whenever the selected parameter, the proficiency
 * flag or the weapon bonus changes. The recalculation reads the current character from
 * EditorState. It adds that character's proficiency bonus, the modifier of the character's own
 * parameter with the same PropertyType as the selection, and the weapon bonus. The constructor
 * fills Parameters from DataBase so a selection list exists from the start.
 */
using CharacterCreator.Services;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace CharacterCreator.Models
{
    public class Attack : Notifier
    {
        private string name;
        /// <summary>
        /// Display text only; recalculate overwrites it, so a value set directly lasts only until
        /// the next trigger.
        /// </summary>
        private string bonus;
        private string damage;
        private ObservableCollection<Parameter> parameters;
        private Parameter selectedParameter;
        private bool profiencyBonus;
        private int weaponBonus;

        public string Name
        {
            get => name; set
            {
                SetField(ref name, value, nameof(Name));
            }
        }

        public string Bonus
        {
            get => bonus; set
            {
                SetField(ref bonus, value, nameof(Bonus));
            }
        }

        public string Damage
        {
            get => damage; set
            {
                SetField(ref damage, value, nameof(Damage));
            }
        }

        /// <summary>
        /// Left out of XML serialization; a new Attack gets the list from its constructor.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<Parameter> Parameters
        {
            get => parameters; set
            {
                SetField(ref parameters, value, nameof(Parameters));
            }
        }

        public Parameter SelectedParameter
        {
            get => selectedParameter; set
            {
                SetField(ref selectedParameter, value, nameof(SelectedParameter));
                recalculate();
            }
        }

        public bool ProfiencyBonus
        {
            get => profiencyBonus; set
            {
                SetField(ref profiencyBonus, value, nameof(ProfiencyBonus));
                recalculate();
            }
        }

        public int WeaponBonus
        {
            get => weaponBonus; set
            {
                SetField(ref weaponBonus, value, nameof(WeaponBonus));
                recalculate();
            }
        }

        /// <summary>
        /// Example: proficiency on with bonus 2, selected parameter modifier 3 and weapon bonus 1
        /// give "+6". A total of 0 gives "0" and -1 gives "-1".
        /// </summary>
        private void recalculate()
        {
            var val = 0;
            var character = EditorState.GetInstance().CurrentCharacter;
            if (ProfiencyBonus)
            {
                val += character.ProfiencyBonus;
            }
            // A PropertyType of None counts as no parameter, so only the proficiency and weapon
            // bonuses are summed.
            if (SelectedParameter != null && SelectedParameter.PropertyType != PropertyType.None)
            {
                // The selection comes from the DataBase list, not from the character, so it is
                // matched by PropertyType to reach the character's own parameter and its current
                // modifier. If there is no match, nothing is added.
                Parameter param = character.Parameters.Where(i => i.PropertyType == SelectedParameter.PropertyType).FirstOrDefault();
                if (param != null)
                {
                    val += param.ModifierValue;
                }
            }
            val += WeaponBonus;
            // Each of these assignments goes through the Bonus setter, so the final text is the
            // last one set.
            Bonus = "";
            if (val > 0)
            {
                Bonus = "+";
            }
            Bonus += val.ToString();
        }

        public Attack()
        {
            // Each instance gets the list straight from DataBase.GetAllParameters.
            Parameters = DataBase.GetInstance().GetAllParameters();
        }
    }
}
