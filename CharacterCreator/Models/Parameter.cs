/*
 * Holds one ability score and derives from it a numeric modifier, its signed text and a
 * saving-throw text, pushing the modifier into the attached abilities. Setting Value recomputes
 * the modifier and then calls UpdateProficiencyBonus. That method lazily attaches to the editor's
 * current character and recalculates the saving throw. Later ProfiencyBonus changes on that
 * character rerun the calculation. Further methods convert between PropertyType, Name and
 * DisplayedName.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using CharacterCreator.Services;
using System.Xml.Serialization;

namespace CharacterCreator.Models
{
	[Serializable]
	public class Parameter : Notifier
	{
		private CurrentCharacterData character;
		public ObservableCollection<Ability> Abilities { get; set; } = new ObservableCollection<Ability>();
		public string Name { get; set; }

		private Int32 value;
		private Int32 modifierValue;
		private string modifier;
		private string saveThrowValue;
		private bool proficiency;

		public Int32 Value
		{
			get => value;
			set
			{
				// The steps below run on every assignment, whether or not the value changed.
				SetField(ref this.value, value);

				modifierValue = this.value - 10;
				Modifier = "";
				int absoluteValue = 0;
				// Positive offsets use integer division and negative offsets use floor. For
				// example, 14 gives "+2", 11 and 10 give "0", 9 gives "-1" and 7 gives "-2".
				if (modifierValue > 0)
				{
					modifierValue /= 2;
					this.Modifier = modifierValue > 0 ? "+" : "";
					absoluteValue = modifierValue;
				}
				else if (modifierValue < 0)
				{
					modifierValue = (int)Math.Floor(modifierValue / 2f);
					this.Modifier = "-";
					absoluteValue = Math.Abs(modifierValue);
				}
				Modifier += absoluteValue.ToString();

				// Every attached ability receives the new numeric modifier before the saving throw
				// is recomputed.
				foreach (Ability ability in Abilities)
				{
					ability.SetModifier(modifierValue);
				}

				UpdateProficiencyBonus();
			}
		}

		/// <summary>
		/// The derived values are excluded from JSON and are rebuilt whenever Value is assigned.
		/// </summary>
		[property: JsonIgnore]
		public Int32 ModifierValue
		{
			get => modifierValue;
		}

		[property: JsonIgnore]
		public string Modifier
		{
			get => modifier;
			set => SetField(ref modifier, value);
		}

		[property: JsonIgnore]
		public string SaveThrowValue
		{
			get => saveThrowValue;
			set => SetField(ref saveThrowValue, value);
		}

		/// <summary>
		/// This amount is added to the saving throw alongside the modifier.
		/// </summary>
		public Int32 UserSpasValue { get; set; }

		public bool Proficiency
		{
			get => proficiency;
			set
			{
				SetField(ref proficiency, value);
				UpdateProficiencyBonus();
			}
		}

		[property: JsonIgnore]
		public string DisplayedName { get; set; }

		public void UpdateProficiencyBonus()
		{

			// A character is looked up only while none is held. Once attached, it is kept and
			// subscribed to only once here.
			if (character == null)
			{
				character = EditorState.GetInstance().CurrentCharacter;
				if (character != null)
				{
					character.PropertyChanged += CharacterPropertyChanged;
				}
			}

			// With no current character, SaveThrowValue and the abilities keep their previous
			// state.
			if (character != null)
			{
				// For example, modifier 2 plus a proficiency bonus of 2 with UserSpasValue 0 gives
				// "+4". Only positive totals get a "+", so 0 shows "0" and -1 shows "-1".
				int defValue = UserSpasValue + modifierValue;
				SaveThrowValue = "";
				if (Proficiency)
				{
					defValue += character.ProfiencyBonus;
				}
				if (defValue > 0)
				{
					SaveThrowValue = "+";
				}
				SaveThrowValue += defValue.ToString();

				foreach (var ability in Abilities)
				{
					ability.UpdateValue();
				}
			}
		}

		[System.Xml.Serialization.XmlIgnore] public PropertyType PropertyType { get; set; }

		public void SetType(PropertyType type)
		{
			PropertyType = type;
			Name = this.PropertyType.ToString();
			// Value 10 means modifier 0. This assignment may already attach the character through
			// UpdateProficiencyBonus, so the check below avoids subscribing twice. While no character
			// is current, UpdateProficiencyBonus attaches the next one.
			Value = 10;
			if (character == null && EditorState.GetInstance().CurrentCharacter != null)
			{
				character = EditorState.GetInstance().CurrentCharacter;
				character.PropertyChanged += CharacterPropertyChanged;
			}
		}

		private void CharacterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only proficiency-bonus changes trigger a recalculation; all other character
			// properties are ignored.
			if (e.PropertyName == "ProfiencyBonus")
			{
				UpdateProficiencyBonus();
			}
		}

		/// <summary>
		/// This map has an entry for every PropertyType member, so SetNameByType finds a name for
		/// any defined type.
		/// </summary>
		[XmlIgnore]
		public Dictionary<PropertyType, string> propertiesNames = new Dictionary<PropertyType, string>() {
			{ PropertyType.None, "Без свойств"},
			{ PropertyType.STR, "Сила"},
			{ PropertyType.DEX, "Ловкость"},
			{ PropertyType.WIS, "Мудрость"},
			{ PropertyType.INT, "Интеллект"},
			{ PropertyType.CHA, "Харизма"},
			{ PropertyType.CON, "Телосложение"}
		};

		public void SetNameByType()
		{
			DisplayedName = propertiesNames[PropertyType];
		}

		public void SetNameEqualType()
		{
			DisplayedName = this.PropertyType.ToString();
		}

		/// <summary>
		/// This replaces the whole collection. The new abilities receive a modifier only at the
		/// next Value assignment, because UpdateProficiencyBonus calls UpdateValue but not
		/// SetModifier.
		/// </summary>
		public void SetAbilitiesByType()
		{
			Abilities = DataBase.GetInstance().GetAbilities(PropertyType);
		}

		internal void SetTypeByName()
		{
			// If Name is not a member name, type keeps its default None, and None is then stored.
			Enum.TryParse(Name, out PropertyType type);
			PropertyType = type;
		}
	}

}
