using System;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    /// <summary>
    /// Thrown when the user closes the Google sign-in window without signing in; the Google Drive pages then close the menu.
    /// </summary>
    internal class StiGoogleAuthCanceledException : Exception
    {
    }
}
