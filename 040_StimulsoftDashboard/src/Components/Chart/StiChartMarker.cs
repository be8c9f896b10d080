/*
 * Holds the size, rotation angle, shape type and visibility of chart point markers, with JSON save
 * and load, cloning and a default check. SaveToJsonObject passes each property's default to its
 * helper, and LoadFromJsonObject reads the same four keys back. IsDefault compares against those
 * same values: 7, 0, Circle and FromStyle. A marker that matches them all reports itself as
 * default.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(Base.StiUniversalConverter))]
    public class StiChartMarker : IStiJsonReportObject, ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Every property is a float or an enum, so MemberwiseClone alone gives an independent
        /// copy.
        /// </summary>
        public virtual object Clone()
        {
            StiChartMarker marker = this.MemberwiseClone() as StiChartMarker;
            return marker;
        }
        #endregion

        #region IStiJsonReportObject
        /// <summary>
        /// Returns a JSON object that represents the current object.
        /// </summary>
        public virtual Newtonsoft.Json.Linq.JObject SaveToJsonObject(Base.StiJsonSaveMode mode)
        {
            var jObject = new Newtonsoft.Json.Linq.JObject();
            // Each value is passed with the default that IsDefault compares against, so the two
            // stay in step.
            jObject.AddPropertyFloat(nameof(Size), this.Size, 7f);
            jObject.AddPropertyFloat(nameof(Angle), this.Angle, 0f);
            jObject.AddPropertyEnum(nameof(Type), this.Type, Report.Chart.StiMarkerType.Circle);
            jObject.AddPropertyEnum(nameof(Visible), this.Visible, Report.Chart.StiExtendedStyleBool.FromStyle);

            return jObject;
        }

        /// <summary>
        /// Load object from JSON.
        /// </summary>
        public virtual void LoadFromJsonObject(Newtonsoft.Json.Linq.JObject jObject)
        {
            // Unknown property names fall through the switch and are ignored. Absent keys keep
            // their current values, so loading a partial object changes only what it names.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Size):
                        this.Size = Base.StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(Angle):
                        this.Angle = Base.StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(Type):
                        this.Type = Base.StiJsonReportObjectHelper.DeserializeEnum<Report.Chart.StiMarkerType>(property);
                        break;

                    case nameof(Visible):
                        // Visible is read as an enum, not a bool, matching its
                        // StiExtendedStyleBool type.
                        this.Visible = Base.StiJsonReportObjectHelper.DeserializeEnum<Report.Chart.StiExtendedStyleBool>(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets rotation angle of the marker.
        /// </summary>
        [DefaultValue(0f)]
        [StiSerializable]
        [StiCategory("Common")]
        [Description("Gets or sets rotation angle of the marker.")]
        public virtual float Angle { get; set; }

        /// <summary>
        /// Gets or sets visibility of marker.
        /// </summary>
        [DefaultValue(Report.Chart.StiExtendedStyleBool.FromStyle)]
        [StiSerializable]
        [StiCategory("Common")]
        [TypeConverter(typeof(Base.Localization.StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets visibility of marker.")]
        public virtual Report.Chart.StiExtendedStyleBool Visible { get; set; }

        [Browsable(false)]
        public bool IsDefault
        {
            get
            {
                // Floats are compared exactly, so a size of 7.0001 or an angle of 0.5 makes the
                // marker non-default.
                return
                    this.Size == 7 &&
                    this.Angle == 0 &&
                    this.Type == Report.Chart.StiMarkerType.Circle &&
                    this.Visible == Report.Chart.StiExtendedStyleBool.FromStyle;
            }
        }

        /// <summary>
        /// Gets or sets size of the marker.
        /// </summary>
        [DefaultValue(7f)]
        [StiSerializable]
        [StiCategory("Common")]
        [Description("Gets or sets size of the marker.")]
        public virtual float Size { get; set; } = 7;

        /// <summary>
        /// Gets or sets type of the marker.
        /// </summary>
        [DefaultValue(Report.Chart.StiMarkerType.Circle)]
        [StiSerializable]
        [StiCategory("Common")]
        [TypeConverter(typeof(Base.Localization.StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets type of the marker.")]
        public Report.Chart.StiMarkerType Type { get; set; } = Report.Chart.StiMarkerType.Circle;
        #endregion

        #region StiChartMarker
        public StiChartMarker()
        {
        }

        [StiUniversalConstructor("Marker")]
        public StiChartMarker(float size, float angle, Report.Chart.StiMarkerType type, Report.Chart.StiExtendedStyleBool visible)
        {
            // Values are stored as given; no range is checked for size or angle.
            this.Size = size;
            this.Angle = angle;
            this.Type = type;
            this.Visible = visible;
        }
        #endregion
    }
}
