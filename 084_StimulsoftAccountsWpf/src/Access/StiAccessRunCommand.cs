/*
 * Sends a serialized request command as an HTTP POST to a remote endpoint whose path ends with the
 * command name, authenticated by the current session key. It returns the response body as text.
 * The synchronous sender does the work, the task wrapper moves it onto the thread pool, and any
 * failure surfaces as null rather than an exception.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Net.Cache;
using System.Threading.Tasks;
using Stimulsoft.AI.Objects.Commands.Request;
using Stimulsoft.Base;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Client;

namespace Stimulsoft.Accounts.Wpf.Access
{
	internal static class StiAccessRunCommand
	{
        #region Methods.Static
        /// <summary>
        /// Runs the blocking send on the thread pool so the caller is not blocked.
        /// </summary>
        public static Task<string> RunCommandTask(StiRequestCommand command, string commandName)
		{
			return Task.Run(() => RunCommand(command, commandName));
		}

        private static string RunCommand(StiRequestCommand command, string commandName)
        {
            try
            {
                // ServicePointManager is process-wide, so this setting also affects other requests
                // in the process.
                ServicePointManager.SecurityProtocol = StiClientConfiguration.SecurityProtocol;
                var request = WebRequest.Create("https://ai.service.example/database/" + commandName);
                request.Headers.Add("SessionKey", StiUserInfo.Connection.SessionKey);
                request.Proxy = StiProxy.GetProxy();
                request.Method = "POST";

                string dataString = command.SaveToString();
                byte[] bytes = StiGZipHelper.ConvertStringToByteArray(dataString);

                // The length must be set before the request stream is opened.
                request.ContentLength = bytes.Length;
                request.ContentType = "application/json";

                using (Stream reqStream = request.GetRequestStream())
                    reqStream.Write(bytes, 0, bytes.Length);

                // Two minutes is 120000 milliseconds.
                request.Timeout = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
                request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);

                string data_answer;
                using (var engresponse = request.GetResponse())
                using (var engresStream = new StreamReader(engresponse.GetResponseStream(), Encoding.UTF8))
                    data_answer = engresStream.ReadToEnd();

                return data_answer;
            }
            catch
            {
                // Any exception becomes null, including an error status thrown by GetResponse, so
                // callers must check for null.
                return null;
            }
        }
        #endregion
    }
}
