/*
 * Shows import log lines in a window owned by the main window, blurring the background while it is
 * open and clearing the effect once it closes. On load the content scales up from half size and
 * fades in over 100 ms; the button fades it out over 200 ms and then closes the window.
 */
using CharacterCreator.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace CharacterCreator.Windows.Import
{
    /// <summary>
    /// Логика взаимодействия для ImportResult.xaml
    /// </summary>
    public partial class ImportResult : Window
    {
        /// <summary>
        /// Set on the first Loaded event so the entrance animation runs only once, even if Loaded
        /// fires again.
        /// </summary>
        bool _loaded;

        public ImportResult()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            UIHelper.SetBlur();
        }

        async void Button_Click(object sender, RoutedEventArgs e)
        {
            DoubleAnimation fadeOut = new()
            {
                From = 1,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(200),
            };
            ContentGrid.BeginAnimation(OpacityProperty, fadeOut);

            // Waits as long as the fade lasts, so the window closes only after the content is
            // invisible.
            await Task.Delay(200);

            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (_loaded)
                return;
            _loaded = true;

            DoubleAnimation opacityAnimation = new()
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromMilliseconds(100),
            };

            DoubleAnimation scaleAnimation = new()
            {
                From = 0.5,
                To = 1,
                Duration = TimeSpan.FromMilliseconds(100),
            };
            // One animation drives both axes, so the scale stays uniform.
            WindowScale.BeginAnimation(ScaleTransform.ScaleXProperty, scaleAnimation);
            WindowScale.BeginAnimation(ScaleTransform.ScaleYProperty, scaleAnimation);

            ContentGrid.BeginAnimation(OpacityProperty, opacityAnimation);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            UIHelper.ClearEffect();
        }

        public void SetMessage(List<string> logList)
        {
            // Each log entry goes on its own line; an empty list gives empty text.
            Message.Text = String.Join("\n", logList);
        }
    }
}
