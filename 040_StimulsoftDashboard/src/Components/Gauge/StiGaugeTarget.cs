/*
 * Holds the display settings for a gauge's target marker: whether its label shows and where it is
 * placed. SaveToJsonObject and LoadFromJsonObject round-trip these two values, and IsDefault
 * compares them with their initial values. The attributes on each property give the property grid
 * its converter, editor, category and order, with defaults that match the initializers.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Gauge;
using System.Drawing.Design;
using System;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Gauge
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiGaugeTarget : IStiJsonReportObject, IStiGaugeTarget
    {
        #region IStiJsonReportObject

        public Newtonsoft.Json.Linq.JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new Newtonsoft.Json.Linq.JObject();

            // Each value is written along with its default (true for ShowLabel, Inside for
            // Placement), the same values used by the initializers and IsDefault.
            jObject.AddPropertyBool(nameof(ShowLabel), ShowLabel, true, false);
            jObject.AddPropertyEnum(nameof(Placement), Placement, StiPlacement.Inside);

            return jObject;
        }

        public void LoadFromJsonObject(Newtonsoft.Json.Linq.JObject jObject)
        {
            // Unknown names are skipped and missing ones leave the current values untouched, so
            // the result depends on the state the object had before loading.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(ShowLabel):
                        this.ShowLabel = property.DeserializeBool();
                        break;

                    case nameof(Placement):
                        this.Placement = property.DeserializeEnum<StiPlacement>();
                        break;
                }
            }
        }

        public object Clone()
        {
            // A shallow copy, which leaves no shared state because both properties are value
            // types.
            return MemberwiseClone();
        }
        #endregion

        #region IStiIsDefault
        [Browsable(false)]
        public virtual bool IsDefault => ShowLabel && Placement == StiPlacement.Inside;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets visibility of labels.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or sets visibility of labels.")]
        [StiCategory("Common")]
        [StiOrder((int)Order.ShowLabel)]
        public bool ShowLabel { get; set; } = true;

        /// <summary>
        /// Gets or sets the placement of the tick relative to the scale.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPlacement.Inside)]
        [Description("Gets or sets the placement of the tick relative to the scale.")]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Common")]
        [StiOrder((int)Order.Placement)]
        public StiPlacement Placement { get; set; } = StiPlacement.Inside;
        #endregion

        #region Enums
        /// <summary>
        /// Supplies the StiOrder positions, ShowLabel first and Placement second.
        /// </summary>
        public enum Order
        {
            ShowLabel = 1,
            Placement = 2,
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of the StiGaugeTarget class.
        /// </summary>
        public StiGaugeTarget()
        {
        }

        [StiUniversalConstructor("Target")]
        public StiGaugeTarget(
            bool showLabel, 
            StiPlacement placement)
        {
            // Sets both values directly. For example, (true, Inside) builds a target equal to a
            // default one, for which IsDefault is true.
            this.ShowLabel = showLabel;
            this.Placement = placement;
        }
        #endregion
    }
}
