/*
 * Four social providers, numbered implicitly from Google 0 to Facebook 3.
 */
namespace Stimulsoft.Accounts.Wpf
{
    public enum StiAuthSocial
    {
        Google,
        GoogleDrive,
        Github,

        Facebook
    }
}
