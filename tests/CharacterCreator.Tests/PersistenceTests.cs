/*
 * Round-trips a fully filled character through two save paths and checks what comes back. The
 * first test writes a CurrentCharacterData to XML with XmlSerializer and reads it into a new
 * object. It then compares scalars, proficiencies, class level, checked resistances and languages,
 * inventory and spells, and also inspects the shared EditorState singleton. The second test builds
 * the save-file Character, writes it as JSON and reads it with the importer's own Character type,
 * so a field renamed on either side fails. The Collection attribute keeps xUnit from running these
 * in parallel with other tests in the EditorState collection.
 */
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Text.Json;
using System.Xml.Serialization;
using CharacterCreator.Models;
using Xunit;
using Imported = CharacterCreator.Services.Import.Importers.DMHelpmate.Classes;

namespace CharacterCreator.Tests;

[Collection("EditorState")]
public class PersistenceTests
{
    /// <summary>
    /// Shared catalogue of two classes that PersonalClass picks from; the first test selects index
    /// 1, so the saved class id must come back as "21".
    /// </summary>
    private static readonly ObservableCollection<CharacterClass> classList = new()
    {
        new CharacterClass().SetClass("12", "Бард"),
        new CharacterClass().SetClass("21", "Волшебник")
    };

    /// <summary>
    /// Builds a parameter with exactly one ability of the same type. The proficiency flag is set on
    /// both the parameter and that ability, so the tests notice if either one is lost.
    /// </summary>
    private static Parameter MakeParameter(PropertyType type, int value, bool proficiency)
    {
        var parameter = new Parameter();
        parameter.Abilities.Add(new Ability().SetAbility("Навык", type));
        parameter.SetType(type);
        parameter.Value = value;
        parameter.Proficiency = proficiency;
        parameter.Abilities[0].Proficiency = proficiency;
        return parameter;
    }

    [Fact]
    public void ProjectFileGivesBackTheCharacter()
    {
        var character = new CurrentCharacterData
        {
            Name = "Эльдра",
            Speed = 35,
            HitPoints = 17,
            Experience = 900,
            Skills = "Наследие фей",
            CharacterClasses = new ObservableCollection<PersonalClass>()
        };
        character.Parameters = new ObservableCollection<Parameter> { MakeParameter(PropertyType.DEX, 16, true), MakeParameter(PropertyType.INT, 14, false) };
        character.CharacterClasses.Add(new PersonalClass { CharacterClassList = classList }.SetClass(classList[1], 3));
        // Only the fire entry is a resistance, so filtering the loaded list by IsResist must yield
        // Fire alone.
        character.Damages = new ObservableCollection<Damage> { new Damage { Type = DamageType.Fire, Name = "Огнём", IsResist = true }, new Damage { Type = DamageType.Acid, Name = "Кислотой" } };
        character.CharacterLanguages = new ObservableCollection<Language> { new Language().SetLanguage(16, "Эльфийский"), new Language().SetLanguage(12, "Общий") };
        // Only the first language, id 16, is checked, and the loaded list must keep the flag on
        // that item only.
        character.CharacterLanguages[0].IsChecked = true;
        // One catalogue item referenced by id and one free-text item with its own weight, so both
        // inventory shapes are stored.
        character.InventoryItems = new List<InventoryItem> { new InventoryItem { Id = "abc", Count = 2 }, new InventoryItem { SimpleItem = "Мешок", Count = 1, Weight = 0.5 } };
        character.Spells = new ObservableCollection<Spell> { new Spell { Id = "s1", Name = "Свет", Level = 0, School = "1" } };
        character.Attacks = new ObservableCollection<Attack>();

        var serializer = new XmlSerializer(typeof(CurrentCharacterData));
        using var stream = new MemoryStream();
        serializer.Serialize(stream, character);
        // Rewind so Deserialize reads from the start of what was just written.
        stream.Position = 0;
        var loaded = (CurrentCharacterData)serializer.Deserialize(stream)!;

        Assert.Equal(("Эльдра", 35, 17, 900, "Наследие фей"), (loaded.Name, loaded.Speed, loaded.HitPoints, loaded.Experience, loaded.Skills));
        Assert.Equal(new[] { ("DEX", 16, true, true), ("INT", 14, false, false) },
            loaded.Parameters.Select(i => (i.Name, i.Value, i.Proficiency, i.Abilities[0].Proficiency)));
        Assert.Equal(("21", 3), (loaded.CharacterClasses.Single().SelectedClass.Id, loaded.CharacterClasses.Single().Level));
        // Level is derived from the classes: a single class at level 3 gives 3.
        Assert.Equal(3, loaded.Level);
        Assert.Equal(new[] { DamageType.Fire }, loaded.Damages.Where(i => i.IsResist).Select(i => i.Type));
        Assert.Equal(new[] { 16 }, loaded.CharacterLanguages.Where(i => i.IsChecked).Select(i => i.Id));
        // The catalogue item has no SimpleItem and weight 0.0, and the free item has no Id; the
        // casts give both tuples the same nullable shape.
        Assert.Equal(new[] { ("abc", 2, (string?)null, 0.0), (null, 1, "Мешок", 0.5) },
            loaded.InventoryItems.Select(i => ((string?)i.Id, i.Count, (string?)i.SimpleItem, i.Weight)));
        Assert.Equal("Свет", loaded.Spells.Single().Name);
        // Reading the file must leave the loaded object as EditorState's current character.
        Assert.Same(loaded, Services.EditorState.GetInstance().CurrentCharacter);
    }

    [Fact]
    public void ExportedSheetIsWhatTheImportReads()
    {
        // The instance is discarded, so only the effects of constructing it matter.
        _ = new CurrentCharacterData();
        // Filled as MainViewModel.SaveCharacterFile fills it.
        var character = new Character
        {
            MyRaceId = "3",
            UserRace = "Эльф",
            Speed = 35,
            Alignment = (int)AlignmentType.ChaoticGood,
            SizeIndex = (int)SizeType.Medium,
            Parameters = new List<Parameter> { MakeParameter(PropertyType.DEX, 16, true) },
            DamageResist = string.Join('|', new[] { "13", "16" }),
            Languages = string.Join('|', new[] { 12, 16 }),
            InstrumentsSelected = string.Join('|', new[] { "a", "b" }),
            Spells = new List<string> { "s1" }
        };
        character.Classes.Add(new CharacterClass { Id = "12", Name = "Бард", Level = 2 });
        // Inventory entries are ExpandoObjects, so each serializes with only the members set on
        // it; the free item has no Id at all.
        dynamic catalogueItem = new ExpandoObject();
        catalogueItem.Id = "abc";
        catalogueItem.IsMagicGlow = false;
        catalogueItem.Count = 3;
        dynamic freeItem = new ExpandoObject();
        freeItem.SimpleItem = "Мешок";
        freeItem.Weight = 0.5;
        freeItem.Count = 1;
        var packet = new InventoryCase { CapacityCount = 0, Name = "Сумка" };
        packet.Items.Add(catalogueItem);
        packet.Items.Add(freeItem);
        character.InventoryItems.Add(packet);

        // The encoder passes Cyrillic through unescaped, so the race name is written as plain text
        // and the Contains check below can match it.
        var options = new JsonSerializerOptions
        {
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.Create(System.Text.Unicode.UnicodeRanges.BasicLatin, System.Text.Unicode.UnicodeRanges.Cyrillic),
            WriteIndented = true
        };
        var json = JsonSerializer.Serialize(character, options);
        // The importer's type reads the saved text, skipping comments, which proves both sides
        // agree on field names and shapes.
        var imported = JsonSerializer.Deserialize<Imported.Character>(json, new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip })!;

        Assert.Contains("\"UserRace\": \"Эльф\"", json);
        // Alignment and size are stored as enum integers, here 3 for ChaoticGood and 2 for Medium.
        Assert.Equal(("3", "Эльф", 35, 3, 2), (imported.MyRaceId, imported.UserRace, imported.Speed, imported.Alignment, imported.SizeIndex));
        Assert.Equal(("DEX", 16, true, true), (imported.Parameters[0].Name, imported.Parameters[0].Value, imported.Parameters[0].Proficiency, imported.Parameters[0].Abilities[0].Proficiency));
        Assert.Equal(("12", 2), (imported.Classes[0].Id, imported.Classes[0].Level));
        // Lists saved as pipe-joined strings arrive still joined.
        Assert.Equal(("13|16", "12|16", "a|b", "s1"), (imported.DamageResist, imported.Languages, imported.InstrumentsSelected, imported.Spells.Single()));
        var items = imported.InventoryItems.Single().Items;
        Assert.Equal(("abc", 3), (items[0].Id, items[0].Count));
        Assert.Equal(((string?)null, "Мешок", 0.5, 1), (items[1].Id, items[1].SimpleItem, items[1].Weight, items[1].Count));
    }
}
