namespace Stimulsoft.Base.Serializing
{
    /// <summary>
    /// Standard sender and event-args handler for property-not-found events.
    /// </summary>
    public delegate void StiPropertyNotFoundEventHandlers(object sender, StiPropertyNotFoundEventArgs e);
}
