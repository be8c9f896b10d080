using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Paints one type of shape in a user interface other than GDI (the shape types draw themselves
    /// with GDI). The WPF painters are given by StiWpfPainterDelegates.ShapePainter.
    /// </summary>
    public abstract class StiShapeTypePainter
    {
        #region Fields
        private static readonly Dictionary<Type, StiShapeTypePainter> painters = new Dictionary<Type, StiShapeTypePainter>();
        private static readonly object lockObject = new object();
        #endregion

        #region Methods
        /// <summary>
        /// Returns the painter of the shape type for the user interface, or null when there is none.
        /// </summary>
        public static StiShapeTypePainter GetPainter(Type shapeType, StiGuiMode guiMode)
        {
            if (shapeType == null || guiMode != StiGuiMode.Wpf || StiWpfPainterDelegates.ShapePainter == null)
                return null;

            lock (lockObject)
            {
                StiShapeTypePainter painter;
                if (!painters.TryGetValue(shapeType, out painter))
                {
                    painter = StiWpfPainterDelegates.ShapePainter(shapeType) as StiShapeTypePainter;
                    painters[shapeType] = painter;
                }
                return painter;
            }
        }

        public abstract void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom);
        #endregion
    }
}
