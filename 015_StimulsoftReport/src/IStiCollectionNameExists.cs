/*
 * Contract answering whether a collection already holds a given name.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public interface IStiCollectionNameExists
    {
        #region Methods
        bool ExistsName(string name);
        #endregion
    }
}
