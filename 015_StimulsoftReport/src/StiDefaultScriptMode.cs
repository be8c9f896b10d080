#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiDefaultScriptMode
    {
        /// <summary>
        /// Auto is zero and therefore the value of any unset field.
        /// </summary>
        Auto,

        Blocks,

        Code
    }
}
