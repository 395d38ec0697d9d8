using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    /// <summary>
    /// Whom the writer signs in as: a personal account (UserId) or a domain user (UserId) through
    /// its admin (AdminId), with the folder of stored OAuth tokens.
    /// </summary>
    public class CreateMailboxWriterParams
    {
        public string AdminId;
        public string UserId;
        public string tokenPath;
    }

    /// <summary>
    /// The item to write.
    /// </summary>
    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
    }
}
