/*
 * Creates the application's main window with a MainViewModel as its data context. If
 * App.FileToOpen is set, the view model loads that file, and the view model also handles the
 * window's Closing event. The window registers itself as Application.Current.MainWindow, which the
 * other dialogs read as their Owner.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using CharacterCreator.ViewModels;

namespace CharacterCreator.Windows;

public partial class FirstWindow : Window
{
    public FirstWindow()
    {
        InitializeComponent();
        var vm = new MainViewModel();
        Closing += vm.OnClosing;

        if (App.FileToOpen != null)
            vm.LoadCharacter(App.FileToOpen);

        // Must be assigned before any dialog is constructed, since the dialogs take
        // Application.Current.MainWindow as Owner in their constructors.
        Application.Current.MainWindow = this;

        DataContext = vm;
    }
    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
        new AboutWindow().ShowDialog();
    }
    private void MenuItem_Click_1(object sender, RoutedEventArgs e)
    {
        Process.Start("GlobalUpdater.exe");
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
    private void DragWindow(object sender, MouseButtonEventArgs e)
    {
        DragMove();

    }
    /// <summary>
    /// Runs the two first-run checks in this order once the window has loaded, using the view model
    /// set in the constructor.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        ((MainViewModel)DataContext).OpenFirstRun();
        ((MainViewModel)DataContext).OpenFirstVersionRun();
    }
}
