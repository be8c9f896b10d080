/*
 * Declares a viewer window that holds a report, sets its taskbar, top-level and owner settings,
 * and shows modelessly or as a dialog.
 */
using Stimulsoft.Report.Render;

namespace Stimulsoft.Report.Viewer;

public interface IStiViewerForm
{
    StiReport Report { get; set; }

    bool ShowInTaskbar { get; set; }

    bool TopLevel { get; set; }

    object ViewerOwner { get; set; }

    object GetOwner(object form);

    void ShowViewer();

    void ShowDialogViewer();

    /// <summary>
    /// The overloads take the owner window as a plain object.
    /// </summary>
    void ShowViewer(object win32Window);

    void ShowDialogViewer(object win32Window);
}

/// <summary>
/// Lists the page layouts a viewer can use.
/// </summary>
public enum StiPageViewMode
{
    SinglePage,
    Continuous,
    MultiplePages
}

public delegate void StiProgressChangedEventHandler(object sender, StiProgressChangedEventArgs e);
