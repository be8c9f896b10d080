using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The series of a chart; a series added to it gets the chart as its owner.
    /// </summary>
    public class StiSeriesCollection : CollectionBase
    {
        #region Properties
        public StiChart Chart { get; set; }

        public StiSeries this[int index]
        {
            get
            {
                return (StiSeries)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        public int Add(StiSeries series)
        {
            return List.Add(series);
        }

        public int Add(IStiSeries series)
        {
            return Add((StiSeries)series);
        }

        public void AddRange(IEnumerable<StiSeries> series)
        {
            foreach (var item in series) Add(item);
        }

        public void Insert(int index, StiSeries series)
        {
            List.Insert(index, series);
        }

        public void Remove(StiSeries series)
        {
            List.Remove(series);
        }

        public bool Contains(StiSeries series)
        {
            return List.Contains(series);
        }

        public int IndexOf(StiSeries series)
        {
            return List.IndexOf(series);
        }

        /// <summary>
        /// Gives each series that allows it the colors of the style, each its own color in turn.
        /// </summary>
        public void ApplyStyle(IStiChartStyle style)
        {
            if (style == null) return;

            foreach (StiSeries series in this)
            {
                if (!series.AllowApplyStyle) continue;
                series.Core.ApplyStyle(style, style.Core.GetColorBySeries(series, series.Core.SeriesColors));
            }
        }

        public List<StiSeries> ToList()
        {
            return this.Cast<StiSeries>().ToList();
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (value is StiSeries series && Chart != null) series.Chart = Chart;
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            OnInsertComplete(index, newValue);
        }
        #endregion
    }
}
