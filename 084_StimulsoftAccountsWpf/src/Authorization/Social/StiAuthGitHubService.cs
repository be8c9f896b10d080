/*
 * Runs a GitHub OAuth authorization from the desktop. It starts a local HttpListener, opens the
 * authorize page in the default browser and waits for the single redirect request. It answers that
 * request with a localized "return to the app" HTML page and returns the authorization code. The
 * random state sent in the URL must come back unchanged, or the method throws.
 */
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Base.Localization;
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.Authorization.Social
{
    internal static class StiAuthGitHubService
    {
        internal static async Task<string> AuthProcessedAsync(Window window)
        {
            string state = StiAuthSocialHelper.RandomDataBase64url(32);
            string redirectUri = string.Format("http://localhost:1234/", IPAddress.Loopback, GetRandomUnusedPort());

            HttpListener http = new HttpListener();
            http.Prefixes.Add(redirectUri);
            http.Start();

            string url = $"https://github.com/login/oauth/authorize?client_id=YOUR_GITHUB_CLIENT_ID&redirect_uri={redirectUri}&state={state}";
            Process.Start(url);

            // Only the first incoming request is handled; the listener is stopped once the
            // response has been written.
            var context = await http.GetContextAsync();

            if (window != null)
                window.Activate();

            var response = context.Response;
            string responseString = GetHtmlReturnToApp();
            byte[] buffer = Encoding.UTF8.GetBytes(responseString);
            response.ContentLength64 = buffer.Length;

            var responseOutput = response.OutputStream;
            // The write is not awaited, so the validation below runs meanwhile. The continuation
            // closes the stream and stops the listener whether or not that validation throws.
            var t = responseOutput.WriteAsync(buffer, 0, buffer.Length).ContinueWith((task) =>
            {
                responseOutput.Close();
                http.Stop();
                Console.WriteLine("HTTP server stopped.");
            });

            if (context.Request.QueryString.Get("error") != null)
                throw new Exception($"OAuth authorization error: {context.Request.QueryString.Get("error")}.");

            if ((context.Request.QueryString.Get("code") == null) || (context.Request.QueryString.Get("state") == null))
                throw new Exception($"OAuth authorization error: {context.Request.QueryString.Get("error")}.");

            string code = context.Request.QueryString.Get("code");
            string incoming_state = context.Request.QueryString.Get("state");

            // A different state means the redirect was not produced by this request, so no code is
            // returned.
            if (incoming_state != state)
                throw new Exception($"Received request with invalid state ({incoming_state})");

            return code;
        }

        /// <summary>
        /// Binding to port 0 lets the OS pick a free loopback port, which is read back and then
        /// released.
        /// </summary>
        private static int GetRandomUnusedPort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string GetHtmlReturnToApp()
        {
            string text = Loc.Get("Notices", "NotificationReturnToDesigner");
            // The page refreshes to another site after 10 seconds.
            return "" +
                $"<html><head><meta charset='utf-8'><meta http-equiv='refresh' content='10;url=https://google.com'></head>" +
                $"<body style = \"font-family: 'Open Sans',sans-serif; font-weight: 400; font-size: 28px; color: #3e3e3e;\">" +
                $"<div style = \"display: flex; align-items: center; justify-content: center; height: 80%;\">" +
                $"<div>{text}</div>" +
                $"</div></body></html>";
        }
    }
}
