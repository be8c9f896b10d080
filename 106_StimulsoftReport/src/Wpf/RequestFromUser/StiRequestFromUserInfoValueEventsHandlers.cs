/*
 * Defines the handler signature for request-from-user value events: a sender plus value event
 * arguments.
 */
namespace Stimulsoft.Report.Wpf.RequestFromUser
{
    public delegate void StiRequestFromUserInfoValueEventHandlers(object sender, StiRequestFromUserInfoValueEventArgs e);
}
