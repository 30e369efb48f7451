/*
 * Acts as the single shared store of reference data for a character creator. The first call to
 * GetInstance builds folder paths under the application base directory. It then fills the built-in
 * languages and abilities, reads JSON item files from those folders, and reads a spell list from a
 * resource inside an assembly loaded from disk. Getter methods hand out races, classes,
 * parameters, alignments, damage types, sizes, equipment type lists and experience thresholds. The
 * experience table is created only by GetMaxExperienceByLevel, so that method must run with a
 * nonzero level before GetLevelByExperience can read the table.
 */
using CharacterCreator.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CharacterCreator.Models.Items;
using System.IO;
using System.Text.Json;
using System.Windows;

using System.Reflection;
using System.Linq;
using System.Windows.Shell;
using System.Text.RegularExpressions;
using EnumsNET;
using Size = CharacterCreator.Models.Size;

namespace CharacterCreator.Services
{
    class DataBase:Notifier
    {
        /// <summary>
        /// Maps each inventory item type to the folder its JSON files are read from. The
        /// constructor fills it before loading, and loadExternalData looks each folder up here.
        /// </summary>
        Dictionary<InventoryItemType, string> pathes;

        #region Singleton
        /// <summary>
        /// Null until the first GetInstance call, then that same object is returned to every later
        /// caller.
        /// </summary>
        static DataBase instance;

        #endregion

        /// <summary>
        /// Stays null until GetCharacterClasses builds it. After that the same collection is
        /// returned on every call, so a change made by one caller is seen by all the others.
        /// </summary>
        ObservableCollection<CharacterClass> characterClasses;
        /// <summary>
        /// Maps levels 1 through 20 to experience thresholds. It stays null until
        /// GetMaxExperienceByLevel is called with a level other than 0.
        /// </summary>
        Dictionary<int, int> experiences;
        /// <summary>
        /// Template list filled by loadInternalData. GetAbilities only hands out copies of these
        /// entries, never the entries themselves.
        /// </summary>
        ObservableCollection<Ability> abilities;

        ObservableCollection<Language> languages;
        public ObservableCollection<Language> Languages
        {
            get
            {
                return languages;
            }

            set
            {
                SetField(ref languages, value);
            }
        }

        /// <summary>
        /// Holds the nine alignment types with their display names. Both GetAligment overloads look
        /// names up here, and GetAllAligments builds its list from these entries.
        /// </summary>
        Dictionary<AlignmentType, string> aligments = new Dictionary<AlignmentType, string>
        {
            {AlignmentType.LawfulGood, "Законопослушно-добрый" },
            {AlignmentType.LawfulNeutral, "Законопослушно-нейтральный" },
            {AlignmentType.LawfulEvil, "Законопослушно-злой" },
            {AlignmentType.NeutralGood, "Нейтрально-добрый" },
            {AlignmentType.TrueNeutral, "Истинно нейтральный" },
            {AlignmentType.NeutralEvil, "Нейтрально-злой" },
            {AlignmentType.ChaoticGood, "Хаотично-добрый" },
            {AlignmentType.ChaoticNeutral, "Хаотично-нейтральный" },
            {AlignmentType.ChaoticEvil, "Хаотично-злой" }
        };

        /// <summary>
        /// These item collections start empty and are filled by loadExternalData. If loading stops
        /// partway, whatever was added before the exception stays in them.
        /// </summary>
        public ObservableCollection<Weapon> weapons = new ObservableCollection<Weapon>();
        public ObservableCollection<Armor> armors = new ObservableCollection<Armor>();
        public ObservableCollection<Tool> tools = new ObservableCollection<Tool>();
        public ObservableCollection<Thing> things = new ObservableCollection<Thing>();
        public ObservableCollection<Equipment> equipments = new ObservableCollection<Equipment>();
        public ObservableCollection<MagicItem> magicItems = new ObservableCollection<MagicItem>();
        public ObservableCollection<Item> items = new ObservableCollection<Item>();

        public ObservableCollection<Creature> creatures = new ObservableCollection<Creature>();

        /// <summary>
        /// LoadFileDataBase replaces this field with new collection objects. A reference taken
        /// before loading keeps pointing at the earlier, empty collection.
        /// </summary>
        public ObservableCollection<Spell> spells = new ObservableCollection<Spell>();

        Character character;

        /// <summary>
        /// The constructor is private, so GetInstance is the only way to create the store. Internal
        /// data is loaded before external data. Failures in external loading are caught inside
        /// loadExternalData, so construction still completes with languages and abilities in place.
        /// </summary>
        DataBase() 
        {
            var assemblyLocation = AppDomain.CurrentDomain.BaseDirectory;
            pathes = new Dictionary<InventoryItemType, string>();

            pathes.Add(InventoryItemType.Weapon, Path.Combine(assemblyLocation, "DataBase", "Базовые предметы", "Оружие")); 
            pathes.Add(InventoryItemType.Armor, Path.Combine(assemblyLocation, "DataBase", "Базовые предметы", "Броня")); 
            pathes.Add(InventoryItemType.Tool, Path.Combine(assemblyLocation, "DataBase", "Базовые предметы", "Инструменты")); 
            pathes.Add(InventoryItemType.Thing, Path.Combine(assemblyLocation, "DataBase", "Базовые предметы", "Мелочь")); 
            pathes.Add(InventoryItemType.Equipment, Path.Combine(assemblyLocation, "DataBase", "Базовые предметы", "Снаряжение")); 
            pathes.Add(InventoryItemType.Magic, Path.Combine(assemblyLocation, "DataBase", "DMG")); 
            loadInternalData();
            loadExternalData();        
        }
        /// <summary>
        /// Searches each folder and all its subfolders for *.json files and turns each file into
        /// one object. A single try block covers every step, so the first exception ends the whole
        /// load. That includes the spell load at the end. The exception is reported with a message
        /// box and a log line.
        /// </summary>
        void loadExternalData()
        {
            try
            {
                // A missing folder makes Directory.GetFiles throw, which goes straight to the
                // catch below.
                foreach (var item in Directory.GetFiles(pathes[InventoryItemType.Weapon], "*.json", SearchOption.AllDirectories))
                {
                    var weapon = JsonSerializer.Deserialize<Weapon>(File.ReadAllText(item));
                    weapons.Add(weapon);
                }
                foreach (var item in Directory.GetFiles(pathes[InventoryItemType.Armor], "*.json", SearchOption.AllDirectories))
                {
                    var armor = JsonSerializer.Deserialize<Armor>(File.ReadAllText(item));
                    // When the JSON has no name, the file name without its extension is used. For
                    // example, Shield.json gives the name "Shield". Weapons above keep whatever
                    // name was deserialized.
                    if (armor.Name == null)
                    {
                        armor.Name = Path.GetFileNameWithoutExtension(item);
                    }
                    armors.Add(armor);
                }
                foreach (var item in Directory.GetFiles(pathes[InventoryItemType.Tool], "*.json", SearchOption.AllDirectories))
                {
                    var tool = JsonSerializer.Deserialize<Tool>(File.ReadAllText(item));
                    if (tool.Name == null)
                    {
                        tool.Name = Path.GetFileNameWithoutExtension(item);
                    }
                    tools.Add(tool);
                }
                foreach (var item in Directory.GetFiles(pathes[InventoryItemType.Equipment], "*.json", SearchOption.AllDirectories))
                {
                    var equipment = JsonSerializer.Deserialize<Equipment>(File.ReadAllText(item));
                    if (equipment.Name == null)
                    {
                        equipment.Name = Path.GetFileNameWithoutExtension(item);
                    }
                    equipments.Add(equipment);
                }
                foreach (var item in Directory.GetFiles(pathes[InventoryItemType.Magic], "*.json", SearchOption.AllDirectories))
                {
                    var magicItem = JsonSerializer.Deserialize<MagicItem>(File.ReadAllText(item));
                    if (magicItem.Name == null)
                    {
                        magicItem.Name = Path.GetFileNameWithoutExtension(item);
                    }
                    magicItems.Add(magicItem);
                }

                // The spell load runs only after every item folder above has loaded without an
                // exception.
                LoadFileDataBase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataBase", "DanBag.dll"));
            }
            catch (Exception error)
            {
                MessageBox.Show("Во время загрузки базы данных произошла ошибка", "Видимо, без инвентаря");
                CommonClasses.Logger.Log($"[ЗАГРУЗКА БД] {error.Message}");
            }
        }

        /// <summary>
        /// Builds the fixed language and ability lists in code, with nothing read from files.
        /// </summary>
        void loadInternalData()
        {
            Languages = new ObservableCollection<Language> 
            { 
                new Language().SetLanguage(12, "Общий"),
                new Language().SetLanguage(13, "Гномий"),
                new Language().SetLanguage(14, "Дварфский"), 
                new Language().SetLanguage(15, "Полуросликов"), 
                new Language().SetLanguage(16, "Эльфийский"), 
                new Language().SetLanguage(17, "Орочий"), 
                new Language().SetLanguage(18, "Великаний"), 
                new Language().SetLanguage(19, "Гоблинский"), 
                new Language().SetLanguage(20, "Драконий"), 
                new Language().SetLanguage(21, "Бездны"), 
                new Language().SetLanguage(22, "Глубинная речь"), 
                new Language().SetLanguage(23, "Инфернальный"), 
                new Language().SetLanguage(24, "Небесный"), 
                new Language().SetLanguage(25, "Первичный"), 
                new Language().SetLanguage(26, "Подземный"), 
                new Language().SetLanguage(27, "Сильван"), 
                new Language().SetLanguage(28, "Ауран"), 
                new Language().SetLanguage(29, "Телепатия"),
                new Language().SetLanguage(31, "Гитский"),
                new Language().SetLanguage(32, "Язык Жаболюдов"),
                new Language().SetLanguage(33, "Акван"),
                new Language().SetLanguage(34, "Терран"),
                new Language().SetLanguage(35, "Игнан"),
                new Language().SetLanguage(36, "Гноллий"),
                new Language().SetLanguage(37, "Язык Греллов"),
                new Language().SetLanguage(38, "Язык Крюкастых ужасов"),
                new Language().SetLanguage(39, "Модронский"),
                new Language().SetLanguage(40, "Отиджский"),
                new Language().SetLanguage(41, "Сахуагинский"),
                new Language().SetLanguage(42, "Слаадский"),
                new Language().SetLanguage(43, "Язык Сфинксов"),
                new Language().SetLanguage(44, "Три-кринский"),
                new Language().SetLanguage(45, "Друидический"),
                new Language().SetLanguage(46, "Троглодитский"),
                new Language().SetLanguage(47, "Язык Бурых увальней"),
                new Language().SetLanguage(48, "Язык Йети"),
                new Language().SetLanguage(49, "Язык Воргов"),
                new Language().SetLanguage(50, "Язык Гигантских сов"),
                new Language().SetLanguage(51, "Язык Гигантских лосей"),
                new Language().SetLanguage(52, "Язык Гигантских орлов"),
                new Language().SetLanguage(53, "Язык Мерцающих псов"),
                new Language().SetLanguage(54, "Язык Полярных волков"),
                new Language().SetLanguage(55, "Воровской жаргон")
            };
            // Replaces the list with a copy sorted by Name. Only this sorted collection is kept.
            Languages = new ObservableCollection<Language>(Languages.OrderBy(x => x.Name));

            // Within each property type, FixedIndex counts down in declaration order. GetAbilities
            // sorts by it ascending, so for CHA the order is Выступление (0), Запугивание (1),
            // Обман (2), Убеждение (3).
            abilities = new ObservableCollection<Ability>
            {
                new Ability().SetAbility("Убеждение", PropertyType.CHA, 3),
                new Ability().SetAbility("Обман", PropertyType.CHA, 2),
                new Ability().SetAbility("Запугивание", PropertyType.CHA, 1),
                new Ability().SetAbility("Выступление", PropertyType.CHA, 0),


                new Ability().SetAbility("Уход за животными (Дрессировка)", PropertyType.WIS, 4),
                new Ability().SetAbility("Медицина", PropertyType.WIS, 3),
                new Ability().SetAbility("Выживание", PropertyType.WIS, 2),
                new Ability().SetAbility("Проницательность", PropertyType.WIS, 1),
                new Ability().SetAbility("Восприятие", PropertyType.WIS, 0),


                new Ability().SetAbility("Религия", PropertyType.INT, 4),
                new Ability().SetAbility("Природа", PropertyType.INT, 3),
                new Ability().SetAbility("Магия", PropertyType.INT, 2),
                new Ability().SetAbility("История", PropertyType.INT, 1),
                new Ability().SetAbility("Анализ", PropertyType.INT, 0),


                new Ability().SetAbility("Скрытность", PropertyType.DEX, 2),
                new Ability().SetAbility("Ловкость рук", PropertyType.DEX, 1),
                new Ability().SetAbility("Акробатика", PropertyType.DEX, 0),

                new Ability().SetAbility("Атлетика", PropertyType.STR, 0)
            };
        }

        /// <summary>
        /// Creates the store on the first call and returns the same instance on every call.
        /// </summary>
        public static DataBase GetInstance()
        {
            if(instance == null)
            {
                instance = new DataBase();
            }
            return instance;
        }

        /// <summary>
        /// Reads the "spells" resource from the assembly at the given path, turns it into Spell
        /// objects, flattens their HTML to plain text and sorts them by level. Exceptions are not
        /// caught here. When the call comes from loadExternalData, its catch handles them.
        /// </summary>
        public void LoadFileDataBase(string path)
        {
            var assembly = Assembly.LoadFile(path);

            if (assembly != null) 
            {
                System.Resources.ResourceManager resManager
                    = new System.Resources.ResourceManager("DanBag.Properties.Resources", assembly);
                System.Globalization.CultureInfo culture
                    = System.Globalization.CultureInfo.InvariantCulture;

                // If the resource is missing or is not a byte array, this gives null. The null
                // then becomes an empty string below, and deserializing an empty string throws a
                // JsonException.
                byte[] generalDataJson
                    = resManager.GetObject("spells", culture) as byte[];

                string jsonString = System.Text.Encoding.UTF8.GetString(generalDataJson ?? new byte[0]);

                spells = JsonSerializer.Deserialize<ObservableCollection<Spell>>(jsonString);

                var schools = new SpellSchool();

                foreach (var item in spells)
                {
                    // The School value of each spell is replaced by whatever SpellSchool.GetSchool
                    // returns for it.
                    item.School = schools.GetSchool(item.School);
                    // The table markup is turned into text before the regex below runs, because
                    // the regex would otherwise strip these tags with no trace. For example,
                    // "<table><tr><td>A</td><td>B</td></tr></table>" becomes "\n •A B \n\n".
                    item.HtmlText = item.HtmlText.Replace("<tr>", " •");
                    item.HtmlText = item.HtmlText.Replace("</td>", " ");
                    item.HtmlText = item.HtmlText.Replace("</tr>", "\n");
                    item.HtmlText = item.HtmlText.Replace("<table>", "\n");
                    item.HtmlText = item.HtmlText.Replace("</table>", "\n");
                    // Any other tag is removed outright. Text such as "&nbsp;" entities is left as
                    // it is.
                    item.HtmlText = Regex.Replace(item.HtmlText, @"<[^>]+>", string.Empty);
                }

                // OrderBy is a stable sort, so spells of the same level keep the order they had in
                // the JSON.
                spells = new ObservableCollection<Spell>(spells.OrderBy(i => i.Level));
            }
        }

        /// <summary>
        /// Builds a new collection on every call, sorted by Name. The inner collection only
        /// supplies the items to sort.
        /// </summary>
        internal ObservableCollection<Race> GetRaces()
        {
            return new ObservableCollection<Race>(new ObservableCollection<Race>()
            {
                new Race().SetRaceData("1", "Драконорожденный"),
                new Race().SetRaceData("2", "Дварф"),
                new Race().SetRaceData("3", "Эльф"),

                new Race().SetRaceData("4", "Гном"),
                new Race().SetRaceData("5", "Полуэльф"),
                new Race().SetRaceData("6", "Полурослик"),
                new Race().SetRaceData("7", "Человек"),
                new Race().SetRaceData("8", "Тифлинг"),
                new Race().SetRaceData("9", "Полуорк")
            }.OrderBy(o => o.Name));
        }

        /// <summary>
        /// Builds a new Parameter for each PropertyType value, in the order Enum.GetValues returns
        /// them, which is sorted by underlying value.
        /// </summary>
        internal ObservableCollection<Parameter> GetParametersForCharacter()
        {
            var result = new ObservableCollection<Parameter>();
            // PropertyType.None is skipped here, and GetAllParameters keeps
            // it. That is the only difference between the two methods.
            foreach (var type in Enum.GetValues(typeof(PropertyType)))
            {
                if ((PropertyType)type != PropertyType.None)
                {
                    var item = new Parameter();
                    item.SetType((PropertyType)type);
                    item.SetNameByType();
                    item.SetAbilitiesByType();
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a fresh Parameter for every PropertyType value, in the same way as
        /// GetParametersForCharacter.
        /// </summary>
        public ObservableCollection<Parameter> GetAllParameters()
        {
            var result = new ObservableCollection<Parameter>();
            foreach (var type in Enum.GetValues(typeof(PropertyType)))
            {
                var item = new Parameter();
                item.SetType((PropertyType)type);
                item.SetNameByType();
                item.SetAbilitiesByType();
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Builds the class list once and keeps it cached in characterClasses for all later calls.
        /// </summary>
        public ObservableCollection<CharacterClass> GetCharacterClasses()
        {
            if (characterClasses == null)
            {
                characterClasses = new ObservableCollection<CharacterClass>()
                {
                    new CharacterClass().SetClass("11", "Варвар"),

                    new CharacterClass().SetClass("12", "Бард"),
                    new CharacterClass().SetClass("13", "Клерик"),
                    new CharacterClass().SetClass("14", "Воин"),
                    new CharacterClass().SetClass("15", "Монах"),
                    new CharacterClass().SetClass("16", "Паладин"),
                    new CharacterClass().SetClass("17", "Следопыт"),

                    new CharacterClass().SetClass("18", "Плут"),
                    new CharacterClass().SetClass("19", "Чародей"),

                    new CharacterClass().SetClass("20", "Колдун"),
                    new CharacterClass().SetClass("21", "Волшебник"),

                    new CharacterClass().SetClass("22", "Друид"),

                    new CharacterClass().SetClass("23", "Изобретатель")
                };
            }
            return characterClasses;
        }

        /// <summary>
        /// Filters the templates by property type and sorts them by FixedIndex. It returns new
        /// Ability objects, so a caller can edit them without changing the templates. A type with
        /// no abilities gives an empty collection.
        /// </summary>
        public ObservableCollection<Ability> GetAbilities(PropertyType type)
        {
            return new ObservableCollection<Ability>(abilities.Where(item => item.PropertyType == type).OrderBy(item => item.FixedIndex).Select(item => new Ability().SetAbility(item.Name, item.PropertyType, item.FixedIndex)));
        }

        /// <summary>
        /// Holds one current character for the whole application. GetCharacter returns null until
        /// this has been called.
        /// </summary>
        public void SetCurrentCharacter(Character character)
        {
            this.character = character;
        }

        public Character GetCharacter()
        {
            return character;
        }

        public string GetAligment(int aligmentIndex)
        {
            // Any integer casts to AlignmentType. A value outside the nine keys below makes the
            // dictionary lookup throw KeyNotFoundException.
            AlignmentType type = (AlignmentType)aligmentIndex;
            return aligments[type];
        }

        /// <summary>
        /// A type that is not one of the nine dictionary keys makes the lookup throw
        /// KeyNotFoundException.
        /// </summary>
        public string GetAligment(AlignmentType type)
        {
            return aligments[type];
        }

        /// <summary>
        /// Builds new Alignment objects on every call, one for each dictionary entry.
        /// </summary>
        public ObservableCollection<Alignment> GetAllAligments()
        {
            ObservableCollection<Alignment> list = new ObservableCollection<Alignment>();
            foreach (var value in this.aligments)
            {
                list.Add(new Alignment
                {
                    Type = value.Key,
                    Name = value.Value
                });
            }

            return list;
        }

        /// <summary>
        /// Scans the table, whose entries were added in ascending level order, and returns the
        /// first level whose threshold is above the given experience. For example, 1000 skips 300
        /// and 900 and stops at 2700, which gives level 3. With 0, the result is level 1. At 355000
        /// or more nothing matches, so the default pair with Key 0 comes back and the method
        /// returns 20. The table must already exist, as set up by GetMaxExperienceByLevel.
        /// </summary>
        public int GetLevelByExperience(int experience)
        {
            var result = experiences.Where(i => i.Value > experience).FirstOrDefault();
            if(result.Key == 0)
            {
                return 20;
            }
            else
            {
                return result.Key;
            }
        }

        /// <summary>
        /// Returns the threshold stored for a level. Level 0 returns 0 before the table is created.
        /// Any other value is limited to the range 1 to 20, so 25 gives 355000 and -3 gives 300.
        /// </summary>
        public int GetMaxExperienceByLevel(int level)
        {
            if (level == 0)
            {
                return 0;
            }
            if (experiences == null) 
            {
                experiences = new Dictionary<int, int>
                {
                    { 1, 300},
                    { 2, 900},
                    { 3, 2700},
                    { 4, 6500},
                    { 5, 14000},
                    { 6, 23000},
                    { 7, 34000},
                    { 8, 48000},
                    { 9, 64000},
                    { 10, 85000},
                    { 11, 100000},
                    { 12, 120000},
                    { 13, 140000},
                    { 14, 165000},
                    { 15, 195000},
                    { 16, 225000},
                    { 17, 265000},
                    { 18, 305000},
                    { 19, 355000},
                    { 20, 355000}
                };
            }
            if(level > 20)
            {
                level = 20;
            }
            if(level < 1)
            {
                level = 1;
            }
            return experiences[level];
        }

        public ObservableCollection<Damage> GetDamageTypes()
        {
            var result = new ObservableCollection<Damage>();
            // Enum.GetValues returns the values sorted by underlying value. Each display name
            // comes from the Description attribute, read through EnumsNET.
            foreach (DamageType type in Enum.GetValues(typeof(DamageType)))
            {
                var name = type.AsString(EnumFormat.Description);
                // Every entry starts with resistance, immunity and vulnerability all set to false.
                result.Add(new Damage { IsResist = false, IsImmun = false, IsVulner = false, Type = type, Name = name });
            }
            return result;
        }

        public ObservableCollection<Size> GetSizes()
        {
            var result = new ObservableCollection<Size>();
            // Builds one Size for each SizeType value, named from its Description attribute, in a
            // new collection on each call.
            foreach (SizeType type in Enum.GetValues(typeof(SizeType)))
            {
                var name = type.AsString(EnumFormat.Description);
                result.Add(new Size { Type = type, Name = name });
            }
            return result;
        }

        /// <summary>
        /// Returns a new list of the four armor and shield types on every call, so changes a caller
        /// makes are not shared.
        /// </summary>
        public List<EquipmentType> GetArmorTypes()
        {
            return new List<EquipmentType>
            {
                new EquipmentType(EquipmentTypes.LightArmor),
                new EquipmentType(EquipmentTypes.MiddleArmor),
                new EquipmentType(EquipmentTypes.HeavyArmor),
                new EquipmentType(EquipmentTypes.Shield),
            };
        }

        /// <summary>
        /// Unlike GetArmorTypes, this list is built once and cached in weaponTypes. Every caller
        /// gets the same EquipmentType objects, so a change such as IsChecked made by one caller is
        /// seen by all.
        /// </summary>
        public List<EquipmentType> GetWeaponTypes()
        {
            if (weaponTypes == null)
            {
                weaponTypes = new List<EquipmentType>
                {
                    new EquipmentType(EquipmentTypes.SimpleWeapon),
                    new EquipmentType(EquipmentTypes.WarriorWeapon),
                    new EquipmentType(EquipmentTypes.LongSword),
                    new EquipmentType(EquipmentTypes.ShortSword),
                    new EquipmentType(EquipmentTypes.TwoHandedSwords),
                    new EquipmentType(EquipmentTypes.LightCrossbows),
                    new EquipmentType(EquipmentTypes.HandCrossbows),
                    new EquipmentType(EquipmentTypes.HeavyCrossbows),
                    new EquipmentType(EquipmentTypes.Rapiers),
                    new EquipmentType(EquipmentTypes.BattleStaves),
                    new EquipmentType(EquipmentTypes.Maces),
                    new EquipmentType(EquipmentTypes.Dart),
                    new EquipmentType(EquipmentTypes.Clubs),
                    new EquipmentType(EquipmentTypes.Greatclubs),
                    new EquipmentType(EquipmentTypes.Daggers),
                    new EquipmentType(EquipmentTypes.Spears),
                    new EquipmentType(EquipmentTypes.ThrowingSpears),
                    new EquipmentType(EquipmentTypes.LongSpears),
                    new EquipmentType(EquipmentTypes.Slings),
                    new EquipmentType(EquipmentTypes.Sickles),
                    new EquipmentType(EquipmentTypes.Scimitars),
                    new EquipmentType(EquipmentTypes.LongBows),
                    new EquipmentType(EquipmentTypes.ShortBows),
                    new EquipmentType(EquipmentTypes.HandAxes),
                    new EquipmentType(EquipmentTypes.WarAxes),
                    new EquipmentType(EquipmentTypes.Greataxes),
                    new EquipmentType(EquipmentTypes.LightHammer),
                    new EquipmentType(EquipmentTypes.Halberds),
                    new EquipmentType(EquipmentTypes.BattlePickaxe),
                    new EquipmentType(EquipmentTypes.Hammers),
                    new EquipmentType(EquipmentTypes.WarHammers),
                    new EquipmentType(EquipmentTypes.Glaives),
                    new EquipmentType(EquipmentTypes.Whips),
                    new EquipmentType(EquipmentTypes.Morgensterns),
                    new EquipmentType(EquipmentTypes.Peaks),
                    new EquipmentType(EquipmentTypes.Trident),
                    new EquipmentType(EquipmentTypes.Flails),
                    new EquipmentType(EquipmentTypes.WindPipes),
                    new EquipmentType(EquipmentTypes.Nets)
                };
            }            
            return weaponTypes;
        }

        private List<EquipmentType> weaponTypes;

        /// <summary>
        /// Builds one unchecked EquipmentType from each loaded tool, copying only Name and Id. The
        /// list is empty if no tool files were loaded.
        /// </summary>
        public List<EquipmentType> GetTools()
        {
            var result = new List<EquipmentType>();
            foreach (var item in tools)
            {
                result.Add(new EquipmentType { Name = item.Name, IsChecked = false, Id = item.Id });
            }
            return result;
        }
    }
}
