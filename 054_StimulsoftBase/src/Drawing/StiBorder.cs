using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Base.Drawing
{
	/// <summary>
	/// Specifies the ID of the border component of object.
	/// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
	public enum StiBorderIdent
	{
		/// <summary>
		/// Simple border.
		/// </summary>
		Border = 1,

		/// <summary>
		/// Extended border.
		/// </summary>
		AdvancedBorder = 2
	}

    /// <summary>
    /// Specifies the sides of a border.
    /// </summary>
    [System.Flags]
    public enum StiBorderSides
    {
        /// <summary>
        /// No borders are specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// All borders are specified.
        /// </summary>
        All = StiBorderSides.Top | StiBorderSides.Left | StiBorderSides.Right | StiBorderSides.Bottom,

        /// <summary>
        /// Specifies the top border.
        /// </summary>
        Top = 0x1,

        /// <summary>
        /// Specifies the left border.
        /// </summary>
        Left = 0x2,

        /// <summary>
        /// Specifies the right border.
        /// </summary>
        Right = 0x4,

        /// <summary>
        /// Specifies the bottom border.
        /// </summary>
        Bottom = 0x8
    }

    /// <summary>
    /// Describes the border of a component: its sides, color, size, line style and shadow.
    /// </summary>
    // The editor's base type by its name: .NET, where the engine runs too, has no UITypeEditor in System.Drawing.
    [Editor("Stimulsoft.Base.Drawing.Design.StiBorderEditor, Stimulsoft.Report.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public class StiBorder : ICloneable
    {
        #region ICloneable
        public virtual object Clone()
        {
            var border = (StiBorder)MemberwiseClone();
            border.ShadowBrush = ShadowBrush?.Clone() as StiBrush;
            return border;
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public virtual StiBorderIdent Ident => StiBorderIdent.Border;

        /// <summary>
        /// Gets or sets the sides of the border which are drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiBorderSides.None)]
        [JsonConverter(typeof(StringEnumConverter))]
        public virtual StiBorderSides Side { get; set; } = StiBorderSides.None;

        /// <summary>
        /// Gets or sets the color of the border.
        /// </summary>
        [StiSerializable]
        public virtual Color Color { get; set; } = Color.Gray;

        /// <summary>
        /// Gets or sets the width of the border lines.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        public virtual double Size { get; set; } = 1d;

        /// <summary>
        /// Gets or sets the line style of the border.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public virtual StiPenStyle Style { get; set; } = StiPenStyle.Solid;

        /// <summary>
        /// Gets or sets a value indicating whether a shadow is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool DropShadow { get; set; }

        /// <summary>
        /// Gets or sets the size of the shadow.
        /// </summary>
        [StiSerializable]
        [DefaultValue(4d)]
        public double ShadowSize { get; set; } = 4d;

        /// <summary>
        /// Gets or sets the brush of the shadow.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiBrush ShadowBrush { get; set; } = new StiSolidBrush(Color.Black);

        /// <summary>
        /// Gets or sets a value indicating whether the border is drawn over the content of the component.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool Topmost { get; set; }

        /// <summary>
        /// Gets a value indicating whether the border has its default values and draws nothing.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public virtual bool IsDefault => 
            Side == StiBorderSides.None && 
            Color == Color.Gray && 
            Size == 1d && 
            Style == StiPenStyle.Solid && 
            !DropShadow && 
            ShadowSize == 4d && 
            (ShadowBrush is StiSolidBrush brush && brush.Color == Color.Black) && 
            !Topmost;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsAllBorderSidesPresent => (Side & StiBorderSides.All) == StiBorderSides.All;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsTopBorderSidePresent => (Side & StiBorderSides.Top) > 0;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsLeftBorderSidePresent => (Side & StiBorderSides.Left) > 0;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsRightBorderSidePresent => (Side & StiBorderSides.Right) > 0;

        [Browsable(false)]
        [JsonIgnore]
        public bool IsBottomBorderSidePresent => (Side & StiBorderSides.Bottom) > 0;
        #endregion

        #region Methods
        /// <summary>
        /// Returns how far the drawn border reaches into the component.
        /// </summary>
        public virtual double GetSizeOffset()
        {
            if (Style == StiPenStyle.None)
                return 0;

            // A double border is drawn as two one-pixel lines with a one-pixel gap.
            if (Style == StiPenStyle.Double)
                return 3;

            return Size;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is StiBorder border) || border.GetType() != GetType())
                return false;

            return border.Side == Side && 
                border.Color == Color && 
                border.Size == Size && 
                border.Style == Style && 
                border.DropShadow == DropShadow && 
                border.ShadowSize == ShadowSize && 
                Equals(border.ShadowBrush, ShadowBrush) && 
                border.Topmost == Topmost;
        }

        public override int GetHashCode()
        {
            return Side.GetHashCode() ^ Color.GetHashCode() ^ Size.GetHashCode() ^ Style.GetHashCode();
        }
        #endregion

        #region Constructors
        public StiBorder()
        {
        }

        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style) 
            : this(side, color, size, style, false, 4d, new StiSolidBrush(Color.Black), false)
        {
        }

        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style, 
            bool dropShadow, double shadowSize, StiBrush shadowBrush, bool topmost)
        {
            this.Side = side;
            this.Color = color;
            this.Size = size;
            this.Style = style;
            this.DropShadow = dropShadow;
            this.ShadowSize = shadowSize;
            this.ShadowBrush = shadowBrush;
            this.Topmost = topmost;
        }
        #endregion
    }
}
