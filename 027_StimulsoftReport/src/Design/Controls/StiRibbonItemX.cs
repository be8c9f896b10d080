/*
 * A base ribbon button that paints on the ribbon control color and chooses its image by the size
 * of the scaled image rectangle.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using System.Drawing;
using System.ComponentModel;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiRibbonItemX : StiButtonItemX
    {
        #region Methods.Override
        protected override Color GetSurfaceColor()
        {
            return StiUX.RibbonControl;
        }

        protected override Image GetImage()
        {
            var imageRect = GetImageRect();
            // ImageSmall is used when the image rectangle is exactly 16 by 16 at the current scale
            // and a small image exists. Otherwise Image is returned, and it may be null.
            if (imageRect.Width == StiScale2.XXI(16) && imageRect.Height == StiScale2.YYI(16) && ImageSmall != null)
            {
                return ImageSmall;
            }
            return Image;
        }

        protected override Rectangle GetImageRect()
        {
            // An item with no Image reserves no image area. StiPenStyleItem is the exception,
            // because it draws its line sample in PaintImage instead of an image.
            if (Image == null && !(this is StiPenStyleItem))
            {
                return Rectangle.Empty;
            }
            return base.GetImageRect();
        }
        #endregion

        #region Consrtuctors
        public StiRibbonItemX()
        {
        }

        public StiRibbonItemX(string text) : base(text)
        {
        }
        #endregion Consrtuctors
    }
}
