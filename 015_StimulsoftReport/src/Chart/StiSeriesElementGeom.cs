using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the cells that draw one value of a series (a column, a slice, a node…). It keeps
    /// the value, its index and what the viewer needs for interaction: selection, mouse-over,
    /// tooltip and hyperlink.
    /// </summary>
    public abstract class StiSeriesElementGeom : StiCellGeom, IStiSeriesElement
    {
        #region Properties
        public StiAreaGeom AreaGeom { get; }

        public IStiSeries Series { get; }

        public double Value { get; }

        /// <summary>
        /// The index of the value in the series.
        /// </summary>
        public int Index { get; }

        public StiBrush SeriesBrush { get; }

        public string ElementIndex { get; set; }

        public bool IsSelected { get; set; }

        public bool IsMouseOver { get; set; }

        /// <summary>
        /// An invisible element is laid out but neither drawn nor hit.
        /// </summary>
        public bool Invisible { get; set; }

        public StiSeriesInteractionData Interaction { get; set; }

        /// <summary>
        /// The tooltip text the series gives this element; null for none.
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// The hyperlink the series gives this element; null for none.
        /// </summary>
        public string Hyperlink { get; set; }

        public StiInteractionToolTipPointOptions ToolTipPoint { get; set; }
        #endregion

        #region Methods
        public virtual string GetToolTip()
        {
            return this.ToolTip;
        }

        public StiInteractionToolTipPointOptions GetToolTipPoint()
        {
            return this.ToolTipPoint;
        }

        /// <summary>
        /// The key is made of the series title and the element index, so the same element keeps its
        /// key when the chart is drawn again.
        /// </summary>
        public string GetHashKey()
        {
            return $"{this.Series?.Title}_{this.ElementIndex ?? this.Index.ToString()}";
        }

        /// <summary>
        /// What the context stores with the drawn shape, so the viewer can find this element under
        /// the mouse.
        /// </summary>
        public StiInteractionDataGeom GetInteractionData()
        {
            return new StiInteractionDataGeom
            {
                InteractionToolTip = this.GetToolTip(),
                InteractionHyperlink = this.Hyperlink,
                ElementIndex = this.ElementIndex ?? this.Index.ToString(),
                InteractionData = this.Interaction
            };
        }
        #endregion

        public StiSeriesElementGeom(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, StiBrush seriesBrush)
            : base(clientRectangle)
        {
            this.AreaGeom = areaGeom;
            this.Value = value;
            this.Index = index;
            this.Series = series;
            this.SeriesBrush = seriesBrush;
        }
    }
}
