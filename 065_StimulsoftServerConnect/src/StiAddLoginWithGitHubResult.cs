/*
 * Carries the GitHub identifier that results from adding a GitHub login.
 */
namespace Stimulsoft.Server.Connect
{
    public class StiAddLoginWithGitHubResult
    {
        public string GitHubId { get; set; }
    }
}
