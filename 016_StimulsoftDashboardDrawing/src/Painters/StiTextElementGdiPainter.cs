/*
 * Paints a dashboard text element. A StiTextElement whose Text passes
 * StiExpressionHelper.IsThisExpression is drawn through StiElementAtom.PaintElement, and any other
 * element goes to the base atom painter. IsDefined returns false, and the no-result and
 * not-defined states paint nothing.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Dashboard;
using System.Drawing;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiTextElementGdiPainter : StiAtomElementGdiPainter
    {
        #region StiElementGdiPainter.override
        /// <summary>
        /// The default background is white at alpha 150 out of 255, so it is partly see-through.
        /// </summary>
        public override Color DefaultBackgroundColor => Color.FromArgb(150, Color.White);
        
        public override void PaintAtom(Graphics g, RectangleD rect, IStiElement element)
        {
            var tag = element as Components.Text.StiTextElement;
            // The early return keeps the two paths exclusive, so an element is drawn either by the
            // base painter or by StiElementAtom, never by both.
            if (tag == null || !StiExpressionHelper.IsThisExpression(tag.Text))
            {
                base.PaintAtom(g, rect, element);
                return;
            }

            StiElementAtom.PaintElement(g, rect, element, null, false);
        }
        #endregion

        #region methods.override
        public override bool IsDefined(Stimulsoft.Report.Components.StiComponent component)
        {
            // Returns false for every component, whatever its state.
            return false;
        }

        public override void PaintNoResult(Graphics g, RectangleD rect, IStiElement element, double? zoom = null)
        {
            // Skip paint this state in the Text Element
        }

        public override void PaintNotDefined(Graphics g, RectangleF rect, IStiElement element, double? zoom = null)
        {
            // Skip paint this state in the Text Element
        }
        #endregion
    }
}
