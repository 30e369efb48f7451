/*
 * Shows the About window bound to an AboutViewModel and opens clicked hyperlinks with the system's
 * default handler, showing launch failures in a message box.
 */
using CharacterCreator.ViewModels;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace CharacterCreator.Windows
{
    /// <summary>
    /// Interaction logic for Aboutwindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            DataContext = new AboutViewModel();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            string link = e.Uri.AbsoluteUri;

            try
            {
                // UseShellExecute lets the shell choose the handler for the URL instead of
                // treating it as an executable path.
                ProcessStartInfo ps = new(link) { UseShellExecute = true };
                Process.Start(ps);
            }
            catch (Win32Exception ex)
            {
                // Win32 failures with any other error code are swallowed without a message.
                if (ex.ErrorCode == -2147467259)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
