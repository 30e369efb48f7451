/*
 * Checks with xUnit how class levels drive the proficiency bonus, how parameter modifiers round,
 * the bonus table and spell school names. Both classes belong to the EditorState collection, whose
 * tests xUnit runs one at a time, because each new character replaces the shared current one.
 */
using System.Collections.ObjectModel;
using CharacterCreator.Models;
using CharacterCreator.Services;
using Xunit;

namespace CharacterCreator.Tests;

/// <summary>
/// EditorState is one shared instance: every test class that makes a character is in this collection.
/// </summary>
[CollectionDefinition("EditorState")]
public class EditorStateCollection
{
}

[Collection("EditorState")]
public class CharacterRulesTests
{
    [Fact]
    public void ClassLevelsDriveProficiencyBonusSaveThrowAndAbility()
    {
        var character = new CurrentCharacterData { CharacterClasses = new ObservableCollection<PersonalClass>() };
        var classList = new ObservableCollection<CharacterClass>
        {
            new CharacterClass().SetClass("11", "Варвар"),
            new CharacterClass().SetClass("14", "Воин")
        };
        // The row gets the two-class list, and SetClass gives it the first class at level 4.
        var row = new PersonalClass { CharacterClassList = classList }.SetClass(classList[0], 4);
        character.CharacterClasses.Add(row);

        var strength = new Parameter();
        var athletics = new Ability().SetAbility("Атлетика", PropertyType.STR);
        strength.Abilities.Add(athletics);
        strength.SetType(PropertyType.STR);
        strength.Proficiency = true;
        athletics.Proficiency = true;

        // Level 4 gives bonus 2, and the proficient STR save and Athletics ability follow it.
        Assert.Equal((4, 2, "+2", 2), (character.Level, character.ProfiencyBonus, strength.SaveThrowValue, athletics.Value));

        // LevelUp takes the row to 5, so the bonus and both dependants rise to 3.
        row.LevelUp.Execute(null);
        Assert.Equal((5, 3, "+3", 3), (character.Level, character.ProfiencyBonus, strength.SaveThrowValue, athletics.Value));

        // SetClass without a level starts the second row at 1, making the sum 6.
        var second = new PersonalClass { CharacterClassList = classList }.SetClass(classList[1]);
        character.CharacterClasses.Add(second);
        Assert.Equal(6, character.Level);

        // Levels stay within 1 to 20: LevelDown at 1 and LevelUp at 20 change nothing.
        second.LevelDown.Execute(null);
        Assert.Equal(1, second.Level);
        row.Level = 20;
        row.LevelUp.Execute(null);
        Assert.Equal(20, row.Level);
    }

    [Theory]
    [InlineData(15, "+2")]
    [InlineData(10, "0")]
    [InlineData(9, "-1")]
    [InlineData(8, "-1")]
    public void ParameterModifierIsFlooredHalfOfValueOverTen(int value, string expected)
    {
        // A parameter may be typed while no character is current; it attaches to the next one.
        EditorState.GetInstance().CurrentCharacter = null;
        var parameter = new Parameter();
        parameter.SetType(PropertyType.DEX);
        _ = new CurrentCharacterData();

        // Example: 15 gives (15 - 10) / 2 = 2.5, floored to +2; 9 gives -0.5, floored to -1; 10
        // gives "0" with no sign.
        parameter.Value = value;

        // Without proficiency the saving throw is the modifier alone.
        Assert.Equal((expected, expected), (parameter.Modifier, parameter.SaveThrowValue));
    }

    [Fact]
    public void ProfiencyBonusFollowsLevelAndIsZeroOutsideTheTable()
    {
        // Levels 0, 4, 5, 20 and 21 map to 2, 2, 3, 6 and 0.
        Assert.Equal(new[] { 2, 2, 3, 6, 0 }, new[] { 0, 4, 5, 20, 21 }.Select(ProfiencyBonus.GetBonus));
    }

    [Fact]
    public void SpellSchoolNamesKnownIdsAndReturnsOthersUnchanged()
    {
        var schools = new SpellSchool();

        Assert.Equal("Иллюзия", schools.GetSchool("3"));
        Assert.Equal("9", schools.GetSchool("9"));
    }
}
