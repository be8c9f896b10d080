// Stand-in: the exchange of the Google sign-in's code for the Drive tokens at Google's token service (the rest of
// src/CloudDrive/Google/StiGoogleDriveService). Google is not reached: the exchange refuses (not signed in).
using System;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    internal partial class StiGoogleDriveService
    {
        private Task<StiGoogleToken> ExchangeCodeAtTokenAsync(string code)
        {
            return Task.FromException<StiGoogleToken>(new InvalidOperationException("Google is not reached: not signed in."));
        }
    }
}
