/*
 * Defines weapon and armor categories, numbered 0 to 42 without gaps. Each carries a Russian
 * plural display name in its Description attribute. A member's group follows from its value range,
 * so a new member added inside a range shifts that grouping.
 */
using System.ComponentModel;
namespace CharacterCreator.Models
{
	public enum EquipmentTypes
	{		
		/// <summary>
		/// Values 0 and 1 are the two broad weapon categories rather than specific weapons.
		/// </summary>
		[Description("Простое оружие")]		SimpleWeapon = 0,
		[Description("Воинское оружие")]	WarriorWeapon = 1,

		/// <summary>
		/// Values 2 to 38 are individual weapon kinds.
		/// </summary>
		[Description("Длинные мечи")]		LongSword = 2,
		[Description("Короткие мечи")]		ShortSword = 3,
		[Description("Двуручные Мечи")]		TwoHandedSwords = 4,
		[Description("Лёгкие арбалеты")]	LightCrossbows = 5,
		[Description("Ручные арбалеты")]	HandCrossbows = 6,
		[Description("Тяжёлые арбалеты")]	HeavyCrossbows = 7,
		[Description("Рапиры")]				Rapiers = 8,
		[Description("Боевые посохи")]		BattleStaves = 9,
		[Description("Булавы")]				Maces = 10,
		[Description("Дротики")]			Dart = 11,
		[Description("Дубинки")]			Clubs = 12,
		[Description("Палицы")]				Greatclubs = 13,
		[Description("Кинжалы")]			Daggers = 14,
		[Description("Копья")]				Spears = 15,
		[Description("Метательные копья")]	ThrowingSpears = 16,
		[Description("Длинные Копья")]		LongSpears = 17,
		[Description("Пращи")]				Slings = 18,
		[Description("Серпы")]				Sickles = 19,
		[Description("Скимитары")]			Scimitars = 20,
		[Description("Длинные луки")]		LongBows = 21,
		[Description("Короткие луки")]		ShortBows = 22,
		[Description("Ручные топоры")]		HandAxes = 23,
		[Description("Боевые топоры")]		WarAxes = 24,
		[Description("Секиры")]				Greataxes = 25,
		[Description("Молоты")]				Hammers = 26,
		[Description("Боевые Молоты")]		WarHammers = 27,
		[Description("Лёгкие молоты")]		LightHammer = 28,
		[Description("Алебарды")]			Halberds = 29,
		[Description("Боевые кирки")]		BattlePickaxe = 30,
		[Description("Глефы")]				Glaives = 31,
		[Description("Кнуты")]				Whips = 32,
		[Description("Моргенштерны")]		Morgensterns = 33,
		[Description("Пики")]				Peaks = 34,
		[Description("Трезубцы")]			Trident = 35,
		[Description("Цепы")]				Flails = 36,
		[Description("Духовые трубки")]		WindPipes = 37,
		[Description("Сети")]				Nets = 38,

		/// <summary>
		/// Values 39 to 42 are the three armor weights and shields, the only non-weapon members.
		/// </summary>
		[Description("Лёгкий доспех")]		LightArmor = 39,
		[Description("Средний доспех")]		MiddleArmor = 40,
		[Description("Тяжёлый доспех")]		HeavyArmor = 41,
		[Description("Щит")]				Shield = 42,
	}
}
