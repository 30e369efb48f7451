/*
 * Maps a character level to its proficiency bonus from a fixed table: 2 at levels 0–4, rising by
 * one every four levels to 6 at 17–20. Any other level gives 0.
 */
using System.Collections.Generic;

namespace CharacterCreator.Services;

internal class ProfiencyBonus
{
    private static readonly Dictionary<int, int> bonus = new() { { 0, 2 }, { 1, 2 }, { 2, 2 }, { 3, 2 }, { 4, 2 }, { 5, 3 }, { 6, 3 }, { 7, 3 }, { 8, 3 }, { 9, 4 }, { 10, 4 }, { 11, 4 }, { 12, 4 }, { 13, 5 }, { 14, 5 }, { 15, 5 }, { 16, 5 }, { 17, 6 }, { 18, 6 }, { 19, 6 }, { 20, 6 } };

    public static int GetBonus(int Level)
    {
        return !bonus.ContainsKey(Level) ? 0 : bonus[Level];
    }
}
