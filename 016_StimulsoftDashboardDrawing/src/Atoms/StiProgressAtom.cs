using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visuals.Progress;
using Stimulsoft.Dashboard.Visuals.Progress.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The progress items of a progress element: Render makes one iteration of each series from the
    /// data (value and target), Paint draws them through the visual of the element's mode.
    /// </summary>
    public class StiProgressAtom : StiElementAtom
    {
        #region Properties
        internal List<StiProgressIteration> Iterations { get; set; }

        protected StiProgressElement ProgressElement => Element as StiProgressElement;
        #endregion

        #region Methods
        public override void Render()
        {
            this.Iterations = new StiProgressElementBuilder().Render(this.ProgressElement, this.DataTable).ToList();
        }

        public override void Paint(Graphics g)
        {
            if (Iterations == null || !Iterations.Any())
                return;

            StiProgressVisualCreator.CreateProgressVisual(this.ProgressElement, Iterations).Draw(g, this.Location.ToRectangleF());
        }

        /// <summary>
        /// The part of the rectangle that the items take (the sum of their places); the whole rectangle
        /// where the data gives no item.
        /// </summary>
        public RectangleF GetContentRectangle(RectangleD rect, IStiElement element)
        {
            if (DataTable == null)
                return rect.ToRectangleF();

            var iterations = new StiProgressElementBuilder().Render(this.ProgressElement, DataTable);
            if (iterations == null || !iterations.Any())
                return rect.ToRectangleF();

            var locationRectangles = StiElementLocationHelper.GetLocationRectangles(rect, iterations.Count(), element);
            return StiElementLocationHelper.GetSumRectangle(locationRectangles).ToRectangleF();
        }
        #endregion

        public StiProgressAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
