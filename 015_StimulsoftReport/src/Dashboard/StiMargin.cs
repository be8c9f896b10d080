using System;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Four-side Margin of a dashboard element, in dashboard units; all zero is the default.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class StiMargin : ICloneable
    {
        #region Properties
        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        [System.ComponentModel.Browsable(false)]
        public bool IsDefault => Left == 0 && Top == 0 && Right == 0 && Bottom == 0;

        /// <summary>
        /// True when every side is 0.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsEmpty => IsDefault;
        #endregion

        #region Methods
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Saves the sides that differ from the given defaults; null when none differs.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode, double defaultLeft, double defaultTop, double defaultRight, double defaultBottom)
        {
            var jObject = new JObject();

            jObject.AddPropertyDouble(nameof(Left), Left, defaultLeft);
            jObject.AddPropertyDouble(nameof(Top), Top, defaultTop);
            jObject.AddPropertyDouble(nameof(Right), Right, defaultRight);
            jObject.AddPropertyDouble(nameof(Bottom), Bottom, defaultBottom);

            return jObject.Count > 0 ? jObject : null;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            if (jObject == null) return;

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Left):
                        Left = property.DeserializeDouble();
                        break;

                    case nameof(Top):
                        Top = property.DeserializeDouble();
                        break;

                    case nameof(Right):
                        Right = property.DeserializeDouble();
                        break;

                    case nameof(Bottom):
                        Bottom = property.DeserializeDouble();
                        break;
                }
            }
        }
        #endregion

        public StiMargin() : this(0)
        {
        }

        public StiMargin(double all) : this(all, all, all, all)
        {
        }

        public StiMargin(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
