using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// The horizontal ruler above the page view: the left margin, the printable width and the right margin of the
    /// page with a scale in the unit of the report, and the place of the selection or the mouse.
    /// </summary>
    [ToolboxItem(false)]
    internal class StiHorRollerLine : StiRollerLine
    {
        /// <summary>
        /// Any scroll redraws the whole ruler.
        /// </summary>
        public virtual void OnScroll(object sender, ScrollEventArgs se)
        {
            this.Draw(null, Rectangle.Empty);
        }

        /// <summary>
        /// Ruler X of the left margin: the page location, the 20-unit offset of the vertical ruler, the scroll
        /// position and the left margin. The numbered scale starts here.
        /// </summary>
        private int GetHorStartPos()
        {
            var rect = StiPageViewHelper.GetPageViewLocation(this.Page);
            rect.X += (int)Math.Ceiling(20 * StiScaleUI.X);
            rect.X += this.PageView.ScrollLeft;
            rect.Width--;
            return rect.X + (int)Math.Round(StiPageViewHelper.GetPageViewMargins(this.Page).Left);
        }

        public override void DrawLine(Graphics g, Rectangle clipRect)
        {
            if (this.Page == null) return;

            if (clipRect.IsEmpty)
                clipRect = this.ClientRectangle;
            else if (!clipRect.IntersectsWith(this.ClientRectangle))
                return;

            g.SetClip(clipRect);
            using (var fontSmall = new Font("Arial", 6))
            {
                int startPos = this.GetHorStartPos();

                using (Brush brushWindowBackground = new SolidBrush(StiUX.DesignerWorkspaceBackground))
                {
                    g.FillRectangle(brushWindowBackground, clipRect);
                }

                var rectPageView = StiPageViewHelper.GetPageViewLocation(Page);
                rectPageView.X += (int)Math.Ceiling(20 * StiScaleUI.X);
                rectPageView.X += PageView.ScrollLeft;
                rectPageView.Width--;

                StiMargins margins = StiPageViewHelper.GetPageViewMargins(Page);

                // Three bands: left margin, printable area and right margin, each 14 scaled units high at y = 3.
                var rectLight1 = new Rectangle(rectPageView.X, 3,
                    (int)Math.Round(margins.Left), (int)Math.Ceiling(14 * StiScaleUI.Y));

                var rectDark = new Rectangle(rectPageView.X + (int)Math.Round(margins.Left), 3,
                    rectPageView.Width - (int)Math.Round(margins.Left) - (int)Math.Round(margins.Right),
                    (int)Math.Ceiling(14 * StiScaleUI.Y));

                var rectLight2 = new Rectangle(rectPageView.Right - (int)Math.Round(margins.Right), 3,
                    (int)Math.Round(margins.Right), (int)Math.Ceiling(14 * StiScaleUI.Y));

                rectDark.Width++;
                rectLight2.X++;
                rectLight2.Width--;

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

                var state = g.Save();
                using (Brush selectBrush = new SolidBrush(StiUX.DesignerRulerSelection))
                {
                    var clip = rectPageView;
                    clip.X++;
                    clip.Width--;
                    clip.Y = rectDark.Y;
                    clip.Height = rectDark.Height;
                    g.SetClip(clip);
                    g.FillRectangle(selectBrush, rollerRect);
                }
                g.Restore(state);

                // Factor / 10 is the spacing of one division; a number every ten divisions, a middle tick at the fifth.
                double step = Factor / 10;
                double pos = startPos;
                int ideltaPosLine = 0;
                int val = 0;
                while (pos < rectDark.Right)
                {
                    if (ideltaPosLine == 10)
                        ideltaPosLine = 0;

                    if (Page.Zoom >= 0.5f && ideltaPosLine == 5)
                        g.DrawLine(Pens.DimGray, (float)pos, rectDark.Top + 2, (float)pos, rectDark.Bottom - 3);

                    if (ideltaPosLine == 0 && Page.Zoom >= 0.5f)
                    {
                        var rectText = new Rectangle((int)(pos + 1 - 50), rectDark.Y, 100, rectDark.Height);
                        if (rectText.IntersectsWith(clipRect))
                            TextRenderer.DrawText(g, (val * this.RollerStep).ToString(), fontSmall, rectText, StiUX.DesignerRulerForeground, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        val++;
                    }
                    pos += step;
                    ideltaPosLine++;
                }
            }
            g.ResetClip();
        }

        /// <summary>
        /// Empty when there is no designer select tool. With a selection, the highlight spans the selection's
        /// width; otherwise a small marker follows the cursor.
        /// </summary>
        public override Rectangle GetRollerRect()
        {
            if (designer?.SelectTool?.Designer == null)
                return Rectangle.Empty;
            var selectRect = designer.SelectTool.GetActionRectangle();
            if (!selectRect.IsEmpty)
            {
                var selRect = StiConvert.RectangleToScreen(designer, selectRect);
                selRect.X += (int)Math.Ceiling(20 * StiScaleUI.X);
                return new Rectangle(selRect.Left - PageView.HScrollBar.Value,
                    Top + (int)Math.Ceiling(2 * StiScaleUI.Y),
                    selRect.Width, (int)Math.Ceiling(14 * StiScaleUI.Y));
            }
            else
            {
                int mousePos = this.PointToClient(Cursor.Position).X;
                return new Rectangle(mousePos - 1, Top + (int)Math.Ceiling(2 * StiScaleUI.Y),
                    (int)Math.Ceiling(5 * StiScaleUI.X), (int)Math.Ceiling(14 * StiScaleUI.Y));
            }
        }

        public override void DisposeRes()
        {
            this.Dispose();
            this.designer = null;
        }

        public StiHorRollerLine(StiDesignerControl designer, StiPage page, StiPageViewControl pageView)
            : base(designer, page, pageView)
        {
            Height = (int)Math.Ceiling(20 * StiScaleUI.Y);
        }
    }
}
