using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Host
{
    /// <summary>
    /// The host of the report server on this machine: it answers the server's REST route "runcommand" (the clients'
    /// StiCommandToWeb posts a command's JSON to &lt;server&gt;/1/runcommand) as the route's handler does: the command
    /// runs through StiCommandToServer.RunCommand and the answer is the command with its results, as JSON. It starts the
    /// server's core (the processors that run queued tasks, send e-mails and clean up) and keeps the storage in the
    /// database that the arguments name (MariaDB on this machine by default).
    /// Arguments: --url http://127.0.0.1:8090/  --mysql "Server=127.0.0.1;Database=sti;User ID=sti;Password=sti"
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var url = GetArgument(args, "--url") ?? "http://127.0.0.1:8090/";
            var mysql = GetArgument(args, "--mysql") ?? "Server=127.0.0.1;Database=sti;User ID=sti;Password=sti";

            using (var host = StiServerHost.Start(url, mysql))
            {
                Console.WriteLine($"Stimulsoft Server listens on {host.Url} (POST {host.Url}1/runcommand); Ctrl+C stops it.");

                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }

        private static string GetArgument(string[] args, string name)
        {
            var index = Array.IndexOf(args, name);
            return index >= 0 && index + 1 < args.Length ? args[index + 1] : null;
        }
    }

    /// <summary>
    /// The running server: its core and the listener of its route.
    /// </summary>
    public sealed class StiServerHost : IDisposable
    {
        #region Fields
        private readonly HttpListener listener = new HttpListener();

        private readonly StiCore core = new StiCore(true, true);

        private readonly Thread thread;
        #endregion

        #region Properties
        public string Url { get; }
        #endregion

        #region Methods
        public static StiServerHost Start(string url, string mysqlConnectionString)
        {
            // The settings, as a host's web configuration gives them: the storage in MySQL/MariaDB.
            StiServerConfig.Storage.DatabaseType = PriviVelType.MySql;
            StiServerConfig.Storage.MySqlConnectionString = mysqlConnectionString;
            StiServerConfig.Storage.BinaryStorageType = StiBinaryStorageType.Database;
            StiServerConfigFromWebLoader.IsInitializedByWebConfig = true;

            // The server's own address, where its checks (042) send their commands.
            url = url.EndsWith("/") ? url : url + "/";
            StiServerConfig.Web.CoreUrl = url.TrimEnd('/');

            return new StiServerHost(url);
        }

        public void Dispose()
        {
            listener.Close();
            core.Stop();
            thread.Join(TimeSpan.FromSeconds(5));
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception exception) when (exception is HttpListenerException || exception is ObjectDisposedException || exception is InvalidOperationException)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            try
            {
                var path = context.Request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
                if (context.Request.HttpMethod != "POST" || !path.EndsWith("/1/runcommand"))
                {
                    context.Response.StatusCode = 404;
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding ?? Encoding.UTF8))
                    body = reader.ReadToEnd();

                StiCommand result;
                try
                {
                    result = StiCommandToServer.RunCommand(StiCommandParserHelper.Load(body));
                }
                catch (Exception exception)
                {
                    // A body that is no command is answered as the route answers it: an exception command.
                    result = new StiSystemCommands.Exception(StiNotice.Create(exception.Message));
                }

                var bytes = Encoding.UTF8.GetBytes(result.SaveToString());
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception);
                context.Response.StatusCode = 500;
            }
            finally
            {
                context.Response.Close();
            }
        }
        #endregion

        private StiServerHost(string url)
        {
            Url = url;
            core.Start(true);

            listener.Prefixes.Add(url);
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "Stimulsoft Server host" };
            thread.Start();
        }
    }
}
