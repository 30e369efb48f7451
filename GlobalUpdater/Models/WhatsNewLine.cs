namespace GlobalUpdater.Models
{
    /// <summary>
    /// One line of the update's list of changes.
    /// </summary>
    public class WhatsNewLine
    {
        public string Event { get; set; }
    }
}
