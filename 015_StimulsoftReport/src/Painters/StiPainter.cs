/*
 * Holds the page watermark contract and the global hooks through which WPF painters are plugged
 * in.
 */
using System.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters;

#region IStiPagePainter
public interface IStiPagePainter
{
    Bitmap GetWatermarkImage(StiPage page, double zoom, bool useMargins);
}
#endregion

#region StiWpfPainterDelegates
public static class StiWpfPainterDelegates
{
    /// <summary>
    /// These static fields are shared across the whole process and stay null until assigned.
    /// Invoking one that is still null throws a NullReferenceException, so callers test it first.
    /// </summary>
    public static StiPainter.GetWpfComponentPainterDelegate ComponentPainter;

    public static StiPainter.GetWpfShapeTypePainterDelegate ShapePainter;

    public static StiPainter.GetWpfIndicatorTypePainterDelegate IndicatorPainter;
}
#endregion
