#region Using directives

using System.Windows;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;

#endregion

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base type for shape painters that draw onto a WPF DrawingContext.
    /// </summary>
    public abstract class StiWpfShapeTypePainter : StiShapeTypePainter
    {
    }
}
