// Stand-in: the Google sign-in of the sign-in window's pages (an OAuth exchange with Google's servers), which is not
// reached here. It refuses: no token is given and no user info is read.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.Authorization.Social
{
    internal static class StiAuthGoogleService
    {
        internal static Task<string> AuthProcessedAsync(Window window)
        {
            throw new NotSupportedException("The Google sign-in is not available.");
        }

        internal static Task<Dictionary<string, string>> GetUserInfoList(string token)
        {
            throw new NotSupportedException("The Google sign-in is not available.");
        }
    }
}
