using System.IO;
using System.Net;
using System.Text;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client
{
    /// <summary>
    /// Sends a command to a server over HTTP: the command's JSON is posted to the "runcommand" route of
    /// the server's REST interface, which runs it and answers with the command and its results.
    /// </summary>
    public static class StiCommandToWeb
    {
        #region Methods
        public static StiCommand RunCommand(string serverAddress, StiCommand command, int timeout, bool useDefaultCredentials)
        {
            var request = (HttpWebRequest)WebRequest.Create(serverAddress.TrimEnd('/') + "/1/runcommand");
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            request.UseDefaultCredentials = useDefaultCredentials;

            var data = Encoding.UTF8.GetBytes(StiCommandParserHelper.Save(command));
            request.ContentLength = data.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return StiCommandParserHelper.Load(reader.ReadToEnd());
            }
        }
        #endregion
    }
}
