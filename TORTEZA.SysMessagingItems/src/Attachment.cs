namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A file attached to an item. AttachmentContactPhoto marks a contact's picture.
    /// </summary>
    public class Attachment
    {
        public string PathName { get; set; }
        public bool AttachmentContactPhoto { get; set; }
    }
}
