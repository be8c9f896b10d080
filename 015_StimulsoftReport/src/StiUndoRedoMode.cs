#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiUndoRedoMode
    {
        /// <summary>
        /// Json is zero, so an unset mode selects Json.
        /// </summary>
        Json,

        Xml,

        /// <summary>
        /// The states are written by the serializer of the properties, as XML (another name of Xml).
        /// </summary>
        Property = Xml
    }
}
