namespace Stimulsoft.Accounts.Wpf.Account
{
    /// <summary>
    /// A row of the team page's lists (a user of the account or an invitation), as its columns show it.
    /// </summary>
    public class StiAccountUserMetadata
    {
        /// <summary>
        /// The key of an invitation (users are matched by their name).
        /// </summary>
        public string Key { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Role { get; set; }

        public string Created { get; set; }

        public bool Enabled { get; set; }
    }
}
