namespace Stimulsoft.Base.Serializing
{
    /// <summary>
    /// Standard sender and event-args handler for type-not-found events.
    /// </summary>
    public delegate void StiTypeNotFoundEventHandler(object sender, StiTypeNotFoundEventArgs e);

    /// <summary>
    /// Names a type that the serializer could not find; a handler may supply the type to use.
    /// </summary>
    public class StiTypeNotFoundEventArgs : System.EventArgs
    {
        #region Properties
        public string TypeName { get; }

        public System.Type Type { get; set; }
        #endregion

        #region Methods
        public StiTypeNotFoundEventArgs(string typeName)
        {
            this.TypeName = typeName;
        }
        #endregion
    }
}
