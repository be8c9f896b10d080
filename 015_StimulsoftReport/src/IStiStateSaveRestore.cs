/*
 * Contract saving and restoring states by a string name, and clearing all of them.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public interface IStiStateSaveRestore
    {
        #region Methods
        void SaveState(string stateName);

        void RestoreState(string stateName);

        void ClearAllStates();
        #endregion
    }
}
