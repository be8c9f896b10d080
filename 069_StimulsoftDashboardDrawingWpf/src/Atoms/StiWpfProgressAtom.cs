/*
 * Draws a progress dashboard element with WPF. Render stores the iterations built by
 * StiProgressElementBuilder from the element and data table. Paint creates a fresh visual from
 * those iterations on each call and draws it into the atom's location. GetContentRectangle ignores
 * the stored iterations: it builds its own from the data table, splits the rectangle into one
 * location rectangle per iteration and returns their combined rectangle.
 */
using Stimulsoft.Base.Drawing;
using System.Collections.Generic;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visuals.Progress;
using Stimulsoft.Dashboard.Visuals.Progress.Helpers;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using System.Linq;
using System.Windows.Media;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms
{
    public class StiWpfProgressAtom : StiWpfElementAtom
    {
        #region Properties
        internal List<StiProgressIteration> Iterations { get; set; }

        protected StiProgressElement ProgressElement
        {
            get
            {
                return Element as StiProgressElement;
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

            // No visual is kept between calls, so every Paint rebuilds it from the current
            // iterations.
            var visual = StiProgressVisualCreator.CreateProgressVisual(this.ProgressElement, Iterations.ToList());
            StiWpfVisualHelper.Draw(visual, dc, this.Location.ToRectangleF());
        }

        public override void Render()
        {
            this.Iterations = new StiProgressElementBuilder().Render(this.ProgressElement, this.DataTable).ToList();
        }

        public System.Drawing.RectangleF GetContentRectangle(RectangleD rect, IStiElement element)
        {
            // Without a data table there is nothing to lay out, so the input rectangle is returned
            // as floats.
            if (DataTable == null)
                return rect.ToRectangleF();

            var iterations = new StiProgressElementBuilder().Render(this.ProgressElement, DataTable);

            if (iterations == null || !iterations.Any())
                return rect.ToRectangleF();

            // One location rectangle per iteration is computed for the given element, and their
            // sum is the content area returned.
            var locationRectangles = StiElementLocationHelper.GetLocationRectangles(rect, iterations.Count(), element);
            rect = StiElementLocationHelper.GetSumRectangle(locationRectangles);

            return rect.ToRectangleF();
        }
        #endregion

        public StiWpfProgressAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
