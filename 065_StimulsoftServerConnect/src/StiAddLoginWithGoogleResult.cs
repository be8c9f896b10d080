/*
 * Carries the Google identifier that results from adding a Google login.
 */
namespace Stimulsoft.Server.Connect
{
    public class StiAddLoginWithGoogleResult
    {
        public string GoogleId { get; set; }
    }
}
