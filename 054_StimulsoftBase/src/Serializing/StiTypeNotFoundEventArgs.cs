namespace Stimulsoft.Base.Serializing
{
    /// <summary>
    /// Standard sender and event-args handler for type-not-found events.
    /// </summary>
    public delegate void StiTypeNotFoundEventHandler(object sender, StiTypeNotFoundEventArgs e);
}
