/*
 * Runs the interactive Google Drive sign-in and reads the account email. ProcessOAuthAsync shows
 * the social OAuth dialog, owned by the window handle given to the constructor. It exchanges the
 * returned code through ExchangeCodeAtTokenAsync and saves the tokens with StiGoogleCloudHelper.
 * StiGoogleDriveClient later loads those tokens to build its Drive client.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using Google.Apis.Http;
using Google.Apis.Services;
using Google.Apis.Upload;
using Google.Apis.Util.Store;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.Authorization.Social;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiUserCommands;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    internal partial class StiGoogleDriveService
    {
        #region Methods

        /// <summary>
        /// Returns true when the tokens were obtained and saved, and false when the exchange or the
        /// saving throws. When the dialog is closed without confirmation, it throws
        /// StiGoogleAuthCanceledException, which GetDriveItemsAsync passes on to its caller.
        /// </summary>
        internal async Task<bool> ProcessOAuthAsync()
        {
            await Task.Delay(10);

            var window = new StiSocialOAuthWindow(StiAuthSocial.GoogleDrive);
            StiWindowHelper.SetOwner(window, this.IntPtr);
            if (window.ShowDialog().GetValueOrDefault())
            {
                try
                {
                    var code = window.OAuthCode;
                    var token = await ExchangeCodeAtTokenAsync(code);
                    StiGoogleCloudHelper.SaveTokensToFile(token);
                }
                catch
                {
                    return false;
                }

                return true;
            }

            throw new StiGoogleAuthCanceledException();
        }

        /// <summary>
        /// Reads the email stored with the saved tokens, with no network call. Returns null when no
        /// tokens are saved, and an empty string if loading throws.
        /// </summary>
        internal static string GetUserEmail()
        {
            try
            {
                var token = StiGoogleCloudHelper.LoadTokensFromFile();
                return token?.Email;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Asks the userinfo endpoint for the email of the given access token. Any failure,
        /// including a response without an email key, returns null.
        /// </summary>
        private static string GetUserEmail(string token)
        {
            try
            {
                string url = $"https://www.googleapis.com/oauth2/v3/userinfo?access_token={token}";

                // This sets the allowed protocols for the whole process, not only for this
                // request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.ContentType = "application/x-www-form-urlencoded";
                request.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

                WebResponse response = request.GetResponse();
                using (StreamReader stream = new StreamReader(response.GetResponseStream()))
                {
                    string content = stream.ReadToEnd();
                    var values = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                    return values["email"];
                }
            }
            catch
            {
                return null;
            }
        }

        #endregion

        public IntPtr IntPtr { get; }

        internal StiGoogleDriveService(IntPtr intPtr)
        {
            IntPtr = intPtr;
        }
    }
}
