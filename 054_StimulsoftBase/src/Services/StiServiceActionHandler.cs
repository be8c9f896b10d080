/*
 * A delegate for service action events, taking the sender and a StiServiceActionEventArgs.
 */
namespace Stimulsoft.Base.Services
{
    public delegate void StiServiceActionHandler(object sender, StiServiceActionEventArgs e);
}
