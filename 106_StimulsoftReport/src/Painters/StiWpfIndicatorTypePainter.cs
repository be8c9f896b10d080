/*
 * Base class for WPF indicator painters; its default Paint draws nothing and returns
 * RectangleD.Empty unless a subclass overrides it.
 */
#region Using directives

using System.Windows;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Painters
{
    public abstract class StiWpfIndicatorTypePainter : StiIndicatorTypePainter
    {
        #region Methods
        public override RectangleD Paint(object context, StiComponent component, RectangleD rect)
        {
            return RectangleD.Empty;
        }
        #endregion 
    }
}
