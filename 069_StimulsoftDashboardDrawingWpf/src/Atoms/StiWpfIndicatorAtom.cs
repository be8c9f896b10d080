/*
 * Draws an indicator dashboard element with WPF. Render builds the indicator iterations from the
 * element and its data table, then creates one visual from them and keeps it. Paint draws that
 * visual into the atom's location, and GetContentRectangle asks the same visual for its content
 * area. Until Render has produced iterations, Paint draws nothing and GetContentRectangle returns
 * the given rectangle.
 */
using System.Collections.Generic;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visuals.Indicator;
using System.Linq;
using System.Windows.Media;
using System.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms
{
    public class StiWpfIndicatorAtom : StiWpfElementAtom
    {
        #region Fields
        /// <summary>
        /// Built by Render from the current iterations and reused by Paint and GetContentRectangle;
        /// null until Render runs.
        /// </summary>
        private StiIndicatorVisual visual;
        #endregion

        #region Properties
        internal List<StiIndicatorIteration> Iterations { get; set; }

        protected StiIndicatorElement IndicatorElement
        {
            get
            {
                return Element as StiIndicatorElement;
            }
        }
        #endregion

        #region Methods
        public override void Paint(DrawingContext dc)
        {
            // No iterations, either because Render has not run or because the builder produced
            // none, means nothing is drawn.
            if (Iterations == null || !Iterations.Any())
                return;

            StiWpfVisualHelper.Draw(this.visual, dc, Location.ToRectangleF());
        }

        public override void Render()
        {
            this.Iterations = new StiIndicatorElementBuilder().Render(IndicatorElement, DataTable).ToList();
            // The visual gets its own list copy of the iterations, built from the same element.
            this.visual = new StiIndicatorVisual(this.IndicatorElement, Iterations.ToList());
        }

        public RectangleF GetContentRectangle(RectangleD rect)
        {
            // Without iterations or a visual there is no content area to measure, so the whole
            // rectangle is returned as floats.
            if (Iterations == null || !Iterations.Any() || visual == null)
                return rect.ToRectangleF();

            return this.visual.GetContentRectangle(rect.ToRectangleF());
        }
        #endregion

        public StiWpfIndicatorAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
