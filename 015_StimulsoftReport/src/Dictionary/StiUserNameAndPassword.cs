namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The user name and password that the user typed when a connection asked for them, and whether they are kept for the next connections.
    /// </summary>
    public class StiUserNameAndPassword
    {
        #region Properties
        public string UserName { get; }

        public string Password { get; }

        public bool CacheData { get; }
        #endregion

        public StiUserNameAndPassword(string userName, string password) : this(userName, password, false)
        {
        }

        public StiUserNameAndPassword(string userName, string password, bool cacheData)
        {
            this.UserName = userName;
            this.Password = password;
            this.CacheData = cacheData;
        }
    }
}
