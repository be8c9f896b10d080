namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Base of the schemas that describe an object's files and their options.
    /// </summary>
    public abstract class StiObjectSchema
    {
        #region Properties
        public string Name { get; set; }
        #endregion
    }
}
