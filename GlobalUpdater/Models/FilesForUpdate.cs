namespace GlobalUpdater.Models
{
    /// <summary>
    /// A file to fetch from the update server and where it goes.
    /// </summary>
    public class FilesForUpdate
    {
        public string RealName { get; set; }
        public string Path { get; set; }
    }
}
