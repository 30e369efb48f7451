/*
 * Pairs an alignment type with its display name.
 */
using System;

namespace CharacterCreator.Models
{
    [Serializable()]
    public class Alignment
    {
        public AlignmentType Type { get; set; }
        public string Name { get; set; }
    }
}
