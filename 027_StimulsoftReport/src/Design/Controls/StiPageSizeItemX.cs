/*
 * A menu button item that draws two stacked rows of text, a bold Title above the usual Text. Each
 * row has a fixed scaled height of I15 rather than one based on the font. Like the margin item, it
 * draws no text when placed on a vertical bar.
 */
using ToolboxItem = System.ComponentModel.ToolboxItemAttribute;
using DefaultValue = System.ComponentModel.DefaultValueAttribute;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;
using DesignerSerializationVisibilityAttribute = System.ComponentModel.DesignerSerializationVisibilityAttribute;
using Color = System.Drawing.Color;
using ContentAlignment = System.Drawing.ContentAlignment;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size; 
using SystemIcons = System.Drawing.SystemIcons;
using CheckState = System.Windows.Forms.CheckState;
using Control = System.Windows.Forms.Control;
using MouseButtons = System.Windows.Forms.MouseButtons;
using TextFormatFlags = System.Windows.Forms.TextFormatFlags;
using SelectionMode = System.Windows.Forms.SelectionMode;
using BorderStyle = System.Windows.Forms.BorderStyle;
using TextRenderer = System.Windows.Forms.TextRenderer;

using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Rendering;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiPageSizeItemX : StiButtonItemX
    {
        #region Properties
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Title { get; set; }
        #endregion

        #region Methods
        protected override void PaintText(ItemPaintArgs e)
        {
            // Items on a vertical bar skip all text drawing.
            if (this.IsOnVerticalBar)
                return;

            var graphics = e.Graphics;

            // Left and Right map to middle-left and middle-right; every other TextAlignment value
            // keeps the text centred.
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

            // The extra scaled width lets longer Title or Text lines extend past GetTextRect
            // before wrapping.
            textRect.Width += StiScaleUI.I20;

            // Only the Title uses this bold font, which the using block disposes; Text is drawn
            // with the item's normal font.
            using (var titleFont = new Font(font.Name, font.Size, FontStyle.Bold))
            {
                // The rows have a fixed height that ignores the font size. If I15 is 15, Title is
                // drawn at Y and Text at Y + 15.
                textRect.Height = StiScaleUI.I15;
                TextRenderer.DrawText(graphics, this.Title, titleFont, textRect, color, flags);

                textRect.Y += StiScaleUI.I15;
                TextRenderer.DrawText(graphics, this.Text, this.GetFont(e), textRect, color, flags);
            }
        }
        #endregion
    }
}
