using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    public enum IPMClassType
    {
        EMAIL,
        APPOINTMENT,
        CONTACT,
        DOCUMENT,
        JOURNAL
    }

    public enum BodyFormatTyp
    {
        E_PLAIN,
        E_HTML,
        E_RTF
    }

    /// <summary>
    /// What mail, appointment and contact items share: their class, subject, bodies, recipients
    /// (";"-separated) and attachments.
    /// </summary>
    public class GenericMessageItem
    {
        public IPMClassType m_objIPMClassType;
        public string Subject { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public string RTFBody { get; set; }
        public BodyFormatTyp BodyFormat { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public List<Attachment> Attachments { get; set; } = new List<Attachment>();
    }
}
