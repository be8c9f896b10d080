using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// StiTextEditorEventHandler method handler
    /// </summary>
	public delegate void StiTextEditorEventHandler(object sender, StiTextEditorEventArgs e);
}
