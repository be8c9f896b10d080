/*
 * One delegate type for events that carry ReportSavedToCloudEventArgs, taking the sender as
 * object.
 */
namespace Stimulsoft.Controls.Wpf.Ribbon22;

public delegate void ReportSavedToCloudEventHandler(object sender, ReportSavedToCloudEventArgs e);
