using Stimulsoft.Report.Components;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// The four margins that a preview of the ribbon's margins menu draws (left, right, top, bottom).
    /// </summary>
    public class StiBoundsAlignInfo
    {
        #region Properties
        public double Left { get; }

        public double Right { get; }

        public double Top { get; }

        public double Bottom { get; }

        /// <summary>The wide preset: twice the normal margin on each side.</summary>
        public static StiBoundsAlignInfo WideMargins =>
            new StiBoundsAlignInfo(StiMargins.NormalMargin * 2, StiMargins.NormalMargin * 2, StiMargins.NormalMargin * 2, StiMargins.NormalMargin * 2);
        #endregion

        #region Methods
        /// <summary>True when the preset has the page's margins.</summary>
        public static bool EqualsMargins(StiBoundsAlignInfo info, StiMargins margins) =>
            info != null && margins != null &&
            info.Left == margins.Left && info.Right == margins.Right && info.Top == margins.Top && info.Bottom == margins.Bottom;
        #endregion

        public StiBoundsAlignInfo(double left, double right, double top, double bottom)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }
    }
}
