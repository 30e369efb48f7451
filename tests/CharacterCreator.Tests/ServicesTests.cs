/*
 * Checks two service behaviours: the byte output of the PDF text encoder, and how RaceData builds
 * its name and clones itself.
 */
using CharacterCreator.Models;
using CharacterCreator.Services;
using CharacterCreator.Services.Master;
using Xunit;

namespace CharacterCreator.Tests;

public class ServicesTests
{
    [Fact]
    public void EncodingHackWritesUtf16BigEndianBytesAfterByteOrderMark()
    {
        var pdf = new PdfService();

        // "Я" is U+042F, so the FE FF byte order mark is followed by 04 and 2F, one byte per char.
        // A null input yields the mark alone.
        Assert.Equal(new[] { 0xFE, 0xFF, 0x04, 0x2F }, pdf.EncodingHack("Я").Select(c => (int)c));
        Assert.Equal(new[] { 0xFE, 0xFF }, pdf.EncodingHack(null!).Select(c => (int)c));
    }

    [Fact]
    public void RaceDataNamesSubraceAndCloneKeepsItsOwnLists()
    {
        var race = new RaceData { Race = Races.Полурослик, SubRace = SubRace.Коренастый };
        race.Weapons.Add(EquipmentTypes.Daggers);
        race.Resist.Add(DamageType.Poison);
        race.RequiedInstruments.Add("tools");
        race.Modifiers.Add(PropertyType.DEX, 2);
        race.AdditionalSkill.Add(new AdditionalSkill { Name = "Везучий" });

        // Every collection in the clone is changed below while the original must keep its
        // contents, so Clone must copy the lists and dictionary rather than share them.
        var clone = (RaceData)race.Clone();
        clone.SubRace = SubRace.НЕТ;
        clone.Weapons.Add(EquipmentTypes.Slings);
        clone.Resist.Clear();
        clone.RequiedInstruments.Add("tinker");
        clone.Modifiers[PropertyType.DEX] = 1;
        clone.AdditionalSkill.Add(new AdditionalSkill { Name = "Храбрый" });

        // The name joins race and subrace with a space; with SubRace.НЕТ it is the race alone.
        Assert.Equal(("Полурослик Коренастый", "Полурослик"), (race.Name, clone.Name));
        Assert.Equal(new[] { EquipmentTypes.Daggers }, race.Weapons);
        Assert.Equal(new[] { DamageType.Poison }, race.Resist);
        Assert.Equal(new[] { "tools" }, race.RequiedInstruments);
        Assert.Equal(2, race.Modifiers[PropertyType.DEX]);
        Assert.Single(race.AdditionalSkill);
        Assert.StartsWith("Гном", new RaceData { Race = Races.Гном, SubRace = SubRace.Скальный }.Name);
    }
}
