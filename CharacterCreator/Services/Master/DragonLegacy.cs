/*
 * One dragon ancestry option: a display name, the damage type it resists, and its breath weapon
 * held as an AdditionalSkill, with Element giving the resisted type as text.
 */
using CharacterCreator.Models;
using CharacterCreator.Services;
using EnumsNET;

namespace CharacterCreator.Services.Master
{
    public class DragonLegacy : Notifier
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { SetField(ref name, value); }
        }

        private DamageType resist;
        public DamageType Resist
        {
            get { return resist; }
            set { SetField(ref resist, value); }
        }

        public string Element
        {
            // Reads the Description attribute of Resist through EnumsNET, and has no backing field
            // of its own.
            get { return Resist.AsString(EnumFormat.Description); }
        }

        private AdditionalSkill weapon;
        public AdditionalSkill Weapon
        {
            get { return weapon; }
            set { SetField(ref weapon, value); }
        }
    }
}
