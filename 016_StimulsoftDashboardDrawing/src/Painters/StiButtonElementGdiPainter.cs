/*
 * Paints button dashboard elements: background, border, an optional icon and text, using a visual
 * state chosen from the focus and checked flags. PaintContent saves the graphics state, clips and
 * catches errors, then calls PaintButtonContent, which works out the state and scale and passes
 * them to PaintButtonContentInternal. The static PaintButton lets a caller give the state, checked
 * flag and scale directly. It draws the background and border, shrinks the rectangle by the border
 * and the padding, and then uses the same internal content routine. CalculateRectangles splits the
 * content area between the icon and the text according to the icon alignment.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Visuals;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Helpers;
using System;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiButtonElementGdiPainter : StiControlElementGdiPainter
    {
        public override void PaintContent(System.Drawing.Graphics g, RectangleD rect, IStiElement element)
        {
            StiErrorStack.SetOk(element.GetKey());
            GraphicsState state = g.Save();
            try
            {
                // Intersect combines this rectangle with any clip the caller already set, so the
                // button stays inside both.
                g.SetClip(rect.ToRectangleF(), System.Drawing.Drawing2D.CombineMode.Intersect);
                rect = ApplyCornerRadiusAndSetClip(g, rect, element);

                PaintButtonContent(g, rect, element);
            }
            catch (Exception e)
            {
                StiErrorStack.SetError(element.GetKey(), e.Message);
                PaintError(g, rect.ToRectangleF(), element);
            }
            finally
            {
                g.Restore(state);
            }
        }

        public static void PaintButton(System.Drawing.Graphics g, RectangleD rect, IStiElement element, StiButtonVisualState state, bool isChecked, float scale = 1f)
        {
            // An instance is created because PaintButtonContentInternal is an instance method.
            var p = new StiButtonElementGdiPainter();
            // Assumes the element is a StiButtonElement; its properties are read directly on the
            // next lines.
            var button = element as StiButtonElement;
            var isEnabled = button.IsEnabled;

            StiRoundedBackgroundGdiPainter.PaintBackground(g, rect.ToRectangleF(),
                state.Border, button.CornerRadius, state.Brush, button.ShapeType, button.IsEnabled, scale);

            StiRoundedBorderGdiPainter.PaintBorder(g, rect.ToRectangleF(),
                state.Border, button.CornerRadius, button.ShapeType, scale, button.IsDesigning, true);

            // Content is laid out inside the border and then inside the padding, both scaled by
            // the given factor, so the icon and text do not overlap the border.
            var borderRect = StiBorderElementHelper.GetBorderContentRect(rect, element, true, scale);

            rect = StiPaddingHelper.ApplyPadding(element, borderRect, scale);

            p.PaintButtonContentInternal(g, rect, state, button, isEnabled, isChecked, scale);
        }

        private StiButtonVisualState GetVisualState(IStiElement element)
        {
            var button = element as StiButtonElement;

            // Focus in the in-place title editor is checked first, so a focused button that is
            // also checked draws with the hovered state.
            if (StiInplaceEditorTitleElement.IsComponentFocused(button)) return StiButtonVisualStatesHelper.GetHovered(button);
            if (button.IsChecked) return StiButtonVisualStatesHelper.GetChecked(button);

            return StiButtonVisualStatesHelper.GetDefault(button);
        }

        public override void PaintBackground(System.Drawing.Graphics g, RectangleD rect, IStiElement element)
        {
            var button = element as StiButtonElement;
            var state = GetVisualState(element);
            var scale = (float)StiElementScale.Factor(element);

            StiRoundedBackgroundGdiPainter.PaintBackground(g, rect.ToRectangleF(),
                state.Border, button.CornerRadius, state.Brush, button.ShapeType, button.IsEnabled, scale);
        }

        /// <summary>
        /// Uses the same content path as an enabled button; button.IsEnabled is passed on to the
        /// icon drawing inside PaintButtonContent.
        /// </summary>
        public override void PaintNotEnabled(System.Drawing.Graphics g, System.Drawing.RectangleF rect, IStiElement element, double? zoom = null)
        {
            var button = element as StiButtonElement;
            PaintButtonContent(g, RectangleD.CreateFromRectangle(rect), button);
        }

        private void PaintButtonContent(System.Drawing.Graphics g, RectangleD rect, IStiElement element)
        {
            var button = element as StiButtonElement;
            var state = GetVisualState(element);
            var scale = (float)StiElementScale.Factor(element);

            PaintButtonContentInternal(g, rect, state, button, button.IsEnabled, button.IsChecked, scale);
        }

        private void PaintButtonContentInternal(System.Drawing.Graphics g, RectangleD rect, StiButtonVisualState state, StiButtonElement button, bool isEnabled, bool isChecked, float scale = 1f)
        {
            var textRect = rect.ToRectangleF();
            var iconRect = rect.ToRectangleF();
            // A Default button uses the single icon; any other type picks the checked or unchecked
            // icon from the current checked flag.
            var icon = state.IconSet.Icon;

            if (button.Type != StiButtonType.Default)
                icon = isChecked ? state.IconSet.CheckedIcon : state.IconSet.UncheckedIcon;

            // Icon layout runs only when there is an alignment and an icon; otherwise textRect
            // stays as the whole rectangle.
            if (button.IconAlignment != StiIconAlignment.None && icon != null)
            {
                // The icon box side is 32 times the element scale, converted to an integer by
                // StiScale.I.
                CalculateRectangles(rect.ToRectangleF(), button.IconAlignment, ref textRect, ref iconRect, StiScale.I(32f * scale));

                // An empty rectangle means CalculateRectangles found the area too small, so the
                // icon is skipped and the text keeps the full rectangle.
                if (iconRect != System.Drawing.RectangleF.Empty)
                    StiButtonDrawing.PaintIcon(g, iconRect, state, icon.Value, isEnabled, scale);
            }

            // With Background alignment the icon fills the whole rectangle and no text is drawn.
            if (button.IconAlignment != StiIconAlignment.Background)
            {
                // On a circle-shaped button the text area is reduced to a rectangle that fits
                // inside the circle.
                if (button.ShapeType == StiButtonShapeType.Circle)
                    textRect = StiRoundedBorderGdiPainter.FitRectangleInCircle(textRect);

                StiButtonDrawing.PaintText(g, textRect, state, button, scale);
            }
        }

        /// <summary>
        /// Splits rect into icon and text areas. Example: for a 100x40 rect, size 32 and Left
        /// alignment, iconRect is (X, Y, 32, 40) and textRect is (X+32, Y, 68, 40). The icon is
        /// dropped when half its size is larger than the width or the height: a height of 15 gives
        /// 16 &gt; 15, so iconRect becomes Empty and textRect is left unchanged. Background
        /// alignment skips this size check.
        /// </summary>
        private static void CalculateRectangles(System.Drawing.RectangleF rect, StiIconAlignment iconAlignment, ref System.Drawing.RectangleF textRect, ref System.Drawing.RectangleF iconRect, int size)
        {
            System.Drawing.SizeF iconSize = new System.Drawing.SizeF(size, size);

            if (iconAlignment != StiIconAlignment.Background)
            {
                if (iconSize.Width * 0.5 > rect.Width || iconSize.Height * 0.5 > rect.Height)
                {
                    iconRect = System.Drawing.RectangleF.Empty;
                    return;
                }
            }

            switch (iconAlignment)
            {
                case StiIconAlignment.Left:
                    {
                        iconRect = new System.Drawing.RectangleF(rect.X, rect.Y, iconSize.Width, rect.Height);
                        textRect = new System.Drawing.RectangleF(iconRect.Right, rect.Y, rect.Width - iconRect.Width, rect.Height);
                        break;
                    }
                case StiIconAlignment.Right:
                    {
                        iconRect = new System.Drawing.RectangleF(rect.Right - iconSize.Width, rect.Y, iconSize.Width, rect.Height);
                        textRect = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width - iconRect.Width, rect.Height);
                        break;
                    }
                case StiIconAlignment.Top:
                    {
                        iconRect = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, iconSize.Height);
                        textRect = new System.Drawing.RectangleF(rect.X, iconRect.Bottom, rect.Width, rect.Height - iconSize.Height);
                        break;
                    }
                case StiIconAlignment.Bottom:
                    {
                        iconRect = new System.Drawing.RectangleF(rect.X, rect.Bottom - iconSize.Height, rect.Width, iconSize.Height);
                        textRect = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height - iconSize.Height);
                        break;
                    }
                // textRect is not assigned here, so it keeps the full rectangle the caller passed
                // in.
                case StiIconAlignment.Background:
                    {
                        iconRect = rect;
                        break;
                    }
            }
        }
    }
}
