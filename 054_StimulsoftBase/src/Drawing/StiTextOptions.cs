using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The options of text drawing: direction, line limit, word wrap, angle, hot key prefix and trimming.
    /// </summary>
    public class StiTextOptions : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(false)]
        public bool RightToLeft { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether only complete lines are shown.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool LineLimit { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        public bool WordWrap { get; set; }

        /// <summary>
        /// Gets or sets the angle of the text, in degrees counterclockwise.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        public float Angle { get; set; }

        [StiSerializable]
        [DefaultValue(HotkeyPrefix.None)]
        public HotkeyPrefix HotkeyPrefix { get; set; } = HotkeyPrefix.None;

        [StiSerializable]
        [DefaultValue(StringTrimming.None)]
        public StringTrimming Trimming { get; set; } = StringTrimming.None;

        /// <summary>Gets or sets the distance between the tab stops of the text.</summary>
        [StiSerializable]
        [DefaultValue(40f)]
        public float DistanceBetweenTabs { get; set; } = 40f;

        /// <summary>Gets or sets the offset of the first tab stop of the text.</summary>
        [StiSerializable]
        [DefaultValue(40f)]
        public float FirstTabOffset { get; set; } = 40f;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiTextOptions options && 
                options.RightToLeft == RightToLeft && 
                options.LineLimit == LineLimit && 
                options.WordWrap == WordWrap && 
                options.Angle == Angle && 
                options.HotkeyPrefix == HotkeyPrefix && 
                options.Trimming == Trimming &&
                options.DistanceBetweenTabs == DistanceBetweenTabs &&
                options.FirstTabOffset == FirstTabOffset;
        }

        public override int GetHashCode()
        {
            return RightToLeft.GetHashCode() ^ LineLimit.GetHashCode() ^ WordWrap.GetHashCode() ^ Angle.GetHashCode() ^ Trimming.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiTextOptions()
        {
        }

        public StiTextOptions(bool rightToLeft, bool lineLimit, bool wordWrap, float angle, HotkeyPrefix hotkeyPrefix, StringTrimming trimming)
        {
            this.RightToLeft = rightToLeft;
            this.LineLimit = lineLimit;
            this.WordWrap = wordWrap;
            this.Angle = angle;
            this.HotkeyPrefix = hotkeyPrefix;
            this.Trimming = trimming;
        }
        #endregion
    }
}
