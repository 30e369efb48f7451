/*
 * Holds one bindable Attack, which starts with a default bonus, name and damage, plus a lazily
 * created command that calls EditItWindow.
 */
using CharacterCreator.Models;
using CommonClasses;
using System.Windows;

namespace CharacterCreator.ViewModels
{
	partial class AddAttackViewModel : Services.Notifier
	{
		Attack attack;
		public Attack Attack
		{
			get { return attack; }
			set { SetField(ref attack, value, nameof(Attack)); }
		}

		RelayCommand editIt;
		public RelayCommand EditIt
		{
			get
			{
				// The command is created on first access and cached, so every binding reuses the
				// same instance.
				return
					editIt ??
					(editIt = new RelayCommand(obj =>
					{
						EditItWindow();
					}));
			}
		}

		public AddAttackViewModel()
		{
			attack = new Attack()
			{
				Bonus = "0",
				Name = "Название атаки",
				Damage = "1d4",
			};
		}
	}
}
