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
        #endregion
    }
}
