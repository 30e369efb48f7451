/*
 * Shows a message popup over the main window. Callers set the text with SetText and then display
 * the window, and a single button handler fades the content out and closes it. It sets no
 * DataContext. SetBlur in the constructor is undone by ClearEffect when the window closes.
 */
using CharacterCreator.Services;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CharacterCreator.Windows;
public partial class InformationWindow : Window
{
    public InformationWindow()
    {
        InitializeComponent();
        Owner = Application.Current.MainWindow;

        UIHelper.SetBlur();
    }

    /// <summary>
    /// Writes straight into the Message text element, which exists once InitializeComponent has
    /// run, so this is valid any time after construction.
    /// </summary>
    public void SetText(string message)
    {
        Message.Text = message;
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

    private void Window_Closed(object sender, EventArgs e)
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

        await Task.Delay(200);

        // Closes without setting DialogResult, so a ShowDialog call on this window returns false.
        Close();
    }
}
