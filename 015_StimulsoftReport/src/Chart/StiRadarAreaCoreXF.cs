using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the radar areas: a spoke for each argument (the first straight up, then clockwise), the values
    /// out from the middle up to the greatest, rounded to steps drawn as polygons or circles.
    /// </summary>
    public class StiRadarAreaCoreXF : StiAreaCoreXF
    {
        #region Properties
        public override string LocalizedName => StiLocalization.Get("Chart", Area.GetType().Name);

        public List<object> Arguments { get; } = new List<object>();

        public StiAxisInfoXF Info { get; } = new StiAxisInfoXF();

        public PointF Center { get; private set; }

        public float Radius { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// The point of a value on the spoke of the argument at index.
        /// </summary>
        public PointF GetPoint(int index, double value)
        {
            var angle = (-90 + 360.0 * index / Math.Max(1, Arguments.Count)) * Math.PI / 180;
            var distance = (float)((value - Info.Minimum) / Info.Range) * Radius;
            return new PointF(Center.X + (float)Math.Cos(angle) * distance, Center.Y + (float)Math.Sin(angle) * distance);
        }

        protected override void PrepareInfo(RectangleF rect)
        {
            Arguments.Clear();
            double max = 0;
            foreach (StiSeries series in GetSeries())
            {
                for (var index = 0; index < series.Values.Length; index++)
                {
                    var key = index < series.Arguments.Length && series.Arguments[index] != null ? series.Arguments[index].ToString() : (index + 1).ToString();
                    if (!Arguments.Contains(key)) Arguments.Add(key);
                    max = Math.Max(max, series.Values[index] ?? 0);
                }
            }
            var step = max <= 0 ? 1 : Math.Pow(10, Math.Floor(Math.Log10(max)));
            if (max / step < 3) step /= 2;
            Info.Minimum = 0;
            Info.Step = step;
            Info.Maximum = Math.Max(step, Math.Ceiling(max / step) * step);

            Center = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            Radius = Math.Min(rect.Width, rect.Height) / 2 * 0.8f;
        }

        public int GetArgumentIndex(StiSeries series, int index)
        {
            var key = index < series.Arguments.Length && series.Arguments[index] != null ? series.Arguments[index].ToString() : (index + 1).ToString();
            return Math.Max(0, Arguments.IndexOf(key));
        }

        public override StiCellGeom Render(StiContext context, RectangleF rect)
        {
            PrepareInfo(rect);

            var geom = new StiRadarAreaGeom((StiRadarArea)Area, rect, this);
            geom.CreateChildGeoms();
            foreach (var group in GetSeries().GroupBy(s => s.Core.GetType()))
                group.First().Core.RenderSeries(context, rect, geom, group.ToArray());
            return geom;
        }
        #endregion

        public StiRadarAreaCoreXF(IStiArea area) : base(area)
        {
        }
    }
}
