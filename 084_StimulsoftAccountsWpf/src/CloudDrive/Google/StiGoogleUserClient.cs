/*
 * Looks up the email of the signed-in Google account by sending the saved access token to the
 * version 2 userinfo endpoint and reading the email field of its JSON reply.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    internal static class StiGoogleUserClient
    {
        #region Methods

        /// <summary>
        /// Returns null on any failure inside the try. That covers having no saved tokens, since
        /// the token is first dereferenced inside the try, as well as a failed request or a
        /// response without an email.
        /// </summary>
        internal static string GetEmail()
        {
            var token = StiGoogleCloudHelper.LoadTokensFromFile();

            try
            {
                string url = $"https://www.googleapis.com/oauth2/v2/userinfo?access_token={token.AccessToken}";

                // Changes the allowed protocols for the whole process.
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
    }
}
