/*
 * Exports a dashboard button element into a target panel as up to two text components, one drawing
 * a font icon and one carrying the label. Render takes a visual state from GetVisualState and
 * chooses an icon from that state's icon set. CalculateRectangles then splits the element
 * rectangle between the icon and the label. No icon is drawn when alignment is None, no icon is
 * set, or the rectangle is too small. No label is drawn when the alignment is Fill.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Export.Tools;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Dashboard.Export.Tools
{
    public class StiButtonElementExportTool : StiElementExportTool
    {
        public override void Render(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            var buttonElement = element as StiButtonElement;
            var visualState = GetVisualState(element);

            // This element scale sizes the icon slot, the icon font and the label font.
            var scale = (float)StiElementScale.Factor(element);

            // Both rectangles start as the full rectangle, so the label keeps the whole area
            // whenever CalculateRectangles places no icon.
            var iconRect = rect;
            var textRect = rect;

            StiFontIcons? icon = visualState.IconSet.Icon;
            // For any type other than Default, the checked or unchecked icon replaces the plain
            // icon, based on IsChecked.
            if (buttonElement.Type != StiButtonType.Default)
            {
                icon = buttonElement.IsChecked
                    ? visualState.IconSet.CheckedIcon
                    : visualState.IconSet.UncheckedIcon;
            }

            if (buttonElement.IconAlignment != StiIconAlignment.None && icon.HasValue)
            {
                // The icon slot is 32 units times the element scale, passed through StiScale.I.
                // Left and Right alignments use it as a width; Top and Bottom use it as a height.
                CalculateRectangles(rect, buttonElement.IconAlignment, ref textRect, ref iconRect, StiScale.I(32 * scale));

                // An empty rectangle means the area was too small for the icon, so no icon
                // component is added.
                if (iconRect != RectangleD.Empty)
                {
                    var iconBrush = buttonElement.IsEnabled ? visualState.IconBrush : new StiSolidBrush(Color.LightGray);

                    var fontFamily = StiFontIconsHelper.GetFontFamilyIcons();

                    if (!buttonElement.IsEnabled)
                    {
                        iconBrush = new StiSolidBrush(Color.LightGray);
                    }

                    // The icon glyph is drawn with the icon font family at 8 × scale ×
                    // StiScale.Factor × 2. For example, a scale of 1 and a factor of 1 give 16
                    // points.
                    var text = new StiText(iconRect)
                    {
                        Name = element.Name + "_Content_Icon",
                        VertAlignment = StiVertAlignment.Center,
                        HorAlignment = StiTextHorAlignment.Center,
                        Text = StiFontIconsHelper.GetContent(icon),
                        TextBrush = iconBrush,
                        Font = new System.Drawing.Font(fontFamily, (float)(8f * scale * StiScale.Factor * 2)),
                    };

                    destination.Components.Add(text);
                }
            }

            // Fill gives the whole rectangle to the icon, so no label is added.
            if (buttonElement.IconAlignment != StiIconAlignment.Fill)
            {
                // The parsed result becomes the label text, which is rendered with HTML tags
                // allowed.
                var icons = StiReportParser.Parse(buttonElement.Text, buttonElement, false, null, true, false);

                float fontSize = visualState.Font.Size * scale;

                var isWidthAlignment = buttonElement.HorAlignment == StiTextHorAlignment.Width;
                // Width (justified) alignment forces word wrap on, even when the element's
                // WordWrap is off.
                var wordWrap = isWidthAlignment || buttonElement.WordWrap;

                var text = new StiText(textRect)
                {
                    Name = element.Name + "_Content",
                    AllowHtmlTags = true,
                    VertAlignment = buttonElement.VertAlignment,
                    HorAlignment = buttonElement.HorAlignment,
                    Text = icons,
                    TextBrush = visualState.TextBrush,
                    WordWrap = wordWrap,
                    Font = StiFontUtils.ChangeFontSize(visualState.Font, fontSize),
                };

                destination.Components.Add(text);
            }
        }

        /// <summary>
        /// Focus takes priority over the checked state, so a focused checked button uses the
        /// hovered style.
        /// </summary>
        private StiButtonVisualState GetVisualState(IStiElement element)
        {
            var buttonElement = element as StiButtonElement;

            if (StiInplaceEditorTitleElement.IsComponentFocused(buttonElement))
            {
                return StiButtonVisualStatesHelper.GetHovered(buttonElement);
            }
            else if (buttonElement.IsChecked)
            {
                return StiButtonVisualStatesHelper.GetChecked(buttonElement);
            }
            else
            {
                return StiButtonVisualStatesHelper.GetDefault(buttonElement);
            }
        }

        /// <summary>
        /// Splits rect into an icon part and a text part by alignment. For example, Left with rect
        /// (0,0,100,40) and size 32 gives an icon of (0,0,32,40) and text of (32,0,68,40).
        /// </summary>
        private static void CalculateRectangles(RectangleD rect, StiIconAlignment iconAlignment, ref RectangleD textRect,
            ref RectangleD iconRect, int size)
        {
            // If we have too small rect, we should not add Icon into such rect
            var sizeF = new SizeF(size, size);
            if (iconAlignment != StiIconAlignment.Fill)
            {
                // Any alignment except Fill is rejected when half the icon size exceeds the width
                // or height. For example, size 32 against a width of 15 gives 16 > 15, so the icon
                // rectangle becomes Empty.
                if (sizeF.Width * 0.5 > rect.Width || sizeF.Height * 0.5 > rect.Height)
                {
                    iconRect = RectangleD.Empty;
                    return;
                }
            }


            if (iconAlignment == StiIconAlignment.Left)
            {
                iconRect = new RectangleD(rect.X, rect.Y, sizeF.Width, rect.Height);
                textRect = new RectangleD(iconRect.Right, rect.Y, rect.Width - iconRect.Width, rect.Height);
            }
            else if (iconAlignment == StiIconAlignment.Right)
            {
                iconRect = new RectangleD(rect.Right - sizeF.Width, rect.Y, sizeF.Width, rect.Height);
                textRect = new RectangleD(rect.X, rect.Y, rect.Width - iconRect.Width, rect.Height);
            }
            else if (iconAlignment == StiIconAlignment.Top)
            {
                iconRect = new RectangleD(rect.X, rect.Y, rect.Width, sizeF.Height);
                textRect = new RectangleD(rect.X, iconRect.Bottom, rect.Width, rect.Height - sizeF.Height);
            }
            else if (iconAlignment == StiIconAlignment.Bottom)
            {
                iconRect = new RectangleD(rect.X, rect.Bottom - sizeF.Height, rect.Width, sizeF.Height);
                textRect = new RectangleD(rect.X, rect.Y, rect.Width, rect.Height - sizeF.Height);
            }
            else if (iconAlignment == StiIconAlignment.Fill)
            {
                // Only iconRect changes here; textRect keeps its incoming value, and Render adds
                // no label for Fill.
                iconRect = rect;
            }
        }
    }
}
