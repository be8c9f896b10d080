/*
 * Wraps a thumbnail's bytes with a size type and an item-image flag. The constructors fill Content
 * from raw bytes, a StiPage or an Image, and the two getters decode Content again on every call
 * without caching.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System;
using System.Drawing;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportThumbnail
    {
        #region Properties
        public StiThumbnailType Type { get; set; }
        public bool IsItemImage { get; set; }
        public byte[] Content { get; set; }
        #endregion

        #region Methods
        public StiPage GetPage()
        {
            // Reads Content through the same StiReportPageHelper the StiPage constructor writes
            // with, so it fits content produced that way.
            return StiReportPageHelper.Load(this.Content);
        }

        public Image GetImage()
        {
            return StiImageConverter.BytesToImage(this.Content, 200, 200, true, false);
        }
        #endregion

        #region Ctors
        public StiReportThumbnail()
        {
            this.Type = StiThumbnailType.Big;
        }

        public StiReportThumbnail(byte[] content, bool isItemImage = false)
        {
            this.Type = StiThumbnailType.Big;
            this.Content = content;
            this.IsItemImage = isItemImage;
        }

        public StiReportThumbnail(StiPage page)
        {
            this.Type = StiThumbnailType.Big;
            this.Content = StiReportPageHelper.Save(page);
        }

        public StiReportThumbnail(Image image)
        {
            // Only the Image constructor marks the thumbnail Small; every other constructor sets
            // Big.
            this.Type = StiThumbnailType.Small;
            this.Content = StiImageConverter.ImageToBytes(image, false);
        }
        #endregion
    }
}
