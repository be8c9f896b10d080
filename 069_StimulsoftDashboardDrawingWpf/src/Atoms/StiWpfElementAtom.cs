using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters.Context.Animation;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms
{
    /// <summary>
    /// The drawing of one element's content at a place (its location) from its data on a WPF DrawingContext:
    /// Get makes the atom of the element's kind and renders it, Paint draws it (the WPF side of 016's
    /// StiElementAtom): the progress, indicator, chart, cards, gauge, region map, image, shape and text atoms. An element whose kind has no atom gives none, and PaintElement
    /// then draws nothing.
    /// </summary>
    public abstract class StiWpfElementAtom
    {
        #region Properties
        public IStiElement Element { get; }

        public RectangleD Location { get; set; }

        public virtual StiDataTable DataTable { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Prepares what Paint draws (the layout of the content for the location and data).
        /// </summary>
        public virtual void Render()
        {
        }

        public abstract void Paint(DrawingContext dc);
        #endregion

        #region Methods.Static
        public static StiWpfElementAtom Get(RectangleD rect, IStiElement element, StiDataTable dataTable,
            StiAnimationEngine animationEngine = null, bool isAnimationAllowed = true)
        {
            // The atoms of the other kinds (gauge, online map…) come in here as they build; until then
            // such an element gives none.
            StiWpfElementAtom atom = null;
            if (element is Stimulsoft.Dashboard.Components.Progress.StiProgressElement)
                atom = new StiWpfProgressAtom(element, rect, dataTable);
            else if (element is Stimulsoft.Dashboard.Components.Indicator.StiIndicatorElement)
                atom = new StiWpfIndicatorAtom(element, rect, dataTable);
            else if (element is Stimulsoft.Dashboard.Components.Chart.StiChartElement)
                atom = new StiWpfChartAtom(element, rect, dataTable);
            else if (element is Stimulsoft.Dashboard.Components.Cards.StiCardsElement)
                atom = new StiWpfCardsAtom(element, rect, dataTable);
            else if (element is Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement)
                atom = new StiWpfGaugeAtom(element, rect, dataTable);
            else if (element is Stimulsoft.Dashboard.Components.RegionMap.StiRegionMapElement)
                atom = new StiWpfRegionMapAtom(element, rect, dataTable);
            else if (element is Stimulsoft.Dashboard.Components.Image.StiImageElement)
                atom = new StiWpfImageAtom(element, rect, dataTable);
            else if (element is Stimulsoft.Dashboard.Components.Shape.StiShapeElement)
                atom = new StiWpfShapeAtom(element, rect, dataTable);
            else if (element is Stimulsoft.Dashboard.Components.Text.StiTextElement)
                atom = new StiWpfTextAtom(element, rect, dataTable);

            atom?.Render();
            return atom;
        }

        public static void PaintElement(DrawingContext dc, RectangleD rect, IStiElement element, StiDataTable dataTable = null,
            bool isAnimationAllowed = true)
        {
            Get(rect, element, dataTable, null, isAnimationAllowed)?.Paint(dc);
        }
        #endregion

        protected StiWpfElementAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
        {
            this.Element = element;
            this.Location = location;
            this.DataTable = dataTable;
        }
    }
}
