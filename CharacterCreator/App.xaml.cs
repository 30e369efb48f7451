/*
 * Stores the first startup argument, if any, in a shared static field.
 */
using Microsoft.Win32;

using System.Linq;
using System.Windows;

namespace CharacterCreator
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static string? FileToOpen;

        private void App_Startup(object sender, StartupEventArgs e)
        {
            // Stays null when the app is launched with no arguments.
            FileToOpen = e.Args?.FirstOrDefault();
        }
    }
}
