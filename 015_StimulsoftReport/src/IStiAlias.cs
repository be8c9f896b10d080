/*
 * Contract for any object carrying a readable, writable Alias string.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public interface IStiAlias
    {
        #region Properties
        string Alias { get; set; }
        #endregion
    }
}
