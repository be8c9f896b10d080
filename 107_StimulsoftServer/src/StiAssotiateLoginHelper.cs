#if SERVER
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;


namespace Stimulsoft.Server
{
    /// <summary>
    /// Utility class for working social networks
    /// </summary>
    internal static class StiAssotiateLoginHelper
    {
        internal static Dictionary<string, string> GetGoogleUserInfoList(string token)
        {
            try
            {
                var Url = $"https://www.googleapis.com/oauth2/v2/userinfo?access_token={token}";
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                var webrequest = (HttpWebRequest)WebRequest.Create(Url);
                webrequest.Method = "GET";
                webrequest.ContentType = "application/x-www-form-urlencoded";
                webrequest.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                using (var sReader = new StreamReader(webrequest.GetResponse().GetResponseStream()))
                {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(sReader.ReadToEnd());
                }
            }
            catch
            {
                return null;
            }
        }

        internal static Dictionary<string, string> GetGitHubUserInfoList(string token)
        {
            Uri url = new Uri("https://api.github.com/");
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            using (var client = new HttpClient { BaseAddress = url })
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
                client.DefaultRequestHeaders.Add("User-Agent", "Awesome-Octocat-App");
                client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                using (var response = client.GetAsync("user").GetAwaiter().GetResult())
                {
                    var content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (content == null)
                        return null;

                    return Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(content);
                }
            }
        }
    }
}
#endif
