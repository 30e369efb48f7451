using CharacterCreator.Models;
using Microsoft.Win32;

namespace CharacterCreator.Services.Import.Drivers
{
    partial class LongStoryShortDriver : IImportDriver
    {
    }
}
