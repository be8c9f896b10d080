/*
 * Decides whether report items are sent as attachments or links, based on their total size, and
 * what file name each attachment gets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using Stimulsoft.Report;


namespace Stimulsoft.Server
{
    public class StiEmailAttachmentHelper
    {
        #region Methods
        /// <summary>
        /// Adds up the stored sizes of each item's current version and returns Link as soon as the
        /// running total exceeds StiServerConfig.Smtp.MaxAttachmentSize; items without a version or
        /// a known size add nothing. With a limit of 10 and sizes 6 and 5, the total reaches 11 on
        /// the second item and Link is returned. A total exactly at the limit keeps the requested
        /// delivery.
        /// </summary>
        public static StiMessageAttachmentDelivery CheckRestrictionsForAttachmentDelivery(StiMessageAttachmentDelivery delivery, List<StiItem> items)
        {
            long summarySize = 0;
            foreach (var key in items.Select(item => item.Key))
            {
                var itemVersion = StiItemVersionExt.Get(key);
                if (itemVersion != null)
                {
                    var fileSize = StiItems.Resource.GetSize(itemVersion.Key);
                    if (fileSize != null)
                    {
                        summarySize += fileSize.Value;

                        if (summarySize > StiServerConfig.Smtp.MaxAttachmentSize)
                        {
                            return StiMessageAttachmentDelivery.Link;
                        }
                    }
                }
            }

            return delivery;
        }

        /// <summary>
        /// Appends the file extension unless the name already ends in it, compared without case.
        /// For example, "Sales.PDF" with extension "pdf" stays as it is, and "Sales" becomes
        /// "Sales.pdf".
        /// </summary>
        public static string GetAttachmentName(StiItem item)
        {
            if (item == null)
            {
                return null;
            }

            var extention = item.GetFileExtension();
            var extensionItem = Path.GetExtension(item.Name);
            if (extensionItem != null)
            {
                extensionItem = extensionItem.Replace(".", string.Empty);
                if (extention != null && extention.ToLowerInvariant() == extensionItem.ToLowerInvariant())
                {
                    return item.Name;
                }
            }

            if (string.IsNullOrEmpty(extention))
            {
                return item.Name;
            }

            return item.Name + "." + extention;
        }
        #endregion
    }
}
