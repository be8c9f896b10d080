/*
 * Holds a single process-wide server connection created by Init, builds initials from the current
 * account user, and clears session and account state on logout.
 */
namespace Stimulsoft.Accounts.Wpf.Authorization
{
    public sealed class StiServerUserInfo
    {
        private StiServerUserInfo(string address)
        {
            this.Connection = new Stimulsoft.Server.Connect.StiServerConnection(address);
        }

        internal Stimulsoft.Server.Connect.StiServerConnection Connection { get; }

        /// <summary>
        /// Null until Init is called; each call to Init replaces the previous instance and its
        /// connection.
        /// </summary>
        public static StiServerUserInfo Current { get; private set; }

        public static void Init(string address)
        {
            StiServerUserInfo.Current = new StiServerUserInfo(address);
        }

        /// <summary>
        /// Reads the current account user, not the server account, so that user must be set. For
        /// example, first and last names beginning with A and B give "AB".
        /// </summary>
        public string GetInitials()
        {
            var result = string.Empty;
            if (!string.IsNullOrEmpty(Base.Server.StiAccountSettings.CurrentAccount.User.FirstName))
                result += Base.Server.StiAccountSettings.CurrentAccount.User.FirstName[0].ToString();

            if (!string.IsNullOrEmpty(Base.Server.StiAccountSettings.CurrentAccount.User.LastName))
                result += Base.Server.StiAccountSettings.CurrentAccount.User.LastName[0].ToString();

            return result;
        }

        internal void Logout()
        {
            // Clears the session key, the current role and workspace, and the server account user
            // in one step.
            Connection.SessionKey = null;
            Connection.Accounts.Roles.Current = null;
            Connection.Accounts.Workspaces.Current = null;
            Base.Server.StiAccountSettings.ServerAccount.User = null;
        }
    }
}
