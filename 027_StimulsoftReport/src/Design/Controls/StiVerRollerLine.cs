/*
 * Vertical ruler beside the designer's page view. DrawLine paints bands for the top margin, the
 * printable area and the bottom margin. It then highlights the current selection, or a marker at
 * the mouse, and draws tick marks and numbered labels from the top margin downward. Positions
 * follow the page view's scroll offset, so each scroll triggers a repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    internal class StiVerRollerLine : StiRollerLine
    {
        public virtual void OnScroll(object sender, ScrollEventArgs se)
        {
            this.Draw(null, Rectangle.Empty);
        }

        /// <summary>
        /// Y where numbering starts: the page view's top, moved down by 20 scaled units and by
        /// ScrollTop, plus the rounded top margin. For example, top 10, scale 1, ScrollTop -100 and
        /// margin 40 give 10 + 20 - 100 + 40 = -30.
        /// </summary>
        private int GetVerStartPos()
        {
            var rect = StiPageViewHelper.GetPageViewLocation(this.Page);
            rect.Y += (int)Math.Ceiling(20 * StiScaleUI.Y);
            rect.Y += this.PageView.ScrollTop;
            rect.Height--;
            return rect.Y + (int)Math.Round(StiPageViewHelper.GetPageViewMargins(this.Page).Top);
        }

        public override void DrawLine(Graphics g, Rectangle clipRect)
        {
            if (this.Page == null) return;

            // An empty clip means the whole control is repainted. A clip that misses the control
            // paints nothing.
            if (clipRect.IsEmpty)
                clipRect = this.ClientRectangle;
            else
            {
                if (!clipRect.IntersectsWith(this.ClientRectangle))
                    return;
            }

            g.SetClip(clipRect);
            using (var fontSmall = new Font("Arial", 6))
            {
                int startPos = this.GetVerStartPos();

                using (Brush brushWindowBackground = new SolidBrush(StiUX.DesignerWorkspaceBackground))
                {
                    g.FillRectangle(brushWindowBackground, clipRect);
                }

                var rectPageView = StiPageViewHelper.GetPageViewLocation(Page);
                rectPageView.Y += (int)Math.Ceiling(20 * StiScaleUI.Y);
                rectPageView.Y += PageView.ScrollTop;
                rectPageView.Height--;

                StiMargins margins = StiPageViewHelper.GetPageViewMargins(Page);

                // Three bands, each 14 scaled units wide at x = 3, cover the top margin, the area
                // between the margins and the bottom margin, each sized from the rounded margins.
                var rectLight1 = new Rectangle(3, rectPageView.Y,
                    (int)Math.Ceiling(14 * StiScaleUI.X), (int)Math.Round(margins.Top));

                var rectDark = new Rectangle(3, rectPageView.Y + (int)Math.Round(margins.Top),
                    (int)Math.Ceiling(14 * StiScaleUI.X), rectPageView.Height -
                    (int)Math.Round(margins.Top) - (int)Math.Round(margins.Bottom));

                var rectLight2 = new Rectangle(3, rectPageView.Bottom - (int)Math.Round(margins.Bottom),
                    (int)Math.Ceiling(14 * StiScaleUI.X), (int)Math.Round(margins.Bottom));

                // Moves the boundary between the middle and bottom bands down one pixel while the
                // bottom band keeps its bottom edge.
                rectDark.Height++;
                rectLight2.Y++;
                rectLight2.Height--;

                // Untouched copies keep the outer bounds for the outlines, and the originals
                // shrink to the pixels inside each outline. A 14 by 40 outline covers 15 by 41
                // pixels, and Inflate(-1,-1) followed by +1 gives a 13 by 39 fill that starts one
                // pixel in.
                var rect1 = rectLight1;
                var rect2 = rectDark;
                var rect3 = rectLight2;

                rectLight1.Inflate(-1, -1);
                rectDark.Inflate(-1, -1);
                rectLight2.Inflate(-1, -1);
                rectLight1.Width++; rectLight1.Height++;
                rectDark.Width++; rectDark.Height++;
                rectLight2.Width++; rectLight2.Height++;


                using (Brush brushLightBackground = new SolidBrush(StiUX.DesignerRulerLightBackground))
                using (Brush brushDarkBackground = new SolidBrush(StiUX.DesignerRulerDarkBackground))
                using (Pen penBorder = new Pen(StiUX.DesignerRulerBorder))
                {
                    g.FillRectangle(brushDarkBackground, rectLight1);
                    g.FillRectangle(brushDarkBackground, rectLight2);
                    g.FillRectangle(brushLightBackground, rectDark);

                    g.DrawRectangle(penBorder, rect1);
                    g.DrawRectangle(penBorder, rect3);
                    g.DrawRectangle(penBorder, rect2);
                }

                var rollerRect = this.GetRollerRect();

                // The selection fill is clipped to the middle band's columns. Saving and restoring
                // the graphics state brings back the outer clip for the ticks.
                var state = g.Save();
                using (Brush selectBrush = new SolidBrush(StiUX.DesignerRulerSelection))
                {
                    var clip = rectPageView;
                    clip.Y++;
                    clip.Height--;
                    clip.X = rectDark.X;
                    clip.Width = rectDark.Width;
                    g.SetClip(clip);
                    g.FillRectangle(selectBrush, rollerRect);
                }
                g.Restore(state);

                // Ten steps make one numbered unit: the first step of each cycle gets a label and
                // the fifth gets a half mark. With Factor 40 the step is 4 pixels, so labels fall
                // every 40 pixels. Below 50% zoom nothing is drawn, although the loop still runs.
                double step = Factor / 10;
                double pos = startPos;
                int ideltaPosLine = 0;
                int val = 0;
                while (pos < rectDark.Bottom)
                {
                    if (ideltaPosLine == 10)
                    {
                        ideltaPosLine = 0;
                    }

                    if (Page.Zoom >= 0.5f && ideltaPosLine == 5)
                    {
                        g.DrawLine(Pens.DimGray, rectDark.Left + 2, (float)pos, rectDark.Right - 3, (float)pos);
                    }
                    if (ideltaPosLine == 0)
                    {
                        if (Page.Zoom >= 0.5f)
                        {
                            // The 100-pixel box is centered on pos + 1, so the label sits on its
                            // tick. The label is drawn only where the box meets the clip.
                            var rectText = new Rectangle(rectDark.X, (int)(pos + 1 - 50), rectDark.Width, 100);

                            if (rectText.IntersectsWith(clipRect))
                            {
                                TextRenderer.DrawText(g, (val * this.RollerStep).ToString(), fontSmall, rectText, StiUX.DesignerRulerForeground, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                            }
                            val++;
                        }
                    }
                    pos += step;
                    ideltaPosLine++;
                }
            }
            g.ResetClip();
        }

        public override Rectangle GetRollerRect()
        {
            if (designer?.SelectTool?.Designer == null)
                return Rectangle.Empty;
            // A non-empty action rectangle is the current selection. It is converted to screen
            // coordinates, moved down 30 units scaled by the X factor, and offset by the vertical
            // scroll bar value.
            var selectRect = designer.SelectTool.GetActionRectangle();
            if (!selectRect.IsEmpty)
            {
                var selRect = StiConvert.RectangleToScreen(designer, selectRect);
                selRect.Y += (int)Math.Ceiling(30 * StiScaleUI.X);
                return new Rectangle(Left + (int)Math.Ceiling(2 * StiScaleUI.X),
                    selRect.Top - ((ScrollBarAdv)PageView.VScrollBar).Value,
                    (int)Math.Ceiling(14 * StiScaleUI.X), selRect.Height);
            }
            else
            {
                // Without a selection, a marker 5 scaled units tall starts one pixel above the
                // mouse's Y in this control's coordinates.
                int mousePos = this.PointToClient(Cursor.Position).Y;
                return new Rectangle(Left + (int)Math.Ceiling(2 * StiScaleUI.X), mousePos - 1,
                    (int)Math.Ceiling(14 * StiScaleUI.X), (int)Math.Ceiling(5 * StiScaleUI.Y));
            }
        }

        public override void DisposeRes()
        {
            this.Dispose();
            // Clearing designer after disposing makes GetRollerRect return an empty rectangle from
            // then on.
            this.designer = null;
        }

        public StiVerRollerLine(StiDesignerControl designer, StiPage page, StiPageViewControl pageView)
            : base(designer, page,
            pageView)
        {
            // Width is 20 scaled units rounded up, for example 30 pixels at X scale 1.5.
            Width = (int)Math.Ceiling(20 * StiScaleUI.X);
        }
    }
}
