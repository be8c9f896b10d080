/*
 * Contract listing the globalized names as separate text and image arrays.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public interface IStiGlobalizationManagerList
    {
        #region Methods
        string[] GetTextGlobalizedNames();

        string[] GetImageGlobalizedNames();
        #endregion
    }
}
