/*
 * Runs a dialog that edits an Attack through an AddAttackViewModel. A caller may preload an
 * existing attack with SetAttack, show the dialog modally and read Result when it returns true.
 * The confirm handler captures the view model's Attack before fading out. The cancel handler
 * leaves Result untouched and returns false. UIHelper.SetBlur in the constructor pairs with
 * UIHelper.ClearEffect on Closed.
 */
using CharacterCreator.Models;
using CharacterCreator.Services;
using CharacterCreator.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CharacterCreator.Windows;
public partial class AttackDialog : Window
{
    /// <summary>
    /// Null until the confirm handler runs; after a cancel it still holds whatever value it had
    /// before.
    /// </summary>
    public Attack? Result { get; set; }
    private AddAttackViewModel dataContext;

    public AttackDialog()
    {
        InitializeComponent();

        dataContext = new AddAttackViewModel();
        Owner = Application.Current.MainWindow;

        UIHelper.SetBlur();

        DataContext = dataContext;
    }

    /// <summary>
    /// Overwrites the Attack held by the view model, so call it before showing the dialog to start
    /// the edit from the given attack.
    /// </summary>
    public void SetAttack(Attack attack)
    {
        dataContext.Attack = attack;
    }

    private async void Button_Click_1(object sender, RoutedEventArgs e)
    {
        // Captured before the fade-out starts, so Result is already set by the time DialogResult
        // becomes true.
        Result = dataContext.Attack;

        var fadeOut = new DoubleAnimation()
        {
            From = 1,
            To = 0.0,
            Duration = TimeSpan.FromMilliseconds(200)
        };

        ContentGrid.BeginAnimation(OpacityProperty, fadeOut);

        await Task.Delay(200);

        // Requires the dialog to have been shown with ShowDialog; setting DialogResult on a window
        // opened with Show throws.
        DialogResult = true;
        Close();
    }

    private void Window_Closed(object sender, EventArgs e)
    {
        UIHelper.ClearEffect();
    }

    private bool _loaded;
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        if (_loaded)
            return;

        _loaded = true;

        // Opacity Adictions

        var opacityAnimation = new DoubleAnimation()
        {
            From = 0.0,
            To = 1.0,
            Duration = TimeSpan.FromMilliseconds(100)
        };

        // Scale Animations

        var scaleAnimation = new DoubleAnimation()
        {
            From = 0.5,
            To = 1.0,
            Duration = TimeSpan.FromMilliseconds(100)
        };

        WindowScale.BeginAnimation(ScaleTransform.ScaleXProperty, scaleAnimation);
        WindowScale.BeginAnimation(ScaleTransform.ScaleYProperty, scaleAnimation);
        ContentGrid.BeginAnimation(OpacityProperty, opacityAnimation);
    }

    private async void Button_Click(object sender, RoutedEventArgs e)
    {
        var fadeOut = new DoubleAnimation()
        {
            From = 1,
            To = 0.0,
            Duration = TimeSpan.FromMilliseconds(200)
        };

        ContentGrid.BeginAnimation(OpacityProperty, fadeOut);

        await Task.Delay(200);

        // Cancel path: Result is not assigned here, so callers must check the returned false
        // rather than Result alone.
        DialogResult = false;
        Close();
    }
}
