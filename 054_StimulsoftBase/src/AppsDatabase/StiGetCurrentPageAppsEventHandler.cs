/*
 * Declares the handler signature for events that carry StiGetCurrentPageAppsEventArgs.
 */
namespace Stimulsoft.Base.AppsDatabase;

public delegate void StiGetCurrentPageAppsEventHandler(object sender, StiGetCurrentPageAppsEventArgs e);
