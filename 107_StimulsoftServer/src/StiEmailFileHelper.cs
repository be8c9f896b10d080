/*
 * Formats the names and share links of report items as text and HTML anchors for e-mail content.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;

using Stimulsoft.Server.Objects;
using Stimulsoft.Report;


namespace Stimulsoft.Server
{
    public class StiEmailFileHelper
    {
        #region Methods
        /// <summary>
        /// Joins the names with ", ", as in "A.pdf, B". With Attachment delivery each name gets its
        /// extension through StiEmailAttachmentHelper.GetAttachmentName; otherwise the stored name
        /// is used.
        /// </summary>
        internal static string GetFileName(List<StiItem> attachmentItems, StiMessageAttachmentDelivery delivery)
        {
            var fileName = new StringBuilder();

            foreach (var item in attachmentItems)
            {
                var name = delivery == StiMessageAttachmentDelivery.Attachment ? StiEmailAttachmentHelper.GetAttachmentName(item) : item.Name;
                fileName = fileName.Length == 0
                    ? fileName.AppendFormat("{0}", name)
                    : fileName.AppendFormat(", {0}", name);
            }

            return fileName.ToString();
        }

        internal static string GetFileUrl(List<StiItem> attachmentItems)
        {
            var fileUrl = new StringBuilder();

            foreach (var item in attachmentItems)
            {
                // Gets the item's short key, generating one if needed, to build its share URL. The
                // resulting anchors are joined with no separator.
                var tinyKey = TinyKey.GetOrGenerateShortKeyFromFullKey(item.Key, StiTinyKeyDocType.ReportsItem);
                fileUrl = fileUrl.AppendFormat("{0}", GetLink(StiServerUrl.Share(tinyKey), item.Name));
            }

            return fileUrl.ToString();
        }

        internal static string GetLink(string url, string name)
        {
            // Both the URL and the name are HTML-encoded, so quotes and angle brackets in them are
            // escaped inside the anchor.
            return string.Format("<a class=\"button\" href=\"{0}\">{1}</a>", WebUtility.HtmlEncode(url), WebUtility.HtmlEncode(name));
        }
        #endregion
    }
}
