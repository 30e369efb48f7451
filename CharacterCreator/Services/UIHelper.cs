/*
 * Blurs the application's main window and removes that blur. The window and one shared BlurEffect
 * of radius 10 are cached in static fields on first SetBlur, so ClearEffect does nothing before
 * it.
 */
using System.Windows;
using System.Windows.Media.Effects;

namespace CharacterCreator.Services;

public class UIHelper
{
    private static Window mainWindow;
    private static BlurEffect blur;

    public static void SetBlur()
    {
        mainWindow ??= Application.Current.MainWindow;
        if (blur == null)
        {
            blur = new BlurEffect();
            blur.Radius = 10.0;
        }

        mainWindow.Effect = blur;
    }

    public static void ClearEffect()
    {
        if (mainWindow != null)
        {
            mainWindow.Effect = null;
        }
    }
}
