using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// A border whose four sides each have their own color, size and line style.
    /// </summary>
    public class StiAdvancedBorder : StiBorder
    {
        #region ICloneable
        public override object Clone()
        {
            var border = (StiAdvancedBorder)base.Clone();

            border.TopSide = (StiBorderSide)TopSide.Clone();
            border.LeftSide = (StiBorderSide)LeftSide.Clone();
            border.RightSide = (StiBorderSide)RightSide.Clone();
            border.BottomSide = (StiBorderSide)BottomSide.Clone();

            return border;
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public override StiBorderIdent Ident => StiBorderIdent.AdvancedBorder;

        [StiSerializable]
        public StiBorderSide TopSide { get; set; } = new StiBorderSide();

        [StiSerializable]
        public StiBorderSide LeftSide { get; set; } = new StiBorderSide();

        [StiSerializable]
        public StiBorderSide RightSide { get; set; } = new StiBorderSide();

        [StiSerializable]
        public StiBorderSide BottomSide { get; set; } = new StiBorderSide();

        /// <summary>
        /// Gets the sides whose line style is not None; setting it turns off the sides left out.
        /// </summary>
        [JsonIgnore]
        public override StiBorderSides Side
        {
            get
            {
                var side = StiBorderSides.None;

                if (TopSide.Style != StiPenStyle.None) side |= StiBorderSides.Top;
                if (LeftSide.Style != StiPenStyle.None) side |= StiBorderSides.Left;
                if (RightSide.Style != StiPenStyle.None) side |= StiBorderSides.Right;
                if (BottomSide.Style != StiPenStyle.None) side |= StiBorderSides.Bottom;

                return side;
            }
            set
            {
                // The base constructor sets Side before the sides exist.
                if (TopSide == null) return;

                if ((value & StiBorderSides.Top) == 0) TopSide.Style = StiPenStyle.None;
                if ((value & StiBorderSides.Left) == 0) LeftSide.Style = StiPenStyle.None;
                if ((value & StiBorderSides.Right) == 0) RightSide.Style = StiPenStyle.None;
                if ((value & StiBorderSides.Bottom) == 0) BottomSide.Style = StiPenStyle.None;
            }
        }

        [Browsable(false)]
        [JsonIgnore]
        public override bool IsDefault => 
            TopSide.Style == StiPenStyle.None && 
            LeftSide.Style == StiPenStyle.None && 
            RightSide.Style == StiPenStyle.None && 
            BottomSide.Style == StiPenStyle.None && 
            !DropShadow && 
            !Topmost;
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            return obj is StiAdvancedBorder border && base.Equals(obj) && 
                Equals(border.TopSide, TopSide) && 
                Equals(border.LeftSide, LeftSide) && 
                Equals(border.RightSide, RightSide) && 
                Equals(border.BottomSide, BottomSide);
        }

        public override int GetHashCode()
        {
            return TopSide.GetHashCode() ^ LeftSide.GetHashCode() ^ RightSide.GetHashCode() ^ BottomSide.GetHashCode();
        }
        #endregion
    }
}
