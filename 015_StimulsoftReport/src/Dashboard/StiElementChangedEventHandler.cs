/*
 * Signature for handlers of element-changed events, which receive the sender and the change
 * arguments.
 */
namespace Stimulsoft.Report.Dashboard
{
    public delegate void StiElementChangedEventHandler(object sender, StiElementChangedArgs e);
}
