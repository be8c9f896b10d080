namespace Stimulsoft.Server
{
    /// <summary>
    /// The names of the columns that the server's queries name.
    /// </summary>
    internal static class StiNameH
    {
        public const string AuthType = "AuthType";
        public const string Created = "Created";
        public const string Deleted = "Deleted";
        public const string Enabled = "Enabled";
        public const string FirstName = "FirstName";
        public const string GitHubId = "GitHubId";
        public const string GoogleId = "GoogleId";
        public const string Key = "Key";
        public const string LastName = "LastName";
        public const string UserKey = "UserKey";
        public const string UserName = "UserName";
        public const string WorkspaceKey = "WorkspaceKey";
    }
}
