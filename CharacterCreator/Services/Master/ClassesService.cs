/*
 * Builds a fixed catalogue of twelve character classes and produces the text shown for the
 * selected one. The constructor fills one ClassData at a time with its weapon and armour
 * categories, hit die, main and save-throw properties and any extra skills. It adds each to
 * Classes in a fixed order, then gives each one the Id of the matching class record in the
 * database. Setting SelectedClass stores the choice and immediately rebuilds ClassWeapon,
 * ClassArmor and ClassParameters from the database's weapon and armour type lists and the class's
 * modifiers, so after each selection those three strings describe it.
 */
using CharacterCreator.Models;
using CharacterCreator.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace CharacterCreator.Services.Master
{
    /// <summary>
    /// Every settable property goes through Notifier.SetField. ClassWeapon, ClassArmor and
    /// ClassParameters are written here only by fillData, though their public setters also allow
    /// direct writes from outside.
    /// </summary>
    public class ClassesService : Notifier
    {
        /// <summary>
        /// The constructor fills this collection once. IDs are assigned only to the items present
        /// at the end of the constructor, so a collection later set through Classes gets no IDs
        /// from this class.
        /// </summary>
        private ObservableCollection<ClassData> classes = new ObservableCollection<ClassData>();

        public ObservableCollection<ClassData> Classes
        {
            get { return classes; }
            set { SetField(ref classes, value); }
        }

        private ClassData selectedClass;
        public ClassData SelectedClass
        {
            get { return selectedClass; }
            set 
            { 
                // SetField has to run before fillData, because fillData reads the new choice back
                // through SelectedClass. Swapping the two lines would describe the previously
                // selected class.
                SetField(ref selectedClass, value);
                fillData();
            }
        }

        private string classArmor;
        public string ClassArmor
        {
            get { return classArmor; }
            set { SetField(ref classArmor, value); }
        }

        private string classWeapon;
        public string ClassWeapon
        {
            get { return classWeapon; }
            set { SetField(ref classWeapon, value); }
        }

        /// <summary>
        /// Kept after construction because fillData queries it again on every selection for the
        /// weapon and armour type names.
        /// </summary>
        private DataBase dataBase;

        private string classParameters;
        /// <summary>
        /// Holds the selected class's fixed modifiers, followed by any chosen ones, joined with ",
        /// ". It is empty when the class has neither.
        /// </summary>
        public string ClassParameters
        {
            get { return classParameters; }
            set { SetField(ref classParameters, value); }
        }

        public ClassesService()
        {
            // Fetched before any class is built, because the ID loop at the end of the constructor
            // needs it.
            dataBase = DataBase.GetInstance();

            ClassData bard = new ClassData();

            // The enum has to be written with its full namespace here, because inside this class
            // the bare name Classes resolves to the Classes property, not to the enum.
            bard.Type = CharacterCreator.Services.Master.Classes.Бард;
            // Classes list equipment categories from EquipmentTypes. fillData shows a category
            // only if the database's weapon or armour list has an entry with that Type.
            bard.Weapons.Add(EquipmentTypes.SimpleWeapon);
            bard.Weapons.Add(EquipmentTypes.ShortSword);
            bard.Weapons.Add(EquipmentTypes.LongSword);
            bard.Weapons.Add(EquipmentTypes.Rapiers);
            bard.Weapons.Add(EquipmentTypes.HandCrossbows);
            bard.Armors.Add(EquipmentTypes.LightArmor);
            bard.HitDice = "d8";
            bard.MainProperty = PropertyType.CHA;
            bard.SaveThrows.Add(PropertyType.DEX);
            bard.SaveThrows.Add(PropertyType.CHA);
            // Extra abilities are stored as name and description text. Only the bard and the
            // barbarian receive any here.
            bard.AdditionalSkill.Add(new AdditionalSkill { Name = "ВДОХНОВЕНИЕ БАРДА", Description = "Своими словами или музыкой вы можете вдохновлять других. Для этого вы должны бонусным действием выбрать одно существо, отличное от вас, в пределах 60 футов, которое может вас слышать. Это существо получает кость бардовского вдохновения — к6." });
            // InstrumentsCount is 3 while ten instrument ids follow. The ids are plain strings
            // kept exactly as written, and no other class here sets either member.
            bard.InstrumentsCount = 3;
            bard.ChoiceFromInstruments.Add("a60353b2-3240-43ee-95d4-8dd13d596885");
            bard.ChoiceFromInstruments.Add("4413e310-24c1-430c-a2b2-9d9a4f287fe3");
            bard.ChoiceFromInstruments.Add("4394211d-db2d-4d95-a78c-44604f1387b9");
            bard.ChoiceFromInstruments.Add("295fd05b-2f2d-4d80-86a4-ca00cb5b4ecf");
            bard.ChoiceFromInstruments.Add("7b3820b5-757b-4117-b279-d50863741684");
            bard.ChoiceFromInstruments.Add("f6462e80-487f-430d-bce2-bc41d5825b47");
            bard.ChoiceFromInstruments.Add("5f46eeb0-d9aa-4153-85f9-5b80c3ef3c40");
            bard.ChoiceFromInstruments.Add("8a01f989-8772-44ed-a62a-287915b2256a");
            bard.ChoiceFromInstruments.Add("c8247fcc-2706-4676-a83a-2fc5f2ab405a");
            bard.ChoiceFromInstruments.Add("5c92f118-8e83-48b8-945d-e79cf8efde96");
            // Of the twelve classes, only the bard fills SpellsCount, with keys 0 and 1.
            bard.SpellsCount.Add(0, 2);
            bard.SpellsCount.Add(1, 4);

            // The order of the Add calls sets the catalogue order: the bard is first and the
            // sorcerer twelfth.
            Classes.Add(bard);

            ClassData barbarian = new ClassData();

            barbarian.Type = CharacterCreator.Services.Master.Classes.Варвар;
            barbarian.Weapons.Add(EquipmentTypes.SimpleWeapon);
            barbarian.Weapons.Add(EquipmentTypes.WarriorWeapon);
            barbarian.Armors.Add(EquipmentTypes.LightArmor);
            barbarian.Armors.Add(EquipmentTypes.MiddleArmor);
            barbarian.Armors.Add(EquipmentTypes.Shield);
            // Hit dice are stored as text such as "d12", not as a number, so code that needs the
            // die size must read it from the string.
            barbarian.HitDice = "d12";
            barbarian.MainProperty = PropertyType.STR;
            barbarian.SaveThrows.Add(PropertyType.STR);
            barbarian.SaveThrows.Add(PropertyType.CON);
            barbarian.AdditionalSkill.Add(new AdditionalSkill { Name = "ЗАЩИТА БЕЗ ДОСПЕХОВ", Description = "Если вы не носите доспехов, ваш Класс Доспеха равен 10 + модификатор Ловкости + модификатор Телосложения. Вы можете использовать щит, не теряя этого преимущества" });
            barbarian.AdditionalSkill.Add(new AdditionalSkill { Name = "ЯРОСТЬ", Description = "В бою вы сражаетесь с первобытной свирепостью. В свой ход вы можете бонусным действием войти в состояние ярости. В состоянии ярости вы получаете следующие преимущества, если не носите тяжёлую броню:\r\n• Вы совершаете с преимуществом проверки и спасброски Силы.\r\n• Если вы совершаете рукопашную атаку оружием, используя Силу, вы получаете бонус к броску урона, соответствующий вашему уровню варвара, как показано в колонке «урон ярости» (книга игрока) таблицы «Варвар».\r\n• Вы получаете сопротивление дробящему, колющему и рубящему урону.\r\nЕсли вы были способны использовать заклинания, то вы не можете использовать или концентрироваться на заклинаниях, пока находитесь в состоянии ярости." });

            Classes.Add(barbarian);

            ClassData warrior = new ClassData();

            warrior.Type = CharacterCreator.Services.Master.Classes.Воин;
            warrior.Weapons.Add(EquipmentTypes.SimpleWeapon);
            warrior.Weapons.Add(EquipmentTypes.WarriorWeapon);
            warrior.Armors.Add(EquipmentTypes.LightArmor);
            warrior.Armors.Add(EquipmentTypes.MiddleArmor);
            warrior.Armors.Add(EquipmentTypes.HeavyArmor);
            warrior.Armors.Add(EquipmentTypes.Shield);
            warrior.HitDice = "d10";
            warrior.MainProperty = PropertyType.STR;
            // AlterMainProperty is set only for the warrior, monk, paladin and ranger. The other
            // eight classes leave it at whatever default ClassData gives.
            warrior.AlterMainProperty = PropertyType.DEX;
            warrior.SaveThrows.Add(PropertyType.STR);
            warrior.SaveThrows.Add(PropertyType.CON);

            Classes.Add(warrior);

            ClassData wizard = new ClassData();

            wizard.Type = CharacterCreator.Services.Master.Classes.Волшебник;
            // The wizard lists individual weapon types instead of SimpleWeapon. Each one appears
            // in ClassWeapon only if the database has a weapon type entry with that exact Type.
            wizard.Weapons.Add(EquipmentTypes.Dart);
            wizard.Weapons.Add(EquipmentTypes.BattleStaves);
            wizard.Weapons.Add(EquipmentTypes.Daggers);
            wizard.Weapons.Add(EquipmentTypes.LightCrossbows);
            wizard.Weapons.Add(EquipmentTypes.Slings);
            wizard.HitDice = "d6";
            wizard.MainProperty = PropertyType.INT;
            wizard.SaveThrows.Add(PropertyType.INT);
            wizard.SaveThrows.Add(PropertyType.WIS);

            Classes.Add(wizard);

            ClassData druid = new ClassData();

            druid.Type = CharacterCreator.Services.Master.Classes.Друид;
            druid.Weapons.Add(EquipmentTypes.BattleStaves);
            druid.Weapons.Add(EquipmentTypes.Maces);
            druid.Weapons.Add(EquipmentTypes.Dart);
            druid.Weapons.Add(EquipmentTypes.LightCrossbows);
            druid.Weapons.Add(EquipmentTypes.Clubs);
            druid.Weapons.Add(EquipmentTypes.Daggers);
            druid.Weapons.Add(EquipmentTypes.Spears);
            druid.Weapons.Add(EquipmentTypes.ThrowingSpears);
            druid.Weapons.Add(EquipmentTypes.Slings);
            druid.Weapons.Add(EquipmentTypes.Scimitars);
            druid.Weapons.Add(EquipmentTypes.Sickles);
            druid.Armors.Add(EquipmentTypes.MiddleArmor);
            druid.Armors.Add(EquipmentTypes.LightArmor);
            druid.Armors.Add(EquipmentTypes.Shield);
            druid.HitDice = "d8";
            druid.MainProperty = PropertyType.WIS;
            druid.SaveThrows.Add(PropertyType.INT);
            druid.SaveThrows.Add(PropertyType.WIS);

            Classes.Add(druid);

            ClassData priest = new ClassData();

            priest.Type = CharacterCreator.Services.Master.Classes.Жрец;
            priest.Weapons.Add(EquipmentTypes.SimpleWeapon);
            priest.Armors.Add(EquipmentTypes.MiddleArmor);
            priest.Armors.Add(EquipmentTypes.LightArmor);
            priest.Armors.Add(EquipmentTypes.Shield);
            priest.HitDice = "d8";
            priest.MainProperty = PropertyType.WIS;
            priest.SaveThrows.Add(PropertyType.CHA);
            priest.SaveThrows.Add(PropertyType.WIS);

            Classes.Add(priest);

            ClassData warlock = new ClassData();

            warlock.Type = CharacterCreator.Services.Master.Classes.Колдун;
            warlock.Weapons.Add(EquipmentTypes.SimpleWeapon);
            warlock.Armors.Add(EquipmentTypes.LightArmor);
            warlock.HitDice = "d8";
            warlock.MainProperty = PropertyType.CHA;
            warlock.SaveThrows.Add(PropertyType.CHA);
            warlock.SaveThrows.Add(PropertyType.WIS);

            Classes.Add(warlock);
            
            ClassData monk = new ClassData();

            // The monk adds no armour, so ClassArmor comes out as an empty string for it; the
            // wizard and the sorcerer behave the same way.
            monk.Type = CharacterCreator.Services.Master.Classes.Монах;
            monk.Weapons.Add(EquipmentTypes.SimpleWeapon);
            monk.Weapons.Add(EquipmentTypes.ShortSword);
            monk.HitDice = "d8";
            monk.MainProperty = PropertyType.DEX;
            monk.AlterMainProperty = PropertyType.WIS;
            monk.SaveThrows.Add(PropertyType.DEX);
            monk.SaveThrows.Add(PropertyType.STR);
            Classes.Add(monk);

            ClassData paladin = new ClassData();

            paladin.Type = CharacterCreator.Services.Master.Classes.Паладин;
            // Armours are added before weapons here. The order inside these lists does not change
            // ClassWeapon or ClassArmor, which follow the database's own order.
            paladin.Armors.Add(EquipmentTypes.LightArmor);
            paladin.Armors.Add(EquipmentTypes.MiddleArmor);
            paladin.Armors.Add(EquipmentTypes.HeavyArmor);
            paladin.Armors.Add(EquipmentTypes.Shield);
            paladin.Weapons.Add(EquipmentTypes.SimpleWeapon);
            paladin.Weapons.Add(EquipmentTypes.WarriorWeapon);
            paladin.HitDice = "d10";
            paladin.MainProperty = PropertyType.STR;
            paladin.AlterMainProperty = PropertyType.CHA;
            paladin.SaveThrows.Add(PropertyType.WIS);
            paladin.SaveThrows.Add(PropertyType.CHA);
            Classes.Add(paladin);

            ClassData rogue = new ClassData();

            rogue.Type = CharacterCreator.Services.Master.Classes.Плут;
            rogue.Armors.Add(EquipmentTypes.LightArmor);
            rogue.Weapons.Add(EquipmentTypes.SimpleWeapon);
            rogue.Weapons.Add(EquipmentTypes.LongSword);
            rogue.Weapons.Add(EquipmentTypes.ShortSword);
            rogue.Weapons.Add(EquipmentTypes.Rapiers);
            rogue.Weapons.Add(EquipmentTypes.HandCrossbows);
            rogue.HitDice = "d8";
            rogue.MainProperty = PropertyType.DEX;
            rogue.SaveThrows.Add(PropertyType.DEX);
            rogue.SaveThrows.Add(PropertyType.INT);
            Classes.Add(rogue);

            ClassData ranger = new ClassData();

            ranger.Type = CharacterCreator.Services.Master.Classes.Следопыт;
            ranger.Armors.Add(EquipmentTypes.LightArmor);
            ranger.Armors.Add(EquipmentTypes.MiddleArmor);
            ranger.Armors.Add(EquipmentTypes.Shield);
            ranger.Weapons.Add(EquipmentTypes.SimpleWeapon);
            ranger.Weapons.Add(EquipmentTypes.WarriorWeapon);
            ranger.HitDice = "d10";
            ranger.MainProperty = PropertyType.DEX;
            ranger.AlterMainProperty = PropertyType.WIS;
            ranger.SaveThrows.Add(PropertyType.DEX);
            ranger.SaveThrows.Add(PropertyType.STR);
            Classes.Add(ranger);

            ClassData sorcerer = new ClassData();

            sorcerer.Type = CharacterCreator.Services.Master.Classes.Чародей;
            sorcerer.Weapons.Add(EquipmentTypes.BattleStaves);
            sorcerer.Weapons.Add(EquipmentTypes.Dart);
            sorcerer.Weapons.Add(EquipmentTypes.Daggers);
            sorcerer.Weapons.Add(EquipmentTypes.LightCrossbows);
            sorcerer.Weapons.Add(EquipmentTypes.Slings);
            sorcerer.HitDice = "d6";
            sorcerer.MainProperty = PropertyType.CHA;
            sorcerer.SaveThrows.Add(PropertyType.CON);
            sorcerer.SaveThrows.Add(PropertyType.CHA);
            Classes.Add(sorcerer);

            // Each class carries the Id of the same class in the database's list, where Жрец is
            // named Клерик.
            foreach (var item in Classes)
            {
                var name = item.Type == CharacterCreator.Services.Master.Classes.Жрец ? "Клерик" : item.Name;
                // First throws InvalidOperationException when no database class has the looked-up
                // name, so a missing name makes the whole constructor fail. The class list is
                // fetched again on every pass of the loop.
                item.ID = dataBase.GetCharacterClasses().First(i => i.Name == name).Id;
            }
        }

        /// <summary>
        /// Rebuilds the three display strings for SelectedClass. Weapon and armour names are taken
        /// from the database in its own order and kept when their Type is in the class's list. For
        /// the bard, for example, a weapon type is shown only if it is one of the five types added
        /// to bard.Weapons.
        /// </summary>
        private void fillData()
        {
            // ToList materialises the matching names before string.Join. When nothing matches, the
            // result is an empty string.
            ClassWeapon = string.Join(", ", dataBase.GetWeaponTypes().Where(i => SelectedClass.Weapons.Contains(i.Type)).Select(i => i.Name).ToList());

            ClassArmor = string.Join(", ", dataBase.GetArmorTypes().Where(i => SelectedClass.Armors.Contains(i.Type)).Select(i => i.Name).ToList());

            List<string> parameters = new List<string>();

            // A fresh Parameter is created only to look up display names in its propertiesNames,
            // indexed by each modifier's property key.
            Parameter parameterHelper = new Parameter();

            foreach(var item in SelectedClass.Modifiers)
            {
                StringBuilder stringBuilder = new StringBuilder();

                // Each fixed modifier becomes "<name> +<value>": a property whose display name is
                // N with value 2 gives "N +2".
                stringBuilder.Append(parameterHelper.propertiesNames[item.Key]);
                stringBuilder.Append(" +");
                stringBuilder.Append(item.Value);

                parameters.Add(stringBuilder.ToString());
            }

            if(SelectedClass.AdditionalModifiers.Count > 0)
            {
                foreach(var item in SelectedClass.AdditionalModifiers)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    // Chosen modifiers come after the fixed ones. Their key is printed as it
                    // stands, not looked up in propertiesNames, so key k with value 1 becomes "k
                    // на +1 по выбору".
                    stringBuilder.Append(item.Key);
                    stringBuilder.Append(" на +");
                    stringBuilder.Append(item.Value);
                    stringBuilder.Append(" по выбору");

                    parameters.Add(stringBuilder.ToString());
                }
            }

            // Fixed and chosen entries are joined with ", " in that order. None of the twelve
            // classes built above adds Modifiers or AdditionalModifiers, so for them this comes
            // out empty unless ClassData fills those itself.
            ClassParameters = string.Join(", ", parameters);
        }
    }
}
