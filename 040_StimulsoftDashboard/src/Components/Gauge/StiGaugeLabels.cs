/*
 * Holds the display settings for the labels of a gauge scale: whether they show, where they sit
 * relative to the scale, and how they rotate. The same three values round-trip through
 * SaveToJsonObject and LoadFromJsonObject and are compared with their initial values by IsDefault.
 * They reach the property grid through attributes whose defaults match the property initializers,
 * and RotationMode is serialized but hidden from the grid by Browsable(false).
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
    /// <summary>
    /// Describes a gauge labels
    /// </summary>
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiGaugeLabels : IStiJsonReportObject, IStiGaugeLabels
    {
        #region IStiJsonReportObject

        /// <summary>
        /// Each property is written together with its default value (Visible true, Placement
        /// Outside, RotationMode None), the same values that the initializers and IsDefault use.
        /// </summary>
        public Newtonsoft.Json.Linq.JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new Newtonsoft.Json.Linq.JObject();

            jObject.AddPropertyBool(nameof(Visible), Visible, true, false);
            jObject.AddPropertyEnum(nameof(Placement), Placement, StiLabelPlacement.Outside);
            jObject.AddPropertyEnum(nameof(RotationMode), RotationMode, StiLabelRotationMode.None);

            return jObject;
        }

        public void LoadFromJsonObject(Newtonsoft.Json.Linq.JObject jObject)
        {
            // Only the three known names are applied and other names are ignored. A property
            // absent from the JSON keeps its current value, so loading into a new instance leaves
            // the defaults in place.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Visible):
                        this.Visible = property.DeserializeBool();
                        break;

                    case nameof(Placement):
                        this.Placement = property.DeserializeEnum<StiLabelPlacement>();
                        break;

                    case nameof(RotationMode):
                        this.RotationMode = property.DeserializeEnum<StiLabelRotationMode>();
                        break;
                }
            }
        }

        public object Clone()
        {
            // A shallow copy is enough here: every property is a bool or an enum, so the clone
            // shares no state with the original.
            return MemberwiseClone();
        }
        #endregion

        #region IStiIsDefault
        [Browsable(false)]
        public virtual bool IsDefault => Visible && Placement == StiLabelPlacement.Outside && RotationMode == StiLabelRotationMode.None;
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
        [StiOrder((int)Order.Visible)]
        public virtual bool Visible { get; set; } = true;

        /// <summary>
        /// Gets or sets the placement of the tick relative to the scale.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiLabelPlacement.Outside)]
        [Description("Gets or sets the placement of the tick relative to the scale.")]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Common")]
        [StiOrder((int)Order.Placement)]
        public virtual StiLabelPlacement Placement { get; set; } = StiLabelPlacement.Outside;

        /// <summary>
        /// Gets or sets the rotation mode of labels.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(StiLabelRotationMode.None)]
        [Description("Gets or sets the rotation mode of labels.")]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Common")]
        [StiOrder((int)Order.RotationMode)]
        public virtual StiLabelRotationMode RotationMode { get; set; } = StiLabelRotationMode.None;
        #endregion

        #region Enums
        /// <summary>
        /// Supplies the StiOrder values on the properties, giving Visible, Placement and
        /// RotationMode the positions one to three.
        /// </summary>
        public enum Order
        {
            Visible = 1,
            Placement = 2,
            RotationMode = 3,
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of the StiGaugeLabels class.
        /// </summary>
        public StiGaugeLabels()
        {
        }

        /// <summary>
        /// Creates a new instance of the StiGaugeLabels class.
        /// </summary>
        [StiUniversalConstructor("Labels")]
        public StiGaugeLabels(
            bool visible, 
            StiLabelPlacement placement, 
            StiLabelRotationMode rotationMode)
        {
            // Sets all three properties directly, so a caller can build non-default labels in one
            // step. For example, (false, Outside, None) gives hidden labels, which IsDefault
            // reports as non-default.
            this.Visible = visible;
            this.Placement = placement;
            this.RotationMode = rotationMode;
        }
        #endregion
    }
}
