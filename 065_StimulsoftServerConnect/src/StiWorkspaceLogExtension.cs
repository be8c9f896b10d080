/*
 * Extension methods that delete, refresh and save a workspace log entry through the server
 * connection it is registered with, using the logs part of the account connection for delete and
 * lookup. Delete and Refresh need IsStored first. Save sets it and Delete clears it.
 */
using System;
using Stimulsoft.Base;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static class StiWorkspaceLogExtension
    {
        #region Methods
        public static StiServerConnection Connection(this StiWorkspaceLog log)
        {
            return StiServerConnection.GetConnection(log);
        }
        public static StiAccountConnection AccountConnection(this StiWorkspaceLog log)
        {
            return StiServerConnection.GetConnection(log).Accounts;
        }
        public static Task DeleteAsync(this StiWorkspaceLog log)
        {
            // This async path calls the logs connection directly, so it neither checks nor clears
            // IsStored the way Delete does.
            return log.AccountConnection().Logs.DeleteByKeyAsync(log.Key);
        }
        public static void Delete(this StiWorkspaceLog log)
        {
            log.CheckIsStored();
            log.AccountConnection().Logs.DeleteByKey(log.Key);
            log.IsStored = false;
        }
        public static async Task<StiWorkspaceLog> RefreshAsync(this StiWorkspaceLog log)
        {
            var result = await Task.Run(() => { return log.Refresh(); });
            return result;
        }
        public static StiWorkspaceLog Refresh(this StiWorkspaceLog log)
        {
            log.CheckIsStored();

            var con = log.AccountConnection().Logs.GetByKey(log.Key);
            // A null lookup result is turned into an exception, so the caller never keeps stale
            // data that looks refreshed.
            if (con == null) throw new NullReferenceException("This log item is not found on the server!");

            var WorkspaceLogString = con.SaveToString();
            // Loading the saved string into this instance overwrites its values in place instead
            // of replacing the object.
            log.LoadFromString(WorkspaceLogString);

            return log;
        }
        public static async Task<StiWorkspaceLog> SaveAsync(this StiWorkspaceLog action)
        {
            var result = await Task.Run(() => { return action.Save(); });
            return result;
        }
        public static StiWorkspaceLog Save(this StiWorkspaceLog log)
        {
            var commandResult = new Objects.StiWorkspaceLogCommands.Save
            {
                Log = log
            };

            log.Connection().RunCommand(commandResult);
            log.IsStored = true;

            return log;
        }
        #endregion
    }
}
