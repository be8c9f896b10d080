using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base of the painters that draw components in the Avalonia viewer; painters of components that grow with their
    /// content measure it.
    /// </summary>
    public abstract class StiWpfPainter : StiPainter
    {
        /// <summary>
        /// Returns the size the component needs at the width.
        /// </summary>
        public virtual SizeD Measure(double width, StiComponent comp)
        {
            return SizeD.Empty;
        }
    }
}
