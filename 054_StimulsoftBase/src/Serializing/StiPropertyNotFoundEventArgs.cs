namespace Stimulsoft.Base.Serializing
{
    /// <summary>
    /// Standard sender and event-args handler for property-not-found events.
    /// </summary>
    public delegate void StiPropertyNotFoundEventHandlers(object sender, StiPropertyNotFoundEventArgs e);

    /// <summary>
    /// Names a property that the serializer could not find on the object it reads.
    /// </summary>
    public class StiPropertyNotFoundEventArgs : System.EventArgs
    {
        #region Properties
        public object Object { get; }

        public string PropertyName { get; }

        public string Value { get; }
        #endregion

        #region Methods
        public StiPropertyNotFoundEventArgs(object obj, string propertyName, string value)
        {
            this.Object = obj;
            this.PropertyName = propertyName;
            this.Value = value;
        }
        #endregion
    }
}
