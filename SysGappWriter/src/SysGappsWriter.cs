using TORTEZA.SysMessagingItems;

namespace SysGappWriter
{
    public delegate void ExportSuccessHandler(ItemInfo p_objItemInfo);

    /// <summary>
    /// Reports each item exported. GmailEngine raises the event on a new writer for each item, so
    /// the subscribers are kept for all writers together.
    /// </summary>
    public class SysGappsWriter
    {
        private static ExportSuccessHandler s_OnExportSuccess;

        public event ExportSuccessHandler OnExportSuccess
        {
            add { s_OnExportSuccess += value; }
            remove { s_OnExportSuccess -= value; }
        }

        public void RaiseOnExportSuccess(ItemInfo p_objItemInfo)
        {
            ExportSuccessHandler objHandler = s_OnExportSuccess;
            if (objHandler != null)
                objHandler(p_objItemInfo);
        }
    }
}
