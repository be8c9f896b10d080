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

        Xml
    }
}
