using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A mail. m_strEMLFilePath names a ready EML file, or is null when one is to be written.
    /// </summary>
    public class Mail : GenericMessageItem
    {
        public string m_strEMLFilePath;
        public string m_strFolderPath;
        public string Parent { get; set; }
        public string From { get; set; }
        public DateTime ReceivedTime { get; set; }

        public Mail()
        {
            m_objIPMClassType = IPMClassType.EMAIL;
        }
    }
}
