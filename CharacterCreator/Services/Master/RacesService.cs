/*
 * Builds a fixed catalogue of race definitions in the constructor and exposes it through Races;
 * assigning SelectedRace calls FillData, which turns the chosen race into display strings and a
 * visibility flag, each stored through SetField. FillData looks up weapon-type, armour-type and
 * alignment names in the DataBase instance fetched in the constructor, so that lookup must exist
 * before any selection. Subraces are made by cloning a base race partway through its setup and
 * then adding different bonuses to each copy, so the position of every Clone call relative to the
 * later Add calls decides what each subrace ends up with.
 */
using CharacterCreator.Models;
using EnumsNET;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace CharacterCreator.Services.Master
{
	/// <summary>
	/// Holds the race list and the display strings for whichever race is selected; every display
	/// property is recomputed only from the SelectedRace setter.
	/// </summary>
	class RacesService : Notifier
	{
		public ObservableCollection<RaceData> Races { get; }

		private RaceData selectedRace;
		/// <summary>
		/// FillData runs on every assignment, after SetField, and reads the new value at once, so
		/// the assigned race must be non-null.
		/// </summary>
		public RaceData SelectedRace { get => selectedRace; set { SetField(ref selectedRace, value); FillData(); } }
		/// <summary>
		/// Stays Hidden until a race is selected; in WPF, Hidden still reserves layout space,
		/// unlike Collapsed.
		/// </summary>
		private Visibility isDragonVisibility = Visibility.Hidden;
		public Visibility IsDragonVisibility { get => isDragonVisibility; set => SetField(ref isDragonVisibility, value); }
		/// <summary>
		/// Assigned once in the constructor; FillData depends on it for all name lookups.
		/// </summary>
		DataBase dataBase;
		/// <summary>
		/// Recomputes every display property from SelectedRace; nothing else in the class writes
		/// them.
		/// </summary>
		private void FillData()
		{
			// Only the dragonborn race turns this Visible; choosing any other race hides it again.
			IsDragonVisibility = SelectedRace.Race == CharacterCreator.Models.Races.Драконорожденный ? Visibility.Visible : Visibility.Hidden;
			// Walks the database's weapon types and keeps those whose Type is in the race's
			// Weapons, so names come out in database order, not insertion order; a race with no
			// weapons gives an empty string.
			RaceWeapon = string.Join(", ", dataBase.GetWeaponTypes().Where(i => SelectedRace.Weapons.Contains(i.Type)).Select(i => i.Name).ToList());
            // Same filtering for armour; races to which the constructor adds no armour entries
            // show an empty string.
            RaceArmor = string.Join(", ", dataBase.GetArmorTypes().Where(i => SelectedRace.Armors.Contains(i.Type)).Select(i => i.Name).ToList());

            // Races the constructor gives no Alignment pass whatever default value RaceData holds.
            RaceAlignment = dataBase.GetAligment(SelectedRace.Alignment);
			List<string> propertiesString = new List<string>();
			var parameter = new Parameter();
			// Each fixed bonus becomes "<name> +<value>"; a human, with six +1 entries, yields six
			// such pieces.
			foreach (var property in SelectedRace.Modifiers)
			{
                StringBuilder str = new StringBuilder();
                str.Append(parameter.propertiesNames[property.Key]);
				str.Append(" +");
				str.Append(property.Value);
				propertiesString.Add(str.ToString());
			}
			// Only halfElf gets an AdditionalModifiers entry in the constructor, so this branch
			// adds text for that race alone.
			if(SelectedRace.AdditionalModifiers.Count > 0)
			{
				foreach (var property in SelectedRace.AdditionalModifiers)
				{
					StringBuilder str = new StringBuilder();
					// Choosable bonuses print the key as it is, so the entry (2, 1) added for halfElf
					// shows as "2 на +1 по выбору".
					str.Append(property.Key);
					str.Append(" на +");
					str.Append(property.Value);
					str.Append(" по выбору");
					propertiesString.Add(str.ToString());
				}

			}
			// Fixed bonuses come first, then choosable ones; for halfElf this gives the CHA name
			// with " +2", then "2 на +1 по выбору".
			RaceParameters = string.Join(", ", propertiesString);
				// Enums.NET reads the Description attribute of the size value; races with no
				// explicit Size show the default value's description.
				RaceSize = SelectedRace.Size.AsString(EnumFormat.Description);
			
		}

		/// <summary>
		/// Display strings below are filled only by FillData and bound through SetField.
		/// </summary>
		private string raceWeapon;
		public string RaceWeapon { get => raceWeapon; set => SetField(ref raceWeapon, value); }
		private string raceSize;
		public string RaceSize { get => raceSize; set => SetField(ref raceSize, value); }
        private string raceArmor;
        public string RaceArmor { get => raceArmor; set => SetField(ref raceArmor, value); }
        private string raceAlignment;
        public string RaceAlignment { get => raceAlignment; set => SetField(ref raceAlignment, value); }
        private string raceParameters;
        public string RaceParameters { get => raceParameters; set => SetField(ref raceParameters, value); }

        /// <summary>
        /// Each race is added in the order below, which is the order Races exposes; the constructor
        /// adds 14 entries in all.
        /// </summary>
        public RacesService()
		{

			// Fetched first, so FillData can use it once a race is selected.
			dataBase = DataBase.GetInstance();
            Races = new ObservableCollection<RaceData>();
			// Base for both dwarf subraces; everything set before the Clone call reaches hillDwarf
			// as well.
			RaceData mountainDwarf = new RaceData() { Race = CharacterCreator.Models.Races.Дварф, SubRace = SubRace.Горный };
			mountainDwarf.Speed = 25;
			mountainDwarf.Resist.Add(DamageType.Poison);
			mountainDwarf.Modifiers.Add(PropertyType.CON, 2);
			mountainDwarf.DarkVision = true;
			mountainDwarf.DarkVisionRadius = 60;
			mountainDwarf.Weapons.Add(EquipmentTypes.WarHammers);
			mountainDwarf.Weapons.Add(EquipmentTypes.LightHammer);
			mountainDwarf.Weapons.Add(EquipmentTypes.HandAxes);
			mountainDwarf.Weapons.Add(EquipmentTypes.WarAxes);
			mountainDwarf.LanguagesCount = 2;
			// Language 12 is added to every race in this constructor.
			mountainDwarf.RequiedLanguages.Add(12);
			mountainDwarf.RequiedLanguages.Add(14);
			mountainDwarf.AdditionalSkill.Add(new AdditionalSkill() { Name = "Дварфская устойчивость", Description = "Вы совершаете с преимуществом спасброски от яда, и вы получаете сопротивление к урону ядом" });
			mountainDwarf.AdditionalSkill.Add(new AdditionalSkill() { Name = "Знание камня", Description = "Если вы совершаете проверку Интеллекта (История), связанную с происхождением работы по камню, вы считаетесь владеющим навыком История, и добавляете к проверке удвоенный бонус мастерства вместо обычного." });
            mountainDwarf.Alignment = AlignmentType.LawfulGood;

            // The clone is taken here. The STR bonus and armour below are added to mountainDwarf only after
            // this point.
            RaceData hillDwarf = (RaceData)mountainDwarf.Clone();
			// hillDwarf adds WIS +1, one extra hit point per level in its trait, and its own
			// trait, on top of what was copied.
			hillDwarf.Modifiers.Add(PropertyType.WIS, 1);
			hillDwarf.SubRace = SubRace.Холмовой;
			hillDwarf.ExternalHP = 1;
			hillDwarf.AdditionalSkill.Add(new AdditionalSkill() { Name = "Дварфская выдержка", Description = "Максимальное значение ваших хитов увеличивается на 1, и вы получаете 1 дополнительный хит с каждым новым уровнем" });
			// Added after the clone, so STR +2 and the two armour types belong to mountainDwarf
			// only.
			mountainDwarf.Modifiers.Add(PropertyType.STR, 2);

			mountainDwarf.Armors.Add(EquipmentTypes.LightArmor);
			mountainDwarf.Armors.Add(EquipmentTypes.MiddleArmor);
			
			// hillDwarf is listed before mountainDwarf even though it is built from it.
			Races.Add(hillDwarf);
			Races.Add(mountainDwarf);

			// Base for all three elf subraces, built with speed 30 and darkvision 60.
			RaceData woodElf = new RaceData() { Race = CharacterCreator.Models.Races.Эльф, SubRace = SubRace.Лесной };
			woodElf.Modifiers.Add(PropertyType.DEX, 2);
			woodElf.Speed = 30;
			woodElf.DarkVision = true;
			woodElf.DarkVisionRadius = 60;
			woodElf.AdditionalSkill.Add(new AdditionalSkill() { Name = "Наследие фей", Description = "Вы совершаете с преимуществом спасброски от очарования, и вас невозможно магически усыпить." });
			// Set before cloning, so highElf and darkElf carry this WIS entry too.
			woodElf.Abilities.Add(PropertyType.WIS, 0);
			woodElf.LanguagesCount = 2;
			woodElf.RequiedLanguages.Add(12);
			woodElf.RequiedLanguages.Add(16);
            woodElf.Alignment = AlignmentType.ChaoticGood;
			// Both clones are taken before woodElf receives WIS +1, its weapons, speed 35 and its
			// extra trait below.
			RaceData highElf = (RaceData)woodElf.Clone();
			RaceData darkElf = (RaceData)woodElf.Clone();
			highElf.SubRace = SubRace.Высший;
			// highElf gets INT +1, one cantrip, the four blade and bow weapons and one extra
			// language.
			highElf.Modifiers.Add(PropertyType.INT, 1);
			highElf.CantripCount = 1;
			highElf.Weapons.Add(EquipmentTypes.LongBows);
			highElf.Weapons.Add(EquipmentTypes.ShortBows);
			highElf.Weapons.Add(EquipmentTypes.LongSword);
			highElf.Weapons.Add(EquipmentTypes.ShortSword);
			// Starts from the cloned 2, giving 3.
			highElf.LanguagesCount += 1;

			woodElf.Modifiers.Add(PropertyType.WIS, 1);
			woodElf.Weapons.Add(EquipmentTypes.LongBows);
			woodElf.Weapons.Add(EquipmentTypes.ShortBows);
			woodElf.Weapons.Add(EquipmentTypes.LongSword);
			woodElf.Weapons.Add(EquipmentTypes.ShortSword);
			// Only woodElf moves at 35; highElf and darkElf keep the cloned 30.
			woodElf.Speed = 35;
			woodElf.AdditionalSkill.Add(new AdditionalSkill() { Name = "Маскировка в дикой местности", Description = "Вы можете предпринять попытку спрятаться, даже если вы слабо заслонены листвой, сильным дождём, снегопадом, туманом или другими природными явлениями" });

			// darkElf keeps the cloned DEX +2 and adds CHA +1 and its own weapon set, not
			// woodElf's.
			darkElf.SubRace = SubRace.Тёмный;
			darkElf.Modifiers.Add(PropertyType.CHA, 1);
			// Overrides the cloned 60.
			darkElf.DarkVisionRadius = 120;
			darkElf.AdditionalSkill.Add(new AdditionalSkill() { Name = "Чувствительность к солнцу", Description = "Вы совершаете с помехой броски атаки и проверки Мудрости (Внимательность), основанные на зрении, если вы, цель вашей атаки или изучаемый предмет расположены на прямом солнечном свете." });
			darkElf.Weapons.Add(EquipmentTypes.Rapiers);
			darkElf.Weapons.Add(EquipmentTypes.ShortSword);
			darkElf.Weapons.Add(EquipmentTypes.HandCrossbows);

			Races.Add(woodElf);
			Races.Add(highElf);
			Races.Add(darkElf);
			// Size Small is set in the initializer, before the clone, so lightfootHalfling is
			// Small too; SubRace is left unset until after cloning.
			RaceData stoutHalfling = new RaceData() { Race = CharacterCreator.Models.Races.Полурослик, Size = SizeType.Small };
			stoutHalfling.Speed = 25;
			stoutHalfling.Modifiers.Add(PropertyType.DEX, 2);
			stoutHalfling.AdditionalSkill.Add(new AdditionalSkill() { Name = "Везучий", Description = "Если при броске атаки, проверке характеристики или спасброске у вас выпало «1», вы можете перебросить кость, и должны использовать новый результат." });
			stoutHalfling.AdditionalSkill.Add(new AdditionalSkill() { Name = "Храбрый", Description = "Вы совершаете с преимуществом спасброски от испуга." });
			stoutHalfling.AdditionalSkill.Add(new AdditionalSkill() { Name = "Проворство полуросликов", Description = "Вы можете проходить сквозь пространство, занятое существами, чей размер больше вашего." });
			stoutHalfling.LanguagesCount = 2;
			stoutHalfling.RequiedLanguages.Add(12);
			stoutHalfling.RequiedLanguages.Add(15);


			// Cloned before stoutHalfling gets its subrace, CON bonus and trait. lightfootHalfling then takes its own
			// subrace, CHA bonus and trait.
			RaceData lightfootHalfling = (RaceData)stoutHalfling.Clone();
			stoutHalfling.SubRace = SubRace.Коренастый;
			stoutHalfling.Modifiers.Add(PropertyType.CON, 1);
			stoutHalfling.AdditionalSkill.Add(new AdditionalSkill() { Name = "Устойчивость коренастых", Description = "Вы совершаете с преимуществом спасброски от яда, и вы получаете сопротивление к урону ядом." });
			lightfootHalfling.SubRace = SubRace.Легконогий;
			lightfootHalfling.Modifiers.Add(PropertyType.CHA, 1);
			lightfootHalfling.AdditionalSkill.Add(new AdditionalSkill() { Name = "Естественная скрытность", Description = "Вы можете предпринять попытку скрыться даже если заслонены только существом, превосходящими вас в размере как минимум на одну категорию." });
			Races.Add(stoutHalfling);
			Races.Add(lightfootHalfling);
			// A single entry with no subrace; every one of the six properties gets +1.
			RaceData human = new RaceData() { Race = CharacterCreator.Models.Races.Человек, SubRace = SubRace.НЕТ };
			human.Speed = 30;
			human.LanguagesCount = 2;
			human.RequiedLanguages.Add(12);
			human.Modifiers.Add(PropertyType.CON, 1);
			human.Modifiers.Add(PropertyType.WIS, 1);
			human.Modifiers.Add(PropertyType.DEX, 1);
			human.Modifiers.Add(PropertyType.STR, 1);
			human.Modifiers.Add(PropertyType.INT, 1);
			human.Modifiers.Add(PropertyType.CHA, 1);
			Races.Add(human);
            // The race that FillData checks to show the dragon-related element.
            RaceData dragonborn = new RaceData() { Race = CharacterCreator.Models.Races.Драконорожденный, SubRace = SubRace.НЕТ };
            dragonborn.Speed = 30;
            dragonborn.LanguagesCount = 2;
            dragonborn.RequiedLanguages.Add(12);
            dragonborn.RequiedLanguages.Add(20);
			dragonborn.Modifiers.Add(PropertyType.CHA, 1);
			dragonborn.Modifiers.Add(PropertyType.STR, 2);
			dragonborn.AdditionalSkill.Add(new AdditionalSkill() { Name = "Наследие драконов", Description = "Вы получаете драконье наследие в зависимости от выбранного дракона предка." });
			dragonborn.AdditionalSkill.Add(new AdditionalSkill() { Name = "Оружие дыхания", Description = "Вы можете действием выдохнуть разрушительную энергию. Ваше наследие драконов определяет размер, форму и вид урона вашего выдоха.\r\nКогда вы используете оружие дыхания, все существа в зоне выдоха должны совершить спасбросок, вид которого определяется вашим наследием. Сложность этого спасброска равна 8 + ваш модификатор Телосложения + ваш бонус мастерства. Существа получают урона 2к6 в случае проваленного спасброска, или половину этого урона, если спасбросок был успешен." });
			Races.Add(dragonborn);
			// Starts with SubRace НЕТ, which is replaced further down once rockGnome has been
			// cloned.
			RaceData forestGnome = new RaceData() { Race = CharacterCreator.Models.Races.Гном, SubRace = SubRace.НЕТ };
			forestGnome.Speed = 25;
			forestGnome.Alignment = AlignmentType.LawfulGood;
			forestGnome.DarkVisionRadius = 60;
			forestGnome.DarkVision = true;
			forestGnome.LanguagesCount = 2;
			forestGnome.RequiedLanguages.Add(12);
			forestGnome.RequiedLanguages.Add(13);
			// INT +2 and the first trait are set before cloning, so both gnome subraces carry
			// them.
			forestGnome.Modifiers.Add(PropertyType.INT, 2);
			forestGnome.AdditionalSkill.Add(new AdditionalSkill() { Name = "Гномья хитрость", Description = "Вы совершаете с преимуществом спасброски Интеллекта, Мудрости и Харизмы против магии." });

			// Cloned before forestGnome gets its subrace, DEX bonus and the two traits below. The clone
			// then adds its own CON bonus, instrument and traits.
			RaceData rockGnome = (RaceData)forestGnome.Clone();
			rockGnome.Modifiers.Add(PropertyType.CON, 1);
			rockGnome.SubRace = SubRace.Скальный;
			rockGnome.InstrumentsCount = 1;
			// Instruments are required by string id, unlike languages, which use numbers.
			rockGnome.RequiedInstruments.Add("154529ab-2ecc-431e-bf90-9e36f8b56e1e");
			rockGnome.AdditionalSkill.Add(new AdditionalSkill() { Name = "Ремесленные знания", Description = "При совершении проверки Интеллекта (История) применительно к магическому, алхимическому или технологическому объекту, вы можете добавить к проверке удвоенный бонус мастерства вместо обычного." });
			rockGnome.AdditionalSkill.Add(new AdditionalSkill() { Name = "Жестянщик", Description = "Вы владеете ремесленными инструментами (инструменты жестянщика). С их помощью вы можете, потратив 1 час времени и материалы на сумму в 10 зм, создать Крошечное механическое устройство (КД 5, 1 хит)" });

			// forestGnome gets its subrace, DEX +1 and two traits only after the clone, so
			// rockGnome has none of these.
			forestGnome.SubRace = SubRace.Леcной;
			forestGnome.Modifiers.Add(PropertyType.DEX, 1);
			forestGnome.AdditionalSkill.Add(new AdditionalSkill() { Name = "Природная иллюзия", Description = "Вы знаете заклинание малая иллюзия. Базовой характеристикой для его использования является Интеллект" });
			forestGnome.AdditionalSkill.Add(new AdditionalSkill() { Name = "Общение с маленькими зверями.", Description = "С помощью звуков и жестов вы можете передавать простые понятия Маленьким или ещё меньшим зверям. Лесные гномы любят животных и часто держат белок, барсуков, кроликов, кротов, дятлов и других животных в качестве питомцев." });

			Races.Add(forestGnome);
			Races.Add(rockGnome);
			// Set through the initializer instead of separate statements; LanguagesCount 3 is the
			// only starting value above 2 here.
			RaceData halfElf = new RaceData() { Race = CharacterCreator.Models.Races.Полуэльф, SubRace = SubRace.НЕТ, Speed = 30, Alignment = AlignmentType.ChaoticGood, DarkVisionRadius = 60, DarkVision = true, LanguagesCount = 3};
            halfElf.RequiedLanguages.Add(12);
            halfElf.RequiedLanguages.Add(16);
			halfElf.Modifiers.Add(PropertyType.CHA, 2);
			// Key 2 with value 1 is the choosable-bonus entry rendered by FillData's second loop.
			halfElf.AdditionalModifiers.Add(2, 1);
			halfElf.AdditionalSkill.Add(new AdditionalSkill() { Name= "Наследие фей", Description= "Вы совершаете с преимуществом спасброски от очарования, и вас невозможно магически усыпить."});
			// halfElf and halfOrc are the only races given AbilityCount 2 here.
			halfElf.AbilityCount = 2;
			Races.Add(halfElf);
			RaceData halfOrc = new RaceData() { Race = CharacterCreator.Models.Races.Полуорк, SubRace = SubRace.НЕТ, Speed = 30, Alignment = AlignmentType.ChaoticEvil, DarkVisionRadius = 60, DarkVision = true, LanguagesCount = 2};
            halfOrc.RequiedLanguages.Add(12);
            halfOrc.RequiedLanguages.Add(17);
			halfOrc.Modifiers.Add(PropertyType.STR, 2);
			halfOrc.Modifiers.Add(PropertyType.CON, 1);
			// Goes into Abilities, not Modifiers, so FillData leaves it out of RaceParameters.
			halfOrc.Abilities.Add(PropertyType.CHA, 1);
			halfOrc.AdditionalSkill.Add(new AdditionalSkill() { Name = "Угрожающий вид", Description = "Вы владеете навыком Запугивание." });
			halfOrc.AdditionalSkill.Add(new AdditionalSkill() { Name = "Непоколебимая стойкость", Description = "Если ваши хиты опустились до нуля, но вы при этом не убиты, ваши хиты вместо этого опускаются до 1. Вы не можете использовать эту способность снова, пока не завершите длительный отдых." });
			halfOrc.AdditionalSkill.Add(new AdditionalSkill() { Name = "Свирепые атаки", Description = "Если вы совершили критическое попадание рукопашной атакой оружием, вы можете добавить к урону ещё одну кость урона оружия." });
			halfOrc.AbilityCount = 2;
			Races.Add(halfOrc);
			RaceData tiefling = new RaceData() { Race = CharacterCreator.Models.Races.Тифлинг, SubRace = SubRace.НЕТ, Speed = 30, Alignment = AlignmentType.ChaoticEvil, DarkVisionRadius = 60, DarkVision = true, LanguagesCount = 2};
            tiefling.RequiedLanguages.Add(12);
            tiefling.RequiedLanguages.Add(23);
			tiefling.Modifiers.Add(PropertyType.INT, 1);
			tiefling.Modifiers.Add(PropertyType.CHA, 2);
			// Tiefling and both dwarf subraces are the only races given a Resist entry in this
			// constructor.
			tiefling.Resist.Add(DamageType.Fire);
			tiefling.AdditionalSkill.Add(new AdditionalSkill() { Name = "Адское сопротивление", Description = "Вы получаете сопротивление к урону огнём." });
			tiefling.AdditionalSkill.Add(new AdditionalSkill() { Name = "Дьявольское наследие", Description = "Вы знаете заклинание чудотворство"});
			// Added last, so it is the final entry in Races.
			Races.Add(tiefling);
        }
	}
}
