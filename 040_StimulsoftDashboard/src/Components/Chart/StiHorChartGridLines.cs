/*
 * Horizontal grid lines for a chart, where Visible is overridden to default to true. IsDefault
 * treats the lines as default only when Color is Transparent and Visible is true, which matches
 * that default. A universal constructor registered as "GridLinesHor" sets both Color and Visible.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Chart;
using System.Drawing.Design;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Chart
{
    public class StiHorChartGridLines : StiChartGridLines
    {
        /// <summary>
        /// Example: Color Transparent with Visible false gives false, and any Color other than
        /// Transparent gives false whatever Visible is.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault => Color == global::System.Drawing.Color.Transparent && Visible;

        #region Properties

        /// <summary>
        /// The true default appears in the initializer, in this attribute and in IsDefault, so all
        /// three must change together.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or sets visibility of major grid lines.")]
        [StiCategory("Common")]
        [StiOrder(2)]
        public override bool Visible { get; set; } = true;

        #endregion Properties

        #region Methods

        public StiHorChartGridLines()
        {
        }

        [StiUniversalConstructor("GridLinesHor")]
        public StiHorChartGridLines(global::System.Drawing.Color color, bool visible)
        {
            Color = color;
            Visible = visible;
        }

        #endregion Methods
    }
}
