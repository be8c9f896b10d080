using System;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// One rule of an icon set condition: the icon shown when the value meets the operation against
    /// Value, which is read as a percentage of the range or as a plain value.
    /// </summary>
    public class StiIconSetItem : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the icon shown when the rule is met.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiIcon.None)]
        public StiIcon Icon { get; set; } = StiIcon.None;

        /// <summary>
        /// Gets or sets how the checked value is compared with Value.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiIconSetOperation.MoreThanOrEqual)]
        public StiIconSetOperation Operation { get; set; } = StiIconSetOperation.MoreThanOrEqual;

        /// <summary>
        /// Gets or sets whether Value is a percentage or a plain value.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiIconSetValueType.Percent)]
        public StiIconSetValueType ValueType { get; set; } = StiIconSetValueType.Percent;

        /// <summary>
        /// Gets or sets the value the checked value is compared with.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        public float Value { get; set; }
        #endregion

        #region Constructors
        public StiIconSetItem()
        {
        }

        public StiIconSetItem(StiIcon icon, StiIconSetOperation operation, StiIconSetValueType valueType, float value)
        {
            this.Icon = icon;
            this.Operation = operation;
            this.ValueType = valueType;
            this.Value = value;
        }
        #endregion
    }
}
