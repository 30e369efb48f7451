namespace CharacterCreator.Models
{
    /// <summary>
    /// A damage type with the character's resistance, immunity and vulnerability to it.
    /// </summary>
    public class Damage
    {
        public DamageType Type { get; set; }
        public string Name { get; set; }
        public bool IsResist { get; set; }
        public bool IsImmun { get; set; }
        public bool IsVulner { get; set; }
    }
}
