/*
 * Fills the form fields of the PDF template char-list.pdf, kept in the application's base
 * directory, with one character's data, and lets the user save the result through a save dialog.
 * MakeCharacterCard drives the whole flow. It opens the template, asks viewers to rebuild field
 * appearances, writes each field and locks it read-only, and hands each of the six ability scores
 * to setProperty, which writes that score's block and calls setAbility for each of its skills. It
 * then draws an optional avatar on the first page and saves only if the dialog is confirmed. Texts
 * that may hold non-ASCII characters pass through EncodingHack first.
 */
using CharacterCreator.Models;
using CharacterCreator.Models.Items;

using Microsoft.Win32;

using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.AcroForms;
using PdfSharpCore.Pdf.IO;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace CharacterCreator.Services;

internal class PdfService
{
    /// <summary>
    /// Builds a PDF text string in UTF-16BE form. The input is encoded to big-endian UTF-16 bytes,
    /// and each byte is stored as one char, so the string carries the raw bytes. For "Я" (U+042F)
    /// the result is the four chars 254, 255, 4, 47.
    /// </summary>
    public string EncodingHack(string str)
    {
        // A null input yields only the two marker chars, which the PDF standard reads as an empty
        // text string.
        str ??= string.Empty;
        // Byte mangling to account for PDFSharp's inability to handle proper UTF-8
        byte[] bytes = System.Text.Encoding.BigEndianUnicode.GetBytes(str);
        System.Text.StringBuilder converted = new();
        // 254 and 255 are the bytes FE FF, which the PDF standard uses to mark a text string as
        // UTF-16BE.
        _ = converted.Append((char)254);
        _ = converted.Append((char)255);
        for (int n = 0; n < bytes.Length; n++)
        {
            // Each byte lands in a char in the 0–255 range, so one UTF-16 code unit becomes two
            // chars.
            _ = converted.Append((char)bytes[n]);
        }

        return converted.ToString();
    }

    public void MakeCharacterCard(CurrentCharacterData character)
    {
        // The template is read from the executable's base directory, so the file must be deployed
        // next to it.
        string fullPdfPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "char-list.pdf");
        PdfDocument document = PdfReader.Open(fullPdfPath);

        // Force PdfSharpCore to generate new object appearances on save. Hacking into encapsulated objects by accessing their underlying Elements dictionary directly.
        if (document.AcroForm.Elements.ContainsKey("/NeedAppearances"))
        {
            document.AcroForm.Elements["/NeedAppearances"] = new PdfBoolean(true);
        }
        else
        {
            document.AcroForm.Elements.Add("/NeedAppearances", new PdfBoolean(true));
        }

        // Main info
        PdfAcroField nAcroField = document.AcroForm.Fields["character_name"];
        // Each field is locked after being written, so the saved card shows the values without
        // letting a viewer edit them.
        nAcroField.Value = new PdfString(EncodingHack(character.Name));
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["level"];
        nAcroField.Value = new PdfString(character.Level.ToString());
        nAcroField.ReadOnly = true;
        nAcroField = document.AcroForm.Fields["race"];
        // A race chosen from the data wins; otherwise the free-text race typed by the user is
        // printed.
        if (character.Race != null)
        {
            nAcroField.Value = new PdfString(EncodingHack(character.Race.Name));
        }
        else
        {
            nAcroField.Value = new PdfString(EncodingHack(character.UserRace));
        }

        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["char_classes"];
        // Names of all selected classes are joined with a comma and a space, so two classes print
        // as "A, B".
        nAcroField.Value = new PdfString(EncodingHack(string.Join(", ", character.CharacterClasses.Select(i => i.SelectedClass.Name).ToList())));
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["worldview"];
        // A missing alignment prints as an empty field instead of failing.
        nAcroField.Value = new PdfString(EncodingHack(character.Alignment?.Name ?? string.Empty));
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["cur_exp"];
        nAcroField.Value = new PdfString(character.Experience.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["max_exp"];
        // The experience cap shown next to current experience comes from DataBase for the
        // character's current level.
        nAcroField.Value = new PdfString(DataBase.GetInstance().GetMaxExperienceByLevel(character.Level).ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["KZ"];
        nAcroField.Value = new PdfString(character.Armor.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["init"];
        nAcroField.Value = new PdfString(character.IniBonus.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["speed"];
        nAcroField.Value = new PdfString(character.Speed.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["max_hp"];
        nAcroField.Value = new PdfString(character.HitPoints.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["cur_hp"];
        nAcroField.Value = new PdfString(character.CurrentHitPoints.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["bm"];
        nAcroField.Value = new PdfString(character.ProfiencyBonus.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["inspiration"];
        nAcroField.Value = new PdfString(character.Inspiration.ToString());
        nAcroField.ReadOnly = true;

        // Various info
        nAcroField = document.AcroForm.Fields["copper"];
        nAcroField.Value = new PdfString(character.Copper.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["silver"];
        nAcroField.Value = new PdfString(character.Silver.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["gold"];
        nAcroField.Value = new PdfString(character.Gold.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["hp_dice_count"];
        nAcroField.Value = new PdfString(character.HitDiceCount.ToString());
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["hp_dice"];
        nAcroField.Value = new PdfString(EncodingHack(character.HitDiceFormula));
        nAcroField.ReadOnly = true;

        // INVENTORY
        nAcroField = document.AcroForm.Fields["inventory"];

        List<string> resultList = [];
        foreach (DisplayedItem item in character.InventoryService.InventoryContent)
        {
            string name = item.Name;
            // An item held more than once gets its count appended without a space, so three ropes
            // print as "Rope(3)". A count of 1 prints the bare name.
            if (item.Count > 1)
            {
                name += "(" + item.Count.ToString() + ")";
            }

            resultList.Add(name);
        }

        // Lines are joined with '\r', the line separator used for every multi-line field on the
        // card.
        nAcroField.Value = new PdfString(EncodingHack(string.Join<string>('\r', resultList)));
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields["skills"];
        List<string> otherStats = [];
        // The skills field is built as headed sections for armor, weapons, tools and languages.
        // Each section lists only checked entries with a bullet, and an empty line separates the
        // sections.
        otherStats.Add("Броня:");
        List<EquipmentType> checkedArmorTypes = character.ArmorTypes.Where(i => i.IsChecked).ToList();
        // Only the armor section gets a dash when nothing is checked; the other sections then show
        // just their heading.
        if (checkedArmorTypes.Count == 0)
        {
            otherStats.Add(" —");
        }

        foreach (EquipmentType item in checkedArmorTypes)
        {
            otherStats.Add(" •" + item.Name);
        }

        otherStats.Add("");

        otherStats.Add("Оружие:");
        foreach (EquipmentType item in character.WeaponTypes)
        {
            if (item.IsChecked)
            {
                otherStats.Add(" •" + item.Name);
            }
        }

        otherStats.Add("");

        otherStats.Add("Инструменты:");
        foreach (EquipmentType item in character.Tools)
        {
            if (item.IsChecked)
            {
                otherStats.Add(" •" + item.Name);
            }
        }

        otherStats.Add("");

        otherStats.Add("Языки:");
        foreach (Language item in character.CharacterLanguages)
        {
            if (item.IsChecked)
            {
                otherStats.Add(" •" + item.Name);
            }
        }

        nAcroField.Value = new PdfString(EncodingHack(string.Join<string>('\r', otherStats)));
        nAcroField.ReadOnly = true;
        // First() throws InvalidOperationException if Parameters lacks an entry of that type, so
        // all six ability types must be present.
        Parameter parameter = character.Parameters.Where(i => i.PropertyType == PropertyType.STR).First();
        // The four keys name the score's modifier, value, save-throw checkbox and save-throw value
        // fields in the template.
        this.setProperty(parameter, document, "strong_bonus", "strong_value", "strong_sd", "strong_sd_val");
        parameter = character.Parameters.Where(i => i.PropertyType == PropertyType.DEX).First();
        this.setProperty(parameter, document, "dex_bonus", "dex_value", "dex_sd", "dex_sd_val");
        parameter = character.Parameters.Where(i => i.PropertyType == PropertyType.CON).First();
        this.setProperty(parameter, document, "body_bonus", "body_value", "const_sd", "const_sd_val");
        parameter = character.Parameters.Where(i => i.PropertyType == PropertyType.INT).First();
        this.setProperty(parameter, document, "intel_bonus", "intel_value", "intelligence_sd", "intelligence_sd_val");
        parameter = character.Parameters.Where(i => i.PropertyType == PropertyType.WIS).First();
        this.setProperty(parameter, document, "wis_bonus", "wis_value", "wisdom_sd", "wisdom_sd_val");
        parameter = character.Parameters.Where(i => i.PropertyType == PropertyType.CHA).First();
        this.setProperty(parameter, document, "char_bonus", "char_value", "charisma_sd", "charisma_sd_val");

        // Attacks
        for (int i = 1; i <= character.Attacks.Count; i++)
        {
            // Only nine attack rows, attack_1 to attack_9, are filled, so the loop stops at the
            // tenth. With twelve attacks, only the first nine are printed.
            if (i == 10)
            {
                break;
            }

            // Row i holds the list entry at index i - 1. Its name, bonus and damage go to fields
            // named "attack_i", "attack_b_i" and "attack_d_i".
            nAcroField = document.AcroForm.Fields["attack_" + i.ToString()];
            nAcroField.Value = new PdfString(EncodingHack(character.Attacks[i - 1].Name));
            nAcroField.ReadOnly = true;

            nAcroField = document.AcroForm.Fields["attack_b_" + i.ToString()];
            nAcroField.Value = new PdfString(character.Attacks[i - 1].Bonus);
            nAcroField.ReadOnly = true;

            nAcroField = document.AcroForm.Fields["attack_d_" + i.ToString()];
            nAcroField.Value = new PdfString(EncodingHack(character.Attacks[i - 1].Damage));
            nAcroField.ReadOnly = true;
        }

        nAcroField = document.AcroForm.Fields["capabilities"];

        // Capabilities
        List<string> capabilitiesList = [];

        // Resistances, vulnerabilities and immunities each get a headed, bulleted section only
        // when at least one damage type has that flag. Each section is followed by an empty line.
        List<string> resistTypes = character.Damages.Where(i => i.IsResist).Select(i => i.Name).ToList();
        if (resistTypes.Count > 0)
        {
            capabilitiesList.Add("Сопротивление воздействию:");
            foreach (string type in resistTypes)
            {
                capabilitiesList.Add(" •" + type);
            }

            capabilitiesList.Add("");
        }

        List<string> vulnerTypes = character.Damages.Where(i => i.IsVulner).Select(i => i.Name).ToList();
        if (vulnerTypes.Count > 0)
        {
            capabilitiesList.Add("Слабость к воздействию:");
            foreach (string type in vulnerTypes)
            {
                capabilitiesList.Add(" •" + type);
            }

            capabilitiesList.Add("");
        }

        List<string> immunTypes = character.Damages.Where(i => i.IsImmun).Select(i => i.Name).ToList();
        if (immunTypes.Count > 0)
        {
            capabilitiesList.Add("Иммунитет к воздействию:");
            foreach (string type in immunTypes)
            {
                capabilitiesList.Add(" •" + type);
            }

            capabilitiesList.Add("");
        }

        // The free-text skills come after a "---" divider, with '\n' turned into '\r' to match the
        // field's line separator. Skills must not be null here, since its Length is read.
        if (character.Skills.Length > 0)
        {
            capabilitiesList.Add("---");
            capabilitiesList.Add(character.Skills.Replace('\n', '\r'));
        }

        nAcroField.Value = new PdfString(EncodingHack(string.Join<string>('\r', capabilitiesList)));
        nAcroField.ReadOnly = true;

        // The avatar is drawn only when a path is set and the file exists; otherwise this step is
        // skipped without notice.
        if (character.ChoosenAvatar != null && File.Exists(character.ChoosenAvatar))
        {
            float sizeX = 135f;
            float sizeY = 180f;
            using (PdfSharpCore.Drawing.XImage image = PdfSharpCore.Drawing.XImage.FromFile(character.ChoosenAvatar))
            {
                PdfSharpCore.Drawing.XGraphics gfx = PdfSharpCore.Drawing.XGraphics.FromPdfPage(document.Pages[0]);
                // The image is drawn on the first page at x 420, y 110 and stretched to 135 by
                // 180, whatever its own aspect ratio.
                gfx.DrawImage(image, 420, 110, sizeX, sizeY);
            }
        }

        // The suggested file name is the character's name, with a .pdf extension added by default.
        SaveFileDialog saveFileDialog = new()
        {
            FileName = character.Name,
            DefaultExt = ".pdf",
            Filter = "Character card (.pdf)|*.pdf",
            RestoreDirectory = true,
        };
        // Cancelling the dialog discards the filled document, and nothing is written to disk.
        if (saveFileDialog.ShowDialog() == true)
        {
            document.Save(saveFileDialog.FileName);
        }
    }

    /// <summary>
    /// Fills one skill row. The bonus text goes to the field "&lt;Name&gt;_sd_v" and the
    /// proficiency checkbox is "&lt;Name&gt;_sd", so each Ability.Name must match a field prefix in
    /// the template.
    /// </summary>
    private void setAbility(Ability ability, PdfDocument document)
    {
        PdfAcroField nAcroField;
        nAcroField = document.AcroForm.Fields[ability.Name + "_sd_v"];
        nAcroField.Value = new PdfString(ability.ValueBonus);
        nAcroField.ReadOnly = true;

        // The cast throws InvalidCastException if the field with that name is not a checkbox.
        PdfCheckBoxField nCheckBox = (PdfCheckBoxField)document.AcroForm.Fields[ability.Name + "_sd"];
        // The box is only ever set, never cleared, so a non-proficient skill keeps whatever state
        // the template gives it.
        if (ability.Proficiency)
        {
            nCheckBox.Checked = true;
        }

        nCheckBox.ReadOnly = true;
    }

    /// <summary>
    /// Writes one ability score's modifier, value and save-throw fields under the four given keys,
    /// then hands each of its skills to setAbility.
    /// </summary>
    private void setProperty(Parameter parameter, PdfDocument document, string bonusKey, string valueKey, string saveThrowKey, string saveThrowValueKey)
    {
        PdfAcroField nAcroField;

        nAcroField = document.AcroForm.Fields[bonusKey];
        nAcroField.Value = new PdfString(parameter.Modifier);
        nAcroField.ReadOnly = true;

        nAcroField = document.AcroForm.Fields[valueKey];
        nAcroField.Value = new PdfString(parameter.Value.ToString());
        nAcroField.ReadOnly = true;

        PdfCheckBoxField nCheckBox = (PdfCheckBoxField)document.AcroForm.Fields[saveThrowKey];
        // As in setAbility, proficiency only sets the box; otherwise the box is left as the
        // template has it.
        if (parameter.Proficiency)
        {
            nCheckBox.Checked = true;
        }

        nCheckBox.ReadOnly = true;

        nAcroField = document.AcroForm.Fields[saveThrowValueKey];
        nAcroField.Value = new PdfString(parameter.SaveThrowValue);
        nAcroField.ReadOnly = true;

        // Skill rows are filled after the score's own fields, with one setAbility call per Ability
        // in the parameter.
        foreach (Ability ability in parameter.Abilities)
        {
            this.setAbility(ability, document);
        }
    }
}
