namespace TORTEZA.SysMessagingItems
{
    public enum ItemType
    {
        MailItem,
        CalendarItem,
        ContactItem
    }

    /// <summary>
    /// What an export reports of one item: its subject and kind, where its file lies, and the
    /// error when it failed.
    /// </summary>
    public class ItemInfo
    {
        public string EmlPath { get; set; }
        public string Subject { get; set; }
        public ItemType Type { get; set; }
        public string SavedFilePath { get; set; }
        public string ErrorMsg { get; set; }
    }
}
