using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the sparkline component: the values of a data column (over the rows of its data source that the
    /// band walks) drawn small, as a line, an area, columns or win and loss marks.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiSparklineDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfSparklineDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiSparklineGdiPainter))]
    public class StiSparkline : StiComponent, IStiBorder, IStiBrush
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var sparkline = (StiSparkline)base.Clone(cloneProperties);
            sparkline.Border = this.Border?.Clone() as StiBorder;
            sparkline.Brush = this.Brush?.Clone() as StiBrush;
            return sparkline;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual StiBrush Brush { get; set; } = new StiEmptyBrush();

        [StiSerializable]
        [DefaultValue(StiSparklineType.Line)]
        public StiSparklineType Type { get; set; } = StiSparklineType.Line;

        /// <summary>
        /// Gets or sets the data column whose values are shown ("Source.Column").
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string ValueDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowHighLowPoints { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowFirstLastPoints { get; set; }

        [StiSerializable]
        public Color PositiveColor { get; set; } = Color.DodgerBlue;

        [StiSerializable]
        public Color NegativeColor { get; set; } = Color.Red;

        /// <summary>
        /// Gets or sets the values of the rendered sparkline.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        public double[] Values { get; set; }

        public override string LocalizedName => StiLocalization.Get("Components", "StiSparkline");
        #endregion

        #region Methods
        /// <summary>
        /// Returns the values of the data column over the rows that its data source walks now; a rendered sparkline
        /// returns the values it keeps.
        /// </summary>
        public double[] FetchValues()
        {
            if (Values != null) return Values;

            var parts = (ValueDataColumn ?? string.Empty).Split(new[] { '.' }, 2);
            var source = parts.Length == 2 ? GetDataSource() : null;
            if (source == null) return new double[0];

            var position = source.Position;
            var values = new double[source.Count];
            for (var index = 0; index < source.Count; index++)
                values[index] = (double)DecimalHelper.ConvertToDecimal(source.GetData(parts[1], index));
            source.Position = position;
            return values;
        }

        /// <summary>
        /// Returns the data source of the value data column (the part of its path before the first dot), or null.
        /// </summary>
        public Dictionary.StiDataSource GetDataSource()
        {
            var parts = (ValueDataColumn ?? string.Empty).Split(new[] { '.' }, 2);
            return parts.Length == 2 ? Report?.Dictionary.DataSources[parts[0]] : null;
        }

        public override StiComponent CreateNew()
        {
            return new StiSparkline();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyEnum(nameof(Type), Type, StiSparklineType.Line);
            jObject.AddPropertyStringNullOrEmpty(nameof(ValueDataColumn), ValueDataColumn);
            jObject.AddPropertyBool(nameof(ShowHighLowPoints), ShowHighLowPoints);
            jObject.AddPropertyBool(nameof(ShowFirstLastPoints), ShowFirstLastPoints);
            jObject.AddPropertyColor(nameof(PositiveColor), PositiveColor, Color.DodgerBlue);
            jObject.AddPropertyColor(nameof(NegativeColor), NegativeColor, Color.Red);
            if (mode == StiJsonSaveMode.Document && Values != null)
                jObject.AddPropertyStringArray(nameof(Values), Values.Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture)).ToArray());
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Border): Border = property.DeserializeBorder(); break;
                    case nameof(Brush): Brush = property.DeserializeBrush(); break;
                    case nameof(Type): Type = property.DeserializeEnum<StiSparklineType>(); break;
                    case nameof(ValueDataColumn): ValueDataColumn = property.DeserializeString(); break;
                    case nameof(ShowHighLowPoints): ShowHighLowPoints = property.DeserializeBool(); break;
                    case nameof(ShowFirstLastPoints): ShowFirstLastPoints = property.DeserializeBool(); break;
                    case nameof(PositiveColor): PositiveColor = property.DeserializeColor(); break;
                    case nameof(NegativeColor): NegativeColor = property.DeserializeColor(); break;
                    case nameof(Values): Values = property.DeserializeStringArray().Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray(); break;
                }
            }
        }
        #endregion

        public StiSparkline() : this(RectangleD.Empty)
        {
        }

        public StiSparkline(RectangleD rect) : base(rect)
        {
        }
    }
}
