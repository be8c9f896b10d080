using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Shape;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters.Context.Animation;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The drawing of one element's content at a place (its location) from its data: Get makes the atom of the
    /// element's kind and renders it, Paint draws it. The atoms written draw without animation; an element whose kind
    /// has no atom gives none, and PaintElement then draws nothing.
    /// </summary>
    public abstract class StiElementAtom
    {
        #region Properties
        public IStiElement Element { get; }

        public RectangleD Location { get; set; }

        public StiDataTable DataTable { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Prepares what Paint draws (the layout of the content for the location and data).
        /// </summary>
        public virtual void Render()
        {
        }

        public abstract void Paint(Graphics g);

        /// <summary>
        /// Lets go of what Render prepared (the viewer's element control calls it when the atom is replaced).
        /// </summary>
        public virtual void Dispose()
        {
        }
        #endregion

        #region Methods.Static
        public static StiElementAtom Get(RectangleD rect, IStiElement element, StiDataTable dataTable,
            StiAnimationEngine animationEngine = null, bool isAnimationAllowed = true)
        {
            StiElementAtom atom = null;

            if (element is StiShapeElement)
                atom = new StiShapeAtom(element, rect, dataTable);
            else if (element is Components.Text.StiTextElement)
                atom = new StiTextAtom(element, rect, dataTable);
            else if (element is Components.Progress.StiProgressElement)
                atom = new StiProgressAtom(element, rect, dataTable);
            else if (element is Components.Gauge.StiGaugeElement)
                atom = new StiGaugeAtom(element, rect, dataTable);
            else if (element is Components.Indicator.StiIndicatorElement)
                atom = new StiIndicatorAtom(element, rect, dataTable);
            else if (element is Components.Chart.StiChartElement)
                atom = new StiChartAtom(element, rect, dataTable);
            else if (element is Components.RegionMap.StiRegionMapElement)
                atom = new StiRegionMapAtom(element, rect, dataTable);
            else if (element is Components.Cards.StiCardsElement)
                atom = new StiCardsAtom(element, rect, dataTable);
            else if (element is Components.Image.StiImageElement)
                atom = new StiImageAtom(element, rect, dataTable);

            atom?.Render();
            return atom;
        }

        public static void PaintElement(Graphics g, RectangleD rect, IStiElement element, StiDataTable dataTable = null, bool isAnimationAllowed = true)
        {
            Get(rect, element, dataTable, null, isAnimationAllowed)?.Paint(g);
        }
        #endregion

        protected StiElementAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
        {
            this.Element = element;
            this.Location = location;
            this.DataTable = dataTable;
        }
    }
}
