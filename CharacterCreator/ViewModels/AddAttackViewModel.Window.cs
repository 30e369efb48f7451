using CharacterCreator.Services;
using CharacterCreator.Windows;

namespace CharacterCreator.ViewModels
{
	partial class AddAttackViewModel
	{
		/// <summary>
		/// Edits Attack in the attack dialog; on OK the result joins the current character's attacks
		/// unless it is already one of them.
		/// </summary>
		private void EditItWindow()
		{
			var dialog = new AttackDialog();
			dialog.SetAttack(Attack);
			if (dialog.ShowDialog() == true && dialog.Result != null)
			{
				var attacks = EditorState.GetInstance().CurrentCharacter!.Attacks;
				if (!attacks.Contains(dialog.Result))
				{
					attacks.Add(dialog.Result);
				}
			}
		}
	}
}
