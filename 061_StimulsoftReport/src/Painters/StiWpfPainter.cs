using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base of the painters that draw components with WPF (into the DrawingContext of the paint
    /// arguments); StiPainter finds them through the components' StiWpfPainter attributes.
    /// </summary>
    public abstract class StiWpfPainter : StiPainter
    {
        #region Methods
        /// <summary>
        /// Returns the size the component needs at the width; painters of components that grow with
        /// their content measure it.
        /// </summary>
        public virtual SizeD Measure(double width, StiComponent comp)
        {
            return SizeD.Empty;
        }

        /// <summary>
        /// Returns a new painter of this assembly named after the type: the name of the type with its
        /// suffix replaced by the painter's (StiOvalShapeType: StiOvalWpfShapeTypePainter); null when
        /// this assembly holds none.
        /// </summary>
        private static object CreateTypePainter(Type type, string suffix, string painterSuffix)
        {
            if (type == null || !type.Name.EndsWith(suffix))
                return null;

            var name = typeof(StiWpfPainter).Namespace + "." + type.Name.Substring(0, type.Name.Length - suffix.Length) + painterSuffix;
            var painterType = typeof(StiWpfPainter).Assembly.GetType(name);
            return painterType != null && !painterType.IsAbstract ? Activator.CreateInstance(painterType) : null;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The engine asks StiWpfPainterDelegates for the WPF painters of the shape types and the
        /// indicators, which the component painters of this assembly draw with; they are given here,
        /// before the first of these painters draws.
        /// </summary>
        static StiWpfPainter()
        {
            StiWpfPainterDelegates.ShapePainter = shapeType => CreateTypePainter(shapeType, "ShapeType", "WpfShapeTypePainter");
            StiWpfPainterDelegates.IndicatorPainter = indicatorType => CreateTypePainter(indicatorType, "Indicator", "WpfIndicatorTypePainter");
        }
        #endregion
    }
}
