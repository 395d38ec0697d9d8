/*
 * Builds an EML message in memory from a Mail item and writes it to disk as UTF-8 without a byte
 * order mark. Headers come first, and any header with an empty value is left out. If no attachment
 * file exists on disk, the body part follows the headers directly. Otherwise the message becomes
 * multipart/mixed, with the body part first and then one base64 part per file. Body text and
 * attachment bytes both go through Base64Lines, so every part ends with CRLF before the next
 * delimiter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Writes mail items as RFC 5322 / MIME (EML) files.
    /// </summary>
    public class MailManipulator
    {
        /// <summary>
        /// Writes p_objMail to p_strEmlPath: its headers, the body its BodyFormat names (plain,
        /// HTML, or RTF as plain text when there is no plain body), and each attachment as a
        /// base64 part. p_strAttPath is kept for callers; the attachments are read from their own
        /// paths. Returns true once the file is written.
        /// </summary>
        public bool convertEmailItemToEml(ref Mail p_objMail, string p_strEmlPath, string p_strAttPath)
        {
            StringBuilder objEml = new StringBuilder();
            AddHeader(objEml, "From", p_objMail.From);
            AddHeader(objEml, "To", Addresses(p_objMail.To));
            AddHeader(objEml, "Cc", Addresses(p_objMail.CC));
            AddHeader(objEml, "Bcc", Addresses(p_objMail.BCC));
            AddHeader(objEml, "Subject", Encode(p_objMail.Subject));
            // A ReceivedTime of DateTime.MinValue counts as unset, and the current local time is
            // used instead.
            DateTime dtSent = p_objMail.ReceivedTime == DateTime.MinValue ? DateTime.Now : p_objMail.ReceivedTime;
            // The "zzz" format gives an offset such as "+05:30"; removing the colon turns it into
            // "+0530", the form the Date header needs.
            AddHeader(objEml, "Date", dtSent.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + dtSent.ToString("zzz", CultureInfo.InvariantCulture).Replace(":", ""));
            AddHeader(objEml, "MIME-Version", "1.0");

            string strBodyPart = BodyPart(p_objMail);
            // Null attachments and attachments whose file is missing are dropped without an error.
            // If none remain, the message is written with a single body part and no multipart
            // wrapper.
            List<Attachment> lstFiles = p_objMail.Attachments == null ? new List<Attachment>() : p_objMail.Attachments.Where(a => a != null && File.Exists(a.PathName)).ToList();
            if (lstFiles.Count == 0)
            {
                objEml.Append(strBodyPart);
            }
            else
            {
                // "_" is not a base64 character and the GUID makes each boundary unique, so no
                // encoded line can match the delimiter.
                string strBoundary = "----=_Part_" + Guid.NewGuid().ToString("N");
                // The blank line after this Content-Type header ends the message's header block.
                objEml.Append("Content-Type: multipart/mixed; boundary=\"" + strBoundary + "\"\r\n\r\n");
                objEml.Append("--" + strBoundary + "\r\n" + strBodyPart);
                foreach (Attachment objAtt in lstFiles)
                {
                    string strName = Encode(Path.GetFileName(objAtt.PathName));
                    objEml.Append("--" + strBoundary + "\r\n");
                    objEml.Append("Content-Type: application/octet-stream; name=\"" + strName + "\"\r\n");
                    objEml.Append("Content-Disposition: attachment; filename=\"" + strName + "\"\r\n");
                    objEml.Append("Content-Transfer-Encoding: base64\r\n\r\n");
                    objEml.Append(Base64Lines(File.ReadAllBytes(objAtt.PathName)));
                }
                // The trailing "--" marks the closing delimiter, after the last attachment.
                objEml.Append("--" + strBoundary + "--\r\n");
            }
            File.WriteAllText(p_strEmlPath, objEml.ToString(), new UTF8Encoding(false));
            return true;
        }

        private static string BodyPart(Mail p_objMail)
        {
            string strType = "text/plain";
            string strBody = p_objMail.Body;
            if (p_objMail.BodyFormat == BodyFormatTyp.E_HTML)
            {
                strType = "text/html";
                strBody = p_objMail.HTMLBody;
            }
            else if (p_objMail.BodyFormat == BodyFormatTyp.E_RTF && strBody == null)
            {
                strBody = p_objMail.RTFBody;
            }
            // A null body becomes an empty part rather than an exception.
            return "Content-Type: " + strType + "; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n"
                + Base64Lines(Encoding.UTF8.GetBytes(strBody ?? ""));
        }

        private static void AddHeader(StringBuilder p_objEml, string p_strName, string p_strValue)
        {
            if (!string.IsNullOrEmpty(p_strValue))
                p_objEml.Append(p_strName + ": " + p_strValue + "\r\n");
        }

        /// <summary>
        /// Turns a ";"-separated recipient list into a header's ", "-separated one.
        /// </summary>
        private static string Addresses(string p_strList)
        {
            if (p_strList == null)
                return null;
            return string.Join(", ", p_strList.Split(';').Select(a => Encode(a.Trim())).Where(a => a.Length > 0));
        }

        /// <summary>
        /// RFC 2047 encoded word for text that is not plain ASCII.
        /// </summary>
        private static string Encode(string p_strText)
        {
            // Only printable ASCII (space through "~") passes unchanged. Text with any other
            // character, including a tab, is base64-encoded as a whole.
            if (p_strText == null || p_strText.All(c => c >= ' ' && c < 127))
                return p_strText;
            return "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strText)) + "?=";
        }

        private static string Base64Lines(byte[] p_arrData)
        {
            // InsertLineBreaks wraps the output at 76 characters. The final CRLF makes the next
            // delimiter start on its own line.
            return Convert.ToBase64String(p_arrData, Base64FormattingOptions.InsertLineBreaks) + "\r\n";
        }
    }
}
