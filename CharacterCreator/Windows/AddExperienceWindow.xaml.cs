/*
 * Runs a popup bound to a new EditExperienceViewModel and owned by the main window. The
 * constructor calls UIHelper.SetBlur and the Closed handler calls UIHelper.ClearEffect, so each
 * opening is paired with one clearing. On load it plays a quick grow-and-fade-in. The button fades
 * the content out, then closes without setting DialogResult.
 */
using CharacterCreator.Services;
using CharacterCreator.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CharacterCreator.Windows;

public partial class AddExperienceWindow : Window
{
    private EditExperienceViewModel dataContext;
    public AddExperienceWindow()
    {
        InitializeComponent();

        dataContext = new EditExperienceViewModel();
        Owner = Application.Current.MainWindow;

        UIHelper.SetBlur();

        DataContext = dataContext;
    }

    private void Window_Closed(object sender, System.EventArgs e)
    {
        UIHelper.ClearEffect();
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

        // Waits as long as the 200 ms fade lasts, so Close runs only once the content is fully
        // transparent.
        await Task.Delay(200);

        Close();
    }

    private bool _loaded;
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // Loaded can fire again when the window re-enters the visual tree, and this flag limits
        // the entrance animation to the first time.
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
}
