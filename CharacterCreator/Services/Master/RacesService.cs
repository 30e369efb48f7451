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
	/// Holds every playable race and subrace pair plus the summary strings for the selected one.
	/// Each setter raises change notification through SetField.
	/// </summary>
	class RacesService : Notifier
	{
		public ObservableCollection<RaceData> Races { get; }

		private RaceData selectedRace;
		/// <summary>
		/// FillData runs after SetField, so it reads the newly stored race. Every summary string is
		/// rebuilt on each assignment.
		/// </summary>
		public RaceData SelectedRace { get => selectedRace; set { SetField(ref selectedRace, value); FillData(); } }
		/// <summary>
		/// Hidden rather than Collapsed, so the dragon-only element keeps its layout space while
		/// invisible.
		/// </summary>
		private Visibility isDragonVisibility = Visibility.Hidden;
		public Visibility IsDragonVisibility { get => isDragonVisibility; set => SetField(ref isDragonVisibility, value); }
		DataBase dataBase;
		/// <summary>
		/// Rebuilds all summary strings from SelectedRace and the shared database.
		/// </summary>
		private void FillData()
		{
			IsDragonVisibility = SelectedRace.Race == CharacterCreator.Models.Races.Драконорожденный ? Visibility.Visible : Visibility.Hidden;
			// Names come out in the database's order, not the order the race added them. A race
			// with no weapons or armour yields an empty string.
			RaceWeapon = string.Join(", ", dataBase.GetWeaponTypes().Where(i => SelectedRace.Weapons.Contains(i.Type)).Select(i => i.Name).ToList());
            RaceArmor = string.Join(", ", dataBase.GetArmorTypes().Where(i => SelectedRace.Armors.Contains(i.Type)).Select(i => i.Name).ToList());

            RaceAlignment = dataBase.GetAligment(SelectedRace.Alignment);
			List<string> propertiesString = new List<string>();
			var parameter = new Parameter();
			foreach (var property in SelectedRace.Modifiers)
			{
                StringBuilder str = new StringBuilder();
                // Fixed bonuses use the display name from propertiesNames. A CON entry with value
                // 2 becomes that name followed by " +2".
                str.Append(parameter.propertiesNames[property.Key]);
				str.Append(" +");
				str.Append(property.Value);
				propertiesString.Add(str.ToString());
			}
			if(SelectedRace.AdditionalModifiers.Count > 0)
			{
				foreach (var property in SelectedRace.AdditionalModifiers)
				{
					StringBuilder str = new StringBuilder();
					// Choosable bonuses print the key as it is, so the entry (2, 1) added for ne
					// shows as "2 на +1 по выбору".
					str.Append(property.Key);
					str.Append(" на +");
					str.Append(property.Value);
					str.Append(" по выбору");
					propertiesString.Add(str.ToString());
				}

			}
			// Fixed bonuses come first, then the choosable ones, all joined with ", ".
			RaceParameters = string.Join(", ", propertiesString);
				RaceSize = SelectedRace.Size.AsString(EnumFormat.Description);
			
		}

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

        public RacesService()
		{

			// Assigned before anything else because FillData reads dataBase, so it must exist
			// before SelectedRace is set.
			dataBase = DataBase.GetInstance();
            Races = new ObservableCollection<RaceData>();
			// Each RaceData is one race and subrace pair. The order of the Races.Add calls is the
			// order of the collection.
			RaceData rd = new RaceData() { Race = CharacterCreator.Models.Races.Дварф, SubRace = SubRace.Горный };
			rd.Speed = 25;
			rd.Resist.Add(DamageType.Poison);
			rd.Modifiers.Add(PropertyType.CON, 2);
			rd.DarkVision = true;
			rd.DarkVisionRadius = 60;
			rd.Weapons.Add(EquipmentTypes.WarHammers);
			rd.Weapons.Add(EquipmentTypes.LightHammer);
			rd.Weapons.Add(EquipmentTypes.HandAxes);
			rd.Weapons.Add(EquipmentTypes.WarAxes);
			rd.LanguagesCount = 2;
			rd.RequiedLanguages.Add(12);
			rd.RequiedLanguages.Add(14);
			rd.AdditionalSkill.Add(new AdditionalSkill() { Name = "Дварфская устойчивость", Description = "Вы совершаете с преимуществом спасброски от яда, и вы получаете сопротивление к урону ядом" });
			rd.AdditionalSkill.Add(new AdditionalSkill() { Name = "Знание камня", Description = "Если вы совершаете проверку Интеллекта (История), связанную с происхождением работы по камню, вы считаетесь владеющим навыком История, и добавляете к проверке удвоенный бонус мастерства вместо обычного." });
            rd.Alignment = AlignmentType.LawfulGood;

            // The clone is taken here. The STR bonus and armour below are added to rd only after
            // this point.
            RaceData rdh = (RaceData)rd.Clone();
			rdh.Modifiers.Add(PropertyType.WIS, 1);
			rdh.SubRace = SubRace.Холмовой;
			rdh.ExternalHP = 1;
			rdh.AdditionalSkill.Add(new AdditionalSkill() { Name = "Дварфская выдержка", Description = "Максимальное значение ваших хитов увеличивается на 1, и вы получаете 1 дополнительный хит с каждым новым уровнем" });
			rd.Modifiers.Add(PropertyType.STR, 2);

			rd.Armors.Add(EquipmentTypes.LightArmor);
			rd.Armors.Add(EquipmentTypes.MiddleArmor);
			
			// The hill variant is added ahead of the mountain one.
			Races.Add(rdh);
			Races.Add(rd);

			RaceData ree = new RaceData() { Race = CharacterCreator.Models.Races.Эльф, SubRace = SubRace.Лесной };
			ree.Modifiers.Add(PropertyType.DEX, 2);
			ree.Speed = 30;
			ree.DarkVision = true;
			ree.DarkVisionRadius = 60;
			ree.AdditionalSkill.Add(new AdditionalSkill() { Name = "Наследие фей", Description = "Вы совершаете с преимуществом спасброски от очарования, и вас невозможно магически усыпить." });
			ree.Abilities.Add(PropertyType.WIS, 0);
			ree.LanguagesCount = 2;
			ree.RequiedLanguages.Add(12);
			ree.RequiedLanguages.Add(16);
            ree.Alignment = AlignmentType.ChaoticGood;
			// Both clones are taken before ree receives WIS +1, its weapons, speed 35 and its
			// extra trait below.
			RaceData reh = (RaceData)ree.Clone();
			RaceData ren = (RaceData)ree.Clone();
			reh.SubRace = SubRace.Высший;
			reh.Modifiers.Add(PropertyType.INT, 1);
			reh.CantripCount = 1;
			reh.Weapons.Add(EquipmentTypes.LongBows);
			reh.Weapons.Add(EquipmentTypes.ShortBows);
			reh.Weapons.Add(EquipmentTypes.LongSword);
			reh.Weapons.Add(EquipmentTypes.ShortSword);
			// Starts from the cloned 2, giving 3.
			reh.LanguagesCount += 1;

			ree.Modifiers.Add(PropertyType.WIS, 1);
			ree.Weapons.Add(EquipmentTypes.LongBows);
			ree.Weapons.Add(EquipmentTypes.ShortBows);
			ree.Weapons.Add(EquipmentTypes.LongSword);
			ree.Weapons.Add(EquipmentTypes.ShortSword);
			// Set after the clones were taken, replacing the 30 set above.
			ree.Speed = 35;
			ree.AdditionalSkill.Add(new AdditionalSkill() { Name = "Маскировка в дикой местности", Description = "Вы можете предпринять попытку спрятаться, даже если вы слабо заслонены листвой, сильным дождём, снегопадом, туманом или другими природными явлениями" });

			ren.SubRace = SubRace.Тёмный;
			ren.Modifiers.Add(PropertyType.CHA, 1);
			// Replaces the cloned radius of 60.
			ren.DarkVisionRadius = 120;
			ren.AdditionalSkill.Add(new AdditionalSkill() { Name = "Чувствительность к солнцу", Description = "Вы совершаете с помехой броски атаки и проверки Мудрости (Внимательность), основанные на зрении, если вы, цель вашей атаки или изучаемый предмет расположены на прямом солнечном свете." });
			ren.Weapons.Add(EquipmentTypes.Rapiers);
			ren.Weapons.Add(EquipmentTypes.ShortSword);
			ren.Weapons.Add(EquipmentTypes.HandCrossbows);

			Races.Add(ree);
			Races.Add(reh);
			Races.Add(ren);
			RaceData hpl = new RaceData() { Race = CharacterCreator.Models.Races.Полурослик, Size = SizeType.Small };
			hpl.Speed = 25;
			hpl.Modifiers.Add(PropertyType.DEX, 2);
			hpl.AdditionalSkill.Add(new AdditionalSkill() { Name = "Везучий", Description = "Если при броске атаки, проверке характеристики или спасброске у вас выпало «1», вы можете перебросить кость, и должны использовать новый результат." });
			hpl.AdditionalSkill.Add(new AdditionalSkill() { Name = "Храбрый", Description = "Вы совершаете с преимуществом спасброски от испуга." });
			hpl.AdditionalSkill.Add(new AdditionalSkill() { Name = "Проворство полуросликов", Description = "Вы можете проходить сквозь пространство, занятое существами, чей размер больше вашего." });
			hpl.LanguagesCount = 2;
			hpl.RequiedLanguages.Add(12);
			hpl.RequiedLanguages.Add(15);


			// Cloned before hpl gets its subrace, CON bonus and trait. hpl2 then takes its own
			// subrace, CHA bonus and trait.
			RaceData hpl2 = (RaceData)hpl.Clone();
			hpl.SubRace = SubRace.Коренастый;
			hpl.Modifiers.Add(PropertyType.CON, 1);
			hpl.AdditionalSkill.Add(new AdditionalSkill() { Name = "Устойчивость коренастых", Description = "Вы совершаете с преимуществом спасброски от яда, и вы получаете сопротивление к урону ядом." });
			hpl2.SubRace = SubRace.Легконогий;
			hpl2.Modifiers.Add(PropertyType.CHA, 1);
			hpl2.AdditionalSkill.Add(new AdditionalSkill() { Name = "Естественная скрытность", Description = "Вы можете предпринять попытку скрыться даже если заслонены только существом, превосходящими вас в размере как минимум на одну категорию." });
			Races.Add(hpl);
			Races.Add(hpl2);
			// Every ability gets +1, so the summary lists six entries, each ending in " +1".
			RaceData hu = new RaceData() { Race = CharacterCreator.Models.Races.Человек, SubRace = SubRace.НЕТ };
			hu.Speed = 30;
			hu.LanguagesCount = 2;
			hu.RequiedLanguages.Add(12);
			hu.Modifiers.Add(PropertyType.CON, 1);
			hu.Modifiers.Add(PropertyType.WIS, 1);
			hu.Modifiers.Add(PropertyType.DEX, 1);
			hu.Modifiers.Add(PropertyType.STR, 1);
			hu.Modifiers.Add(PropertyType.INT, 1);
			hu.Modifiers.Add(PropertyType.CHA, 1);
			Races.Add(hu);
            // Selecting this race is what makes IsDragonVisibility Visible in FillData.
            RaceData hd = new RaceData() { Race = CharacterCreator.Models.Races.Драконорожденный, SubRace = SubRace.НЕТ };
            hd.Speed = 30;
            hd.LanguagesCount = 2;
            hd.RequiedLanguages.Add(12);
            hd.RequiedLanguages.Add(20);
			hd.Modifiers.Add(PropertyType.CHA, 1);
			hd.Modifiers.Add(PropertyType.STR, 2);
			hd.AdditionalSkill.Add(new AdditionalSkill() { Name = "Наследие драконов", Description = "Вы получаете драконье наследие в зависимости от выбранного дракона предка." });
			hd.AdditionalSkill.Add(new AdditionalSkill() { Name = "Оружие дыхания", Description = "Вы можете действием выдохнуть разрушительную энергию. Ваше наследие драконов определяет размер, форму и вид урона вашего выдоха.\r\nКогда вы используете оружие дыхания, все существа в зоне выдоха должны совершить спасбросок, вид которого определяется вашим наследием. Сложность этого спасброска равна 8 + ваш модификатор Телосложения + ваш бонус мастерства. Существа получают урона 2к6 в случае проваленного спасброска, или половину этого урона, если спасбросок был успешен." });
			Races.Add(hd);
			RaceData hdw = new RaceData() { Race = CharacterCreator.Models.Races.Гном, SubRace = SubRace.НЕТ };
			hdw.Speed = 25;
			hdw.Alignment = AlignmentType.LawfulGood;
			hdw.DarkVisionRadius = 60;
			hdw.DarkVision = true;
			hdw.LanguagesCount = 2;
			hdw.RequiedLanguages.Add(12);
			hdw.RequiedLanguages.Add(13);
			hdw.Modifiers.Add(PropertyType.INT, 2);
			hdw.AdditionalSkill.Add(new AdditionalSkill() { Name = "Гномья хитрость", Description = "Вы совершаете с преимуществом спасброски Интеллекта, Мудрости и Харизмы против магии." });

			// Cloned before hdw gets its subrace, DEX bonus and the two traits below. The clone
			// then adds its own CON bonus, instrument and traits.
			RaceData hdh = (RaceData)hdw.Clone();
			hdh.Modifiers.Add(PropertyType.CON, 1);
			hdh.SubRace = SubRace.Скальный;
			hdh.InstrumentsCount = 1;
			hdh.RequiedInstruments.Add("154529ab-2ecc-431e-bf90-9e36f8b56e1e");
			hdh.AdditionalSkill.Add(new AdditionalSkill() { Name = "Ремесленные знания", Description = "При совершении проверки Интеллекта (История) применительно к магическому, алхимическому или технологическому объекту, вы можете добавить к проверке удвоенный бонус мастерства вместо обычного." });
			hdh.AdditionalSkill.Add(new AdditionalSkill() { Name = "Жестянщик", Description = "Вы владеете ремесленными инструментами (инструменты жестянщика). С их помощью вы можете, потратив 1 час времени и материалы на сумму в 10 зм, создать Крошечное механическое устройство (КД 5, 1 хит)" });

			hdw.SubRace = SubRace.Леcной;
			hdw.Modifiers.Add(PropertyType.DEX, 1);
			hdw.AdditionalSkill.Add(new AdditionalSkill() { Name = "Природная иллюзия", Description = "Вы знаете заклинание малая иллюзия. Базовой характеристикой для его использования является Интеллект" });
			hdw.AdditionalSkill.Add(new AdditionalSkill() { Name = "Общение с маленькими зверями.", Description = "С помощью звуков и жестов вы можете передавать простые понятия Маленьким или ещё меньшим зверям. Лесные гномы любят животных и часто держат белок, барсуков, кроликов, кротов, дятлов и других животных в качестве питомцев." });

			Races.Add(hdw);
			Races.Add(hdh);
			// Speed, alignment, dark vision and language count are set in the initializer. The
			// language ids, bonuses and traits are added afterwards.
			RaceData ne = new RaceData() { Race = CharacterCreator.Models.Races.Полуэльф, SubRace = SubRace.НЕТ, Speed = 30, Alignment = AlignmentType.ChaoticGood, DarkVisionRadius = 60, DarkVision = true, LanguagesCount = 3};
            ne.RequiedLanguages.Add(12);
            ne.RequiedLanguages.Add(16);
			ne.Modifiers.Add(PropertyType.CHA, 2);
			// Goes to AdditionalModifiers, so FillData prints the raw key with "по выбору" instead
			// of a name from propertiesNames.
			ne.AdditionalModifiers.Add(2, 1);
			ne.AdditionalSkill.Add(new AdditionalSkill() { Name= "Наследие фей", Description= "Вы совершаете с преимуществом спасброски от очарования, и вас невозможно магически усыпить."});
			ne.AbilityCount = 2;
			Races.Add(ne);
			RaceData no = new RaceData() { Race = CharacterCreator.Models.Races.Полуорк, SubRace = SubRace.НЕТ, Speed = 30, Alignment = AlignmentType.ChaoticEvil, DarkVisionRadius = 60, DarkVision = true, LanguagesCount = 2};
            no.RequiedLanguages.Add(12);
            no.RequiedLanguages.Add(17);
			no.Modifiers.Add(PropertyType.STR, 2);
			no.Modifiers.Add(PropertyType.CON, 1);
			no.Abilities.Add(PropertyType.CHA, 1);
			no.AdditionalSkill.Add(new AdditionalSkill() { Name = "Угрожающий вид", Description = "Вы владеете навыком Запугивание." });
			no.AdditionalSkill.Add(new AdditionalSkill() { Name = "Непоколебимая стойкость", Description = "Если ваши хиты опустились до нуля, но вы при этом не убиты, ваши хиты вместо этого опускаются до 1. Вы не можете использовать эту способность снова, пока не завершите длительный отдых." });
			no.AdditionalSkill.Add(new AdditionalSkill() { Name = "Свирепые атаки", Description = "Если вы совершили критическое попадание рукопашной атакой оружием, вы можете добавить к урону ещё одну кость урона оружия." });
			no.AbilityCount = 2;
			Races.Add(no);
			RaceData nt = new RaceData() { Race = CharacterCreator.Models.Races.Тифлинг, SubRace = SubRace.НЕТ, Speed = 30, Alignment = AlignmentType.ChaoticEvil, DarkVisionRadius = 60, DarkVision = true, LanguagesCount = 2};
            nt.RequiedLanguages.Add(12);
            nt.RequiedLanguages.Add(23);
			nt.Modifiers.Add(PropertyType.INT, 1);
			nt.Modifiers.Add(PropertyType.CHA, 2);
			nt.Resist.Add(DamageType.Fire);
			nt.AdditionalSkill.Add(new AdditionalSkill() { Name = "Адское сопротивление", Description = "Вы получаете сопротивление к урону огнём." });
			nt.AdditionalSkill.Add(new AdditionalSkill() { Name = "Дьявольское наследие", Description = "Вы знаете заклинание чудотворство"});
			Races.Add(nt);
        }
	}
}
