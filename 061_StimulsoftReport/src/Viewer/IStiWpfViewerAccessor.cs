using Stimulsoft.Base;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer;

/// <summary>
/// Interface with StiWpfViewerControl methods, which can be called from a dashboard.
/// </summary>
public interface IStiWpfViewerAccessor
{
    #region Methods
    /// <summary>
	/// Checking the Parameters button.
	/// </summary>
    void CheckParametersButton();

    /// <summary>
    /// Unchecking the Parameters button.
    /// </summary>
    void UncheckParametersButton();

    /// <summary>
    /// Enables the Parameters button.
    /// </summary>
    void EnableParametersButton();

    /// <summary>
    /// Refreshes the report panel.
    /// </summary>
    void RefreshDashboard();

    /// <summary>
    /// Gets the report.
    /// </summary>
    IStiReport GetReport();

    /// <summary>
    /// Gets the current report(from viewer tree).
    /// </summary>
    IStiReport GetCurrentReport();

    /// <summary>
    /// Returns a panel for the rendering of the viewer dialogs.
    /// </summary>
    System.Windows.Controls.ContentPresenter GetPanelDialogs();

    /// <summary>
    /// Invokes an event, when the Submit button is pressed.
    /// </summary>
    bool OnSubmit();

    /// <summary>
    /// Invokes an event, when the Reset button is pressed.
    /// </summary>
    bool OnReset();

    /// <summary>
    /// Blocks the form's closing on the event OnFormClosing.
    /// </summary>
    bool BlockFormClose { get; set; }
    #endregion
}
