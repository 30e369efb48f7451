/*
 * Holds the rules data for one playable class: required and optional instruments, hit dice,
 * ability values, save throws, weapon and armor types, and several int-keyed tables. Its name and
 * description are derived from the Classes enum value in Type.
 */
using CharacterCreator.Models;

using EnumsNET;

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CharacterCreator.Services.Master;

public class ClassData : Notifier
{
    private string description = string.Empty;

    private ObservableCollection<AdditionalSkill> additionalSkill = new();

    public string Name => this.Type.ToString();

    public string Description
    {
        get
        {
            // The description is read lazily from the enum value's description through EnumsNET
            // and then cached. The empty string means "not loaded yet", so changing Type after the
            // first read does not refresh it.
            if (this.description == string.Empty)
            {
                this.description = this.Type.AsString(EnumFormat.Description);
            }

            return this.description;
        }
    }

    public ObservableCollection<AdditionalSkill> AdditionalSkill
    {
        get => this.additionalSkill;
        // Replacing the whole list goes through the inherited SetField. Changes inside the list
        // are reported by ObservableCollection itself.
        set => _ = this.SetField(ref this.additionalSkill, value);
    }

    public string ID { get; set; }

    public Classes Type { get; set; }

    public PropertyType MainProperty { get; set; }

    public PropertyType? AlterMainProperty { get; set; }

    public List<string> RequiedInstruments { get; set; } = new List<string>();

    public List<string> ChoiceFromInstruments { get; set; } = new List<string>();

    public int InstrumentsCount = 0;

    public Dictionary<int, int> AdditionalModifiers = new();

    public string HitDice { get; set; }

    public Dictionary<PropertyType, int> Abilities = new();

    public Dictionary<PropertyType, int> Modifiers = new();

    public List<PropertyType> SaveThrows { get; set; } = new List<PropertyType>();

    public List<EquipmentTypes> Weapons = new();

    public List<EquipmentTypes> Armors = new();

    public Dictionary<int, int> SpellsCount = new();
}
