/*
 * Carries the Facebook identifier that results from adding a Facebook login.
 */
namespace Stimulsoft.Server.Connect
{
    public class StiAddLoginWithFacebookResult
    {
        public string FacebookId { get; set; }
    }
}
