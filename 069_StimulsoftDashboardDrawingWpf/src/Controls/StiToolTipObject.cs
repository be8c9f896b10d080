/*
 * Supplies the alignment and font that the HTML tooltip helpers read when measuring and drawing:
 * centred both ways and Arial 12 unless changed.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Controls;

internal class StiToolTipObject : IStiHorAlignment, IStiVertAlignment, IStiFont
{
    #region IStiHorAlignment
    public StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Center;
    #endregion

    #region IStiVertAlignment
    public StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Center;
    #endregion

    #region IStiFont
    public Font Font { get; set; } = new("Arial", 12);
    #endregion
}
