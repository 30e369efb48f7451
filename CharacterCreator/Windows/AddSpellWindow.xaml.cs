/*
 * Runs a dialog whose choice lives in an AddSpellViewModel. On confirm it copies that view model's
 * SelectedSpell into the public SelectedSpell field, which the caller reads after ShowDialog
 * returns true. Both buttons share the same 200 ms fade-out before closing: one sets DialogResult
 * to true and the other to false. SetBlur in the constructor and ClearEffect on Closed bracket the
 * window's lifetime.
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
public partial class AddSpellWindow : Window
{
    /// <summary>
    /// Keeps its default null unless the confirm handler ran, so read it only when ShowDialog
    /// returned true.
    /// </summary>
    public Spell SelectedSpell;
    private AddSpellViewModel dataContext;

    public AddSpellWindow()
    {
        InitializeComponent();

        dataContext = new AddSpellViewModel();
        Owner = Application.Current.MainWindow;

        UIHelper.SetBlur();

        DataContext = dataContext;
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

        // Copied after the delay, so the caller gets whatever the view model holds at the end of
        // the fade.
        SelectedSpell = dataContext.SelectedSpell;
        // Setting DialogResult is only allowed on a window shown with ShowDialog and throws
        // otherwise, so this dialog must be opened modally.
        DialogResult = true;
        Close();
    }

    private void Window_Closed(object sender, EventArgs e)
    {
        UIHelper.ClearEffect();
    }

    private async void Button_Click_1(object sender, RoutedEventArgs e)
    {
        var fadeOut = new DoubleAnimation()
        {
            From = 1,
            To = 0.0,
            Duration = TimeSpan.FromMilliseconds(200)
        };

        ContentGrid.BeginAnimation(OpacityProperty, fadeOut);

        await Task.Delay(200);

        // Cancel path: SelectedSpell is left unassigned, and ShowDialog returns false.
        DialogResult = false;
        Close();
    }
}
