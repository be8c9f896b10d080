using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Paints one type of indicator of a text (data bar, icon set) in a user interface other than
    /// GDI. The WPF painters are given by StiWpfPainterDelegates.IndicatorPainter.
    /// </summary>
    public abstract class StiIndicatorTypePainter
    {
        #region Fields
        private static readonly Dictionary<Type, StiIndicatorTypePainter> painters = new Dictionary<Type, StiIndicatorTypePainter>();
        private static readonly object lockObject = new object();
        #endregion

        #region Methods
        /// <summary>
        /// Returns the painter of the indicator type for the user interface, or null when there is none.
        /// </summary>
        public static StiIndicatorTypePainter GetPainter(Type indicatorType, StiGuiMode guiMode)
        {
            if (indicatorType == null || guiMode != StiGuiMode.Wpf || StiWpfPainterDelegates.IndicatorPainter == null)
                return null;

            lock (lockObject)
            {
                StiIndicatorTypePainter painter;
                if (!painters.TryGetValue(indicatorType, out painter))
                {
                    painter = StiWpfPainterDelegates.IndicatorPainter(indicatorType) as StiIndicatorTypePainter;
                    painters[indicatorType] = painter;
                }
                return painter;
            }
        }

        /// <summary>
        /// Paints the indicator of the component in the rectangle and returns the part of the
        /// rectangle left for the text.
        /// </summary>
        public abstract RectangleD Paint(object context, StiComponent component, RectangleD rect);
        #endregion
    }
}
