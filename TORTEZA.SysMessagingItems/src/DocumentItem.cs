namespace TORTEZA.SysMessagingItems
{
    public class DocumentItem : GenericMessageItem
    {
        public DocumentItem()
        {
            m_objIPMClassType = IPMClassType.DOCUMENT;
        }
    }
}
