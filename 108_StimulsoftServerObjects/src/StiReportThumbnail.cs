/*
 * Holds thumbnail bytes tagged Big or Small. Big content comes from raw bytes or a saved StiPage.
 * Small content comes from an Image. GetPage and GetImage decode Content without checking Type.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using System;
using System.Drawing;
namespace Stimulsoft.Server.Objects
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
            return StiReportPageHelper.Load(Content);
        }

        public Image GetImage()
        {
            return StiImageConverter.BytesToImage(Content, 200, 200, true);
        }
        #endregion

        #region Constructors
        public StiReportThumbnail()
        {
            Type = StiThumbnailType.Big;
        }

        /// <summary>
        /// Byte content is always tagged Big, even when isItemImage is true.
        /// </summary>
        public StiReportThumbnail(byte[] content, bool isItemImage = false)
        {
            Type = StiThumbnailType.Big;
            Content = content;
            IsItemImage = isItemImage;
        }

        public StiReportThumbnail(StiPage page)
        {
            Type = StiThumbnailType.Big;
            // Save is called with its default second argument, unlike StiReportPage, which passes
            // true.
            Content = StiReportPageHelper.Save(page);
        }

        public StiReportThumbnail(Image image)
        {
            // Only this constructor tags content as Small.
            Type = StiThumbnailType.Small;
            Content = StiImageConverter.ImageToBytes(image);
        }
        #endregion
    }
}
