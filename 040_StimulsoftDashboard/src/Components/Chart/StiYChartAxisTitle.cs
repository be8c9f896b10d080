/*
 * Models a Y axis title that adds a text Direction, default BottomToTop, to the shared
 * StiChartAxisTitle. Direction is written to JSON against that default, read back by name on load,
 * and counted in IsDefault. Changing only the direction is therefore enough to make StiYChartAxis
 * serialize its title. The attributed constructor takes direction in the middle of its parameter
 * list but sets it after the base call.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiYChartAxisTitle : StiChartAxisTitle
    {
        #region Methods.Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            // BottomToTop is the default argument here, matching DefaultValue and the initializer
            // below.
            jObject.AddPropertyEnum("Direction", this.Direction, Report.Chart.StiDirection.BottomToTop);

            return jObject;
        }

        public override void LoadFromJsonObject(Newtonsoft.Json.Linq.JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            // Only the Direction entry is read in this loop; other names are skipped.
            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Direction":
                        // Parses the stored entry into a Report.Chart.StiDirection value.
                        this.Direction = StiJsonReportObjectHelper.DeserializeEnum<Report.Chart.StiDirection>(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or set text direction for axis title drawing.
        /// </summary>
        [Stimulsoft.Base.Serializing.StiSerializable]
        [DefaultValue(Report.Chart.StiDirection.BottomToTop)]
        [Description("Gets or set text direction for axis title drawing.")]
        [Stimulsoft.Base.Localization.StiCategory("Common")]
        [TypeConverter(typeof(Stimulsoft.Base.Localization.StiEnumConverter))]
        [Stimulsoft.Base.Localization.StiOrder(3)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual Report.Chart.StiDirection Direction { get; set; } = Report.Chart.StiDirection.BottomToTop;

        [Browsable(false)]
        public override bool IsDefault => base.IsDefault && this.Direction == Report.Chart.StiDirection.BottomToTop;
        #endregion

        #region Constructors
        public StiYChartAxisTitle()
        {
        }

        /// <summary>
        /// The parameter order differs from the base: direction sits between alignment and
        /// position. It is left out of the base call and assigned afterwards.
        /// </summary>
        [StiUniversalConstructor("Title")]
        public StiYChartAxisTitle(
            System.Drawing.Font font,
            string text,
            global::System.Drawing.Color color,
            global::System.Drawing.StringAlignment alignment,
            Report.Chart.StiDirection direction,
            Report.Chart.StiTitlePosition position,
            bool visible
            )
            : base(font, text, color, alignment, position, visible)
        {
            this.Direction = direction;
        }
        #endregion
    }
}
