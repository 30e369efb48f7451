/*
 * Runs a character import through one of two registered drivers and passes the result to
 * subscribers of isLoaded. Each command is created on its first read and calls import with a fixed
 * Driver value. import asks that driver to import, shows the driver's errors in a modal
 * ImportResult window if it reports any, and then raises isLoaded.
 */
using CharacterCreator.Services.Import;
using CharacterCreator.Services.Import.Drivers;
using CharacterCreator.Models;
using CharacterCreator.Windows.Import;
using CommonClasses;

namespace CharacterCreator.Services;

internal class ImportCharacterService
{
    private Dictionary<Driver,IImportDriver> drivers;
    private RelayCommand importFromHelpmate;
    private RelayCommand importFromLongStoryShort;

    public event loaded isLoaded;
    public RelayCommand ImportFromHelpmate => importFromHelpmate ?? (importFromHelpmate =
        new RelayCommand(_ =>import(Driver.DMHelpmate)));
    public RelayCommand ImportFromLongStoryShort => importFromLongStoryShort ?? (importFromLongStoryShort =
        new RelayCommand(_ =>import(Driver.LongStoryShort)));

    public ImportCharacterService()
    {
        drivers = new Dictionary<Driver, IImportDriver>();
        drivers.Add(Driver.LongStoryShort, new LongStoryShortDriver());
        drivers.Add(Driver.DMHelpmate, new DMHelpmateDriver());
    }

    /// <summary>
    /// The constructor registers both LongStoryShort and DMHelpmate, so the exception is reached
    /// only for any other Driver value.
    /// </summary>
    public void import(Driver driver)
    {
        if (drivers.ContainsKey(driver))
        {
            var imported = drivers[driver].Import();
            if (drivers[driver].IsHaveErrors())
            {
                var res = new ImportResult();
                res.SetMessage(drivers[driver].GetErrors());
                res.ShowDialog();
            }
                
            // isLoaded is raised even after errors were shown, so subscribers still receive
            // whatever Import returned.
            isLoaded?.Invoke(imported);
        }
        else
            throw new DriverNotFoundException(driver);
    }
}
