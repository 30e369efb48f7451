/*
 * Plain name-and-description pair that ClassData keeps in its list of additional skills.
 */
using CharacterCreator.Models;


namespace CharacterCreator.Services.Master;

public class AdditionalSkill
{
    public string Name { get; set; }

    public string Description { get; set; }
}
