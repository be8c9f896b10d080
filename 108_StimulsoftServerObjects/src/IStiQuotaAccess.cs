/*
 * Declares quota checks for new workspaces and new users, plus a plan lookup by workspace key.
 */
namespace Stimulsoft.Server.Objects {
    public interface IStiQuotaAccess {

        #region Methods

        bool IsAllowedNewWorkspace();
        
        bool IsAllowedNewUser(string workspaceKey);

        StiPlan GetPlan(string workspaceKey);

        #endregion
    }
}
