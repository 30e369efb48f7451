using System.Windows;

namespace GlobalUpdater
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void AppStartup(object sender, StartupEventArgs e)     // метод меняет точку запуска окна для CORE
        {
            // The window is built here so the command-line arguments can reach it.
            MainWindow mainWindow = new MainWindow(e.Args);
            mainWindow.Show();
        }
    }
}
