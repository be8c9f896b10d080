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
    public abstract class StiSeriesElementGeom : StiCellGeom, IStiSeriesElement, IStiGeomInteraction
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

        /// <summary>
        /// Kept by the core of the series, so the geoms of the next render of the chart are selected too.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return Series?.Core?.SelectedElements.Contains(GetHashKey()) == true;
            }
            set
            {
                if (value)
                    Series?.Core?.SelectedElements.Add(GetHashKey());
                else
                    Series?.Core?.SelectedElements.Remove(GetHashKey());
            }
        }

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

        #region IStiGeomInteraction
        /// <summary>
        /// A click selects the element, or takes its selection away, where the viewer asks for it; it gives the viewer the
        /// point clicked and its hyperlink. The geoms stay as they are (the viewer reads the selection from them).
        /// </summary>
        public virtual void InvokeClick(StiInteractionOptions options)
        {
            if (options.SelectOnClick)
                IsSelected = !IsSelected;

            options.InteractionHyperlink = this.Hyperlink;
            options.SeriesInteractionData = this.Interaction;
        }

        public virtual void InvokeMouseEnter(StiInteractionOptions options)
        {
            IsMouseOver = true;
            options.InteractionToolTip = this.GetToolTip();
            options.InteractionHyperlink = this.Hyperlink;
            options.SeriesInteractionData = this.Interaction;
        }

        public virtual void InvokeMouseLeave(StiInteractionOptions options)
        {
            IsMouseOver = false;
        }

        public virtual void InvokeMouseDown(StiInteractionOptions options)
        {
        }

        public virtual void InvokeMouseUp(StiInteractionOptions options)
        {
        }

        public virtual void InvokeDrag(StiInteractionOptions options)
        {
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
            this.Interaction = new StiSeriesInteractionData(areaGeom?.Area, series, index)
            {
                Argument = series?.Arguments != null && index < series.Arguments.Length ? series.Arguments[index] : null,
                Value = value
            };
        }
    }
}
