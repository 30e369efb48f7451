/*
 * Opens a popup bound to a new MasterViewModel and owned by the main window. It calls
 * UIHelper.SetBlur in the constructor, and Closed calls UIHelper.ClearEffect. Loading plays the
 * same 100 ms grow-and-fade-in as the other dialogs. The button handler fades out over 200 ms and
 * closes with a true result.
 */
using CharacterCreator.Services;
using CharacterCreator.ViewModels.Master;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CharacterCreator.Windows.Master;
public partial class CharacterMasterWindow : Window
{
    public CharacterMasterWindow()
    {
        InitializeComponent();
        Owner = Application.Current.MainWindow;

        UIHelper.SetBlur();

        // The view model is not kept in a field, so this window never reads state back from it.
        DataContext = new MasterViewModel();
    }

    private void Window_Closed(object sender, EventArgs e)
    {
        UIHelper.ClearEffect();
    }

    private bool _loaded;
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // Loaded can be raised more than once, and the flag keeps the entrance animation to the
        // first time.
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

        // Always reports true, so ShowDialog returns true whenever this button closes the window.
        DialogResult = true;
        Close();
    }
}
