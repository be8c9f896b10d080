using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The margins of a page or of a component: the four sides in the report unit.
    /// </summary>
    public class StiMargins : ICloneable
    {
        #region Fields
        public static StiMargins Empty => new StiMargins();

        /// <summary>
        /// The margin of the V2 ribbon's normal margins preset, in hundredths of an inch (1 cm); the narrow one is half of it.
        /// </summary>
        public static double NormalMargin => 39;

        public static double NarrowMargin => 19.5;
        #endregion

        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        // The sides carry no default value: a page's margins start at 1, so a zero side is written too.
        [StiSerializable]
        public double Left { get; set; }

        [StiSerializable]
        public double Right { get; set; }

        [StiSerializable]
        public double Top { get; set; }

        [StiSerializable]
        public double Bottom { get; set; }

        [Browsable(false)]
        public bool IsEmpty => Left == 0 && Right == 0 && Top == 0 && Bottom == 0;
        #endregion

        #region Json
        /// <summary>
        /// Writes the sides which are not zero.
        /// </summary>
        public JObject SaveToJsonObject()
        {
            var jObject = new JObject();

            jObject.AddPropertyDouble("Left", Left);
            jObject.AddPropertyDouble("Right", Right);
            jObject.AddPropertyDouble("Top", Top);
            jObject.AddPropertyDouble("Bottom", Bottom);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "Left":
                        this.Left = jProp.Value.ToObject<double>();
                        break;

                    case "Right":
                        this.Right = jProp.Value.ToObject<double>();
                        break;

                    case "Top":
                        this.Top = jProp.Value.ToObject<double>();
                        break;

                    case "Bottom":
                        this.Bottom = jProp.Value.ToObject<double>();
                        break;
                }
            }
        }
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiMargins margins && margins.Left == Left && margins.Right == Right && margins.Top == Top && margins.Bottom == Bottom;
        }

        public override int GetHashCode()
        {
            return Left.GetHashCode() ^ Right.GetHashCode() ^ Top.GetHashCode() ^ Bottom.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Left},{Right},{Top},{Bottom}";
        }
        #endregion

        #region Constructors
        public StiMargins()
        {
        }

        public StiMargins(double all) : this(all, all, all, all)
        {
        }

        public StiMargins(double left, double right, double top, double bottom)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }
        #endregion
    }
}
