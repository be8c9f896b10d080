using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visuals.Indicator;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The indicators of an indicator element: Render makes one iteration of each series from the data
    /// (value and target) and its visual, Paint draws the visual over the place.
    /// </summary>
    public class StiIndicatorAtom : StiElementAtom
    {
        #region Fields
        private StiIndicatorVisual visual;
        #endregion

        #region Properties
        public List<StiIndicatorIteration> Iterations { get; private set; }

        protected StiIndicatorElement IndicatorElement => Element as StiIndicatorElement;
        #endregion

        #region Methods
        public override void Render()
        {
            this.Iterations = new StiIndicatorElementBuilder().Render(IndicatorElement, DataTable).ToList();
            this.visual = new StiIndicatorVisual(IndicatorElement, Iterations.ToList());
        }

        public override void Paint(Graphics g)
        {
            if (Iterations == null || !Iterations.Any())
                return;

            visual.Draw(g, Location.ToRectangleF());
        }

        public RectangleF GetContentRectangle(RectangleD rect)
        {
            if (Iterations == null || !Iterations.Any() || visual == null)
                return rect.ToRectangleF();

            return visual.GetContentRectangle(rect.ToRectangleF());
        }
        #endregion

        public StiIndicatorAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
