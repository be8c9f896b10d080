/*
 * Contract for an element title: text, visibility and size mode, with font, alignment, colors and
 * JSON support inherited from the extended interfaces.
 */
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard;

public interface IStiTitle : IStiFont, IStiHorAlignment, IStiForeColor, IStiBackColor, Stimulsoft.Base.IStiJsonReportObject
{
    #region Properties
    public string Text { get; set; }

    public bool Visible { get; set; }
    
    public StiTextSizeMode SizeMode { get; set; }
    #endregion
}
