/*
 * A plain holder for the fields of a creature's stat block, with no behaviour. Several parts, such
 * as Stats, Hits, Speed, Savethrows and Actions, are kept as raw text. Size, Type and Alignment
 * are integer codes, and ArmorText and HitsText sit beside their numeric counterparts. The class
 * has default internal access.
 */
using System;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace CharacterCreator.Models
{
    class Creature
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string OrigName { get; set; }
        public int Size { get; set; }
        public int Type { get; set; }
        public string TypeText { get; set; }
        public int Alignment { get; set; }
        public int Armor { get; set; }
        public string ArmorText { get; set; }
        public int Proficiency { get; set; }
        public string Hits { get; set; }
        public string HitsText { get; set; }
        public string Speed { get; set; }
        public string Stats { get; set; }
        public string DamageResist { get; set; }
        public string DamageImmun { get; set; }
        public string DamageVulner { get; set; }
        public string ConditionImmun { get; set; }
        public string Savethrows { get; set; }
        public string Skills { get; set; }
        public string Senses { get; set; }
        public string Languages { get; set; }
        public int Danger { get; set; }
        public string Actions { get; set; }
        public string Description { get; set; }
    }
}
