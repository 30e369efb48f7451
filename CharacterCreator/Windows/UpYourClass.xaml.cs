/*
 * Runs a popup bound to an UpYourClassViewModel that is kept in a field and owned by the main
 * window. The constructor applies UIHelper.SetBlur. On Closed the window clears that effect and
 * then calls the view model's Release, so this teardown happens however the window is closed. The
 * button fades the content out over 200 ms before closing.
 */
using CharacterCreator.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CharacterCreator.Services;

namespace CharacterCreator.Windows;
public partial class UpYourClass : Window
{
    private UpYourClassViewModel dataContext;

    public UpYourClass()
    {
        InitializeComponent();

        dataContext = new UpYourClassViewModel();
        this.Owner = Application.Current.MainWindow;

        UIHelper.SetBlur();

        DataContext = dataContext;
    }

    private void Window_Closed(object sender, EventArgs e)
    {
        UIHelper.ClearEffect();
        // Runs after ClearEffect and only from Closed, which fires once per window, so Release
        // happens once even when the window is closed by means other than the button.
        dataContext.Release();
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

        Close();
    }

    private bool _loaded;
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // Guards against Loaded firing again, so the 100 ms entrance animation plays only once.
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
