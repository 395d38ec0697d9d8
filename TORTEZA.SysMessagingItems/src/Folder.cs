namespace TORTEZA.SysMessagingItems
{
    public enum FolderType
    {
        MAIL_FOLDER,
        CALENDER_FOLDER,
        CONTACT_FOLDER
    }

    /// <summary>
    /// A source folder: its full path, its own name and the kind of items it holds.
    /// </summary>
    public class Folder
    {
        public string m_folderPath;
        public string m_strFolderName;
        public FolderType m_FolderType;
    }
}
