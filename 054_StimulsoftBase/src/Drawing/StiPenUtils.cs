using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Converts the styles of report pens to GDI+ pen styles.
    /// </summary>
    public static class StiPenUtils
    {
        #region Methods
        /// <summary>
        /// Returns the GDI+ dash style of the pen style; Double and None draw as solid lines.
        /// </summary>
        public static DashStyle GetPenStyle(StiPenStyle penStyle)
        {
            switch (penStyle)
            {
                case StiPenStyle.Dash:
                    return DashStyle.Dash;

                case StiPenStyle.DashDot:
                    return DashStyle.DashDot;

                case StiPenStyle.DashDotDot:
                    return DashStyle.DashDotDot;

                case StiPenStyle.Dot:
                    return DashStyle.Dot;

                default:
                    return DashStyle.Solid;
            }
        }
        #endregion
    }
}
