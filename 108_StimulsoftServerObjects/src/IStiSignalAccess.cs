/*
 * Declares sending signals to a single user or a whole workspace, with overloads for one signal or
 * a list.
 */
using System.Collections.Generic;


namespace Stimulsoft.Server.Objects {
    public interface IStiSignalAccess {

        #region Methods

        void SendToUser(string userKey, List<StiSignal> signals);

        void SendToUser(string userKey, StiSignal signal);

        void SendToWorkspace(string workspaceKey, List<StiSignal> signals);

        void SendToWorkspace(string workspaceKey, StiSignal signal);
        
        #endregion
    }
}
