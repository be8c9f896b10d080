/*
 * Plain holder for a user's login name, display name and subscription key.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiUserData
    {
        #region Properties
        public string UserName { get; set; }

        public string DisplayName { get; set; }

        public string SubscriptionKey { get; set; }
        #endregion
    }
}
