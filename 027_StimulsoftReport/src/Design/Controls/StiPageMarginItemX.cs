/*
 * A menu button item that draws three stacked rows of text: a bold Title, then Text, then
 * Description. Each row is one font line tall plus a small scaled gap. Its menu height is fixed at
 * 60 whatever is assigned, and it draws no text at all when placed on a vertical bar.
 */
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Color = System.Drawing.Color;
using SystemIcons = System.Drawing.SystemIcons;
using Rectangle = System.Drawing.Rectangle;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;

using ToolboxItem = System.ComponentModel.ToolboxItemAttribute;
using DefaultValue = System.ComponentModel.DefaultValueAttribute;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;
using DesignerSerializationVisibilityAttribute = System.ComponentModel.DesignerSerializationVisibilityAttribute;
using TextFormatFlags = System.Windows.Forms.TextFormatFlags;
using ContentAlignment = System.Drawing.ContentAlignment;
using TextRenderer = System.Windows.Forms.TextRenderer;

using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Rendering;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiPageMarginItemX : StiButtonItemX
	{
        #region Properties
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Title { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int MinimumHeightOnMenu
        {
            get
            {
                // The setter is empty, so assignments are ignored and 60 is returned every time.
                return 60;
            }
            set
            { }
        }
        #endregion

        #region Methods
        protected override void PaintText(ItemPaintArgs e)
        {
            // On a vertical bar this override draws nothing, not even the Title.
            if (this.IsOnVerticalBar)
                return;

            var graphics = e.Graphics;

            // Left and Right map to middle-left and middle-right; any other TextAlignment value
            // stays centred.
            ContentAlignment alignment = ContentAlignment.MiddleCenter;
            if (this.TextAlignment == eButtonTextAlignment.Left)
                alignment = ContentAlignment.MiddleLeft;
            else if (this.TextAlignment == eButtonTextAlignment.Right)
                alignment = ContentAlignment.MiddleRight;

            var color = this.GetForegroundColor();
            var flags = StiButtonHelper.GetTextWordWrapping(true) | 
                        StiButtonHelper.GetTextAlign(alignment);

            var font = this.GetFont(e);

            var textRect = this.GetTextRect();
            // Every row uses this height. If the font's line height is 13 and I4 is 4, the rows
            // start at Y, Y + 17 and Y + 34.
            var height = (int)font.GetHeight() + StiScaleUI.I4;

            // Widens the rectangle beyond what GetTextRect returns, so lines can run further right
            // before they wrap.
            textRect.Width += StiScaleUI.I20;

            // The bold font is created from the item's font and disposed by the using block; the
            // other two rows use GetFont directly.
            using (var titleFont = new Font(font.Name, font.Size, FontStyle.Bold))
            {
                // Height is set once and only Y moves afterwards, so all three rows get the same
                // size and spacing.
                textRect.Height = height;
                TextRenderer.DrawText(graphics, this.Title, titleFont, textRect, color, flags);

                textRect.Y += height;
                TextRenderer.DrawText(graphics, this.Text, this.GetFont(e), textRect, color, flags);

                textRect.Y += height;
                TextRenderer.DrawText(graphics, this.Description, this.GetFont(e), textRect, color, flags);
            }
        }
        #endregion
    }
}
