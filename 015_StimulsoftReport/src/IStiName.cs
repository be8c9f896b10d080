/*
 * Contract for any object carrying a readable, writable Name string.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public interface IStiName
    {
        #region Properties
        string Name { get; set; }
        #endregion
    }
}
