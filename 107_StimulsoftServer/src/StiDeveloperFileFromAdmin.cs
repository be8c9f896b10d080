/*
 * Asks a remote list service for developer files of one type and wraps the outcome in
 * StiFileResponse. Both public overloads feed one private method, which authenticates with either
 * a session key or a user name and password. That method sends a GET through the configured proxy
 * and deserializes a JSON list of files when the status is 200. A response with any other status
 * becomes a failed StiFileResponse carrying the status description.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiDeveloperFileFromAdmin
    {
        public static StiFileResponse GetFiles(string sessionKey, StiDeveloperFileType type)
        {
            return GetFiles(sessionKey, null, null, type);
        }

        public static StiFileResponse GetFiles(string userName, string password, StiDeveloperFileType type)
        {
            return GetFiles(null, userName, password, type);
        }

        private static StiFileResponse GetFiles(string sessionKey, string userName, string password, StiDeveloperFileType type)
        {
           // A null, empty or whitespace session key selects user and password, and a null user or
           // password is sent as an empty value. Every value is URL-escaped before it goes into
           // the query.
           var authentication = string.IsNullOrWhiteSpace(sessionKey)
               ? $"&user={Uri.EscapeDataString(userName ?? string.Empty)}&pass={Uri.EscapeDataString(password ?? string.Empty)}"
               : $"&session={Uri.EscapeDataString(sessionKey)}";

            var query = string.Format("https://admin.vendor.example/list.aspx?{0}&type={1}", authentication, type);

            // ServicePointManager is process-wide, so these protocol flags also apply to every
            // connection opened after this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var httpWebRequest = WebRequest.Create(query) as HttpWebRequest;
            httpWebRequest.Proxy = StiProxy.GetProxy();
            httpWebRequest.Method = "GET";

            // Only a 200 status is deserialized; any other status that reaches here returns
            // MakeWrong with the status description.
            using (var response = httpWebRequest.GetResponse() as HttpWebResponse)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            return StiFileResponse.MakeFine(JsonConvert.DeserializeObject<List<StiDeveloperFile>>(reader.ReadToEnd(), StiJsonHelper.DefaultSerializerSettings));
                        }
                    }
                }

                return StiFileResponse.MakeWrong(response.StatusDescription);
            }
        }

        /// <summary>
        /// The constructor sets ResultSuccess to true, so MakeFine stays successful and MakeWrong
        /// clears it explicitly. On failure ResultFiles stays null.
        /// </summary>
        public class StiFileResponse
        {
            public bool ResultSuccess { get; set; }

            public string ResultMessage { get; set; }

            public List<StiDeveloperFile> ResultFiles { get; set; }

            public static StiFileResponse MakeFine(List<StiDeveloperFile> files)
            {
                return new StiFileResponse { ResultFiles = files };
            }

            public static StiFileResponse MakeWrong(string message)
            {
                return new StiFileResponse { ResultSuccess = false, ResultMessage = message };
            }

            public StiFileResponse()
            {
                ResultSuccess = true;
            }
        }
    }
}
