/*
 * Opens the updater's main window, loading its XAML and binding it to a MainAppCore built with the
 * window's Dispatcher.
 */
using GlobalUpdater.ViewModels;
using System.Windows;

namespace GlobalUpdater
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow(string[] args)
        {
            InitializeComponent();
            DataContext = new MainAppCore(Dispatcher);
        }
    }
}
