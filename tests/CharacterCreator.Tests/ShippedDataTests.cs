/*
 * Reads the shipped catalogue folders and the spell library from the test output directory and
 * checks that they parse into sane values. ReadFolder turns every JSON file under a folder into
 * one item of the requested type. The catalogue test merges five folders and checks names, ids and
 * id uniqueness across all of them.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text.Json;
using CharacterCreator.Models;
using CharacterCreator.Models.Items;
using Xunit;

namespace CharacterCreator.Tests;

/// <summary>
/// The data the build puts beside the editor reads back with the calls DataBase makes.
/// </summary>
public class ShippedDataTests
{
    private static readonly string dataBase = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataBase");

    private static List<T> ReadFolder<T>(params string[] folder) where T : Item
    {
        // Subfolders are searched too, so nested categories are included; a missing folder throws
        // instead of giving an empty list.
        return Directory.GetFiles(Path.Combine(dataBase, Path.Combine(folder)), "*.json", SearchOption.AllDirectories)
            .Select(file => JsonSerializer.Deserialize<T>(File.ReadAllText(file))!).ToList();
    }

    [Fact]
    public void CatalogueFilesReadIntoTheirItemTypes()
    {
        var items = new List<Item>();
        items.AddRange(ReadFolder<Weapon>("Базовые предметы", "Оружие"));
        items.AddRange(ReadFolder<Armor>("Базовые предметы", "Броня"));
        var tools = ReadFolder<Tool>("Базовые предметы", "Инструменты");
        items.AddRange(tools);
        items.AddRange(ReadFolder<Equipment>("Базовые предметы", "Снаряжение"));
        items.AddRange(ReadFolder<MagicItem>("DMG"));

        Assert.All(items, i => Assert.False(string.IsNullOrEmpty(i.Id) || string.IsNullOrEmpty(i.Name)));
        // Ids must be unique across all catalogues together, not only within one folder.
        Assert.Equal(items.Count, items.Select(i => i.Id).Distinct().Count());
        // The rock gnome's tinker's tools.
        Assert.Contains(tools, i => i.Id == "154529ab-2ecc-431e-bf90-9e36f8b56e1e");
    }

    [Fact]
    public void SpellLibraryHoldsSpells()
    {
        var library = Assembly.LoadFile(Path.Combine(dataBase, "DanBag.dll"));
        // The spell list is stored as a byte array resource holding UTF-8 JSON.
        var bytes = new ResourceManager("DanBag.Properties.Resources", library).GetObject("spells", CultureInfo.InvariantCulture) as byte[];
        var spells = JsonSerializer.Deserialize<ObservableCollection<Spell>>(System.Text.Encoding.UTF8.GetString(bytes!))!;

        Assert.NotEmpty(spells);
        var schools = new SpellSchool();
        // Each spell needs HTML text, and any School value that GetSchool returns unchanged fails
        // the check.
        Assert.All(spells, s => Assert.False(s.HtmlText == null || schools.GetSchool(s.School) == s.School));
    }
}
