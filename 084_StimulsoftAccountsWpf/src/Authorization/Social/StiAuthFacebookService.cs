/*
 * Signs the user in through the Facebook OAuth 2.0 dialog from a desktop window and returns an
 * access token. AuthProcessedAsync first creates a random state and a PKCE verifier/challenge
 * pair. It then starts an HttpListener on a free loopback port, opens the authorization URL in the
 * default browser and waits for the one redirect that carries the code. After answering the
 * browser with a small HTML page and checking the error, code and state parameters, it passes the
 * code, verifier and redirect URI to ExchangeCodeAtTokenAsync, which posts them to the token
 * endpoint. GetUserInfoList is a separate call that sends a token to a user-info URL and returns
 * the JSON fields as a dictionary.
 */
using Newtonsoft.Json;
using Stimulsoft.Accounts.Wpf.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.Authorization.Social
{
    internal static class StiAuthFacebookService
    {
        private const string ClientID = "YOUR_FACEBOOK_APP_ID";
        private const string ClientSecret = "YOUR_FACEBOOK_APP_SECRET";

        // 1. facebook authorization
        private const string AuthorizationEndpoint = "https://www.facebook.com/v8.0/dialog/oauth";

        private const string redirectUrl = "https://www.facebook.com/connect/login_success.html/";

        /// <summary>
        /// Returns whatever ExchangeCodeAtTokenAsync returns, which is the access token or null. It
        /// throws when the redirect has an error, lacks code or state, or has a state different
        /// from the one made here. Only the first request that reaches the listener is read, and it
        /// is treated as the OAuth redirect.
        /// </summary>
        internal static async Task<string> AuthProcessedAsync(Window window)
        {
            // Generates state and PKCE values.
            string state = RandomDataBase64url(32);
            // 32 random bytes give 43 base64url characters, which is 44 base64 characters minus
            // one '=' of padding. The challenge is the SHA-256 of the ASCII verifier: a 32-byte
            // hash, so also 43 characters, which matches the S256 method sent below.
            string codeVerifier = RandomDataBase64url(32);
            string codeChallenge = Base64urlencodeNoPadding(GetSha256(codeVerifier));

            // This local value, not the class constant of the same name, goes into both the
            // authorization request and the token exchange; OAuth requires the two to match. The
            // trailing '/' is needed because HttpListener prefixes must end with one.
            string redirectUrl = $"http://{IPAddress.Loopback}:{GetRandomUnusedPort()}/";

            // Creates a redirect URI using an available port on the loopback address.

            // Creates an HttpListener to listen for requests on that redirect URI.
            HttpListener http = new();
            http.Prefixes.Add(redirectUrl);
            http.Start();

            // 4. Creates the OAuth 2.0 authorization request.
            string authorizationRequest = $"{AuthorizationEndpoint}" +
                                          $"?client_id={ClientID}" +
                                          "&display=popup" +
                                          $"&redirect_uri={redirectUrl}" +
                                          $"&state={state}" +
                                          $"&code_challenge={codeChallenge}" +
                                          "&code_challenge_method=S256";

            // Opens request in the browser.
            Process.Start(authorizationRequest);

            // 5. Waits for the OAuth authorization response.
            HttpListenerContext context = await http.GetContextAsync();

            // Brings the application window back to the front once the browser has delivered the
            // redirect.
            window.Activate();

            // Sends an HTTP response to the browser.
            HttpListenerResponse response = context.Response;
            string htmlText = GetHtmlReturnToApp();

            byte[] buffer = Encoding.UTF8.GetBytes(htmlText);
            // Set before anything is written, because the headers go out with the first write to
            // the output stream.
            response.ContentLength64 = buffer.Length;

            Stream responseOutput = response.OutputStream;

            // Task to write in response and client page then stop webserver http
            Task responseTask = responseOutput.WriteAsync(buffer, 0, buffer.Length).ContinueWith((task) =>
            {
                responseOutput.Close();
                http.Stop();
                Console.WriteLine("HTTP server stopped.");
            });

            // Checks for errors.
            if (context.Request.QueryString.Get("error") != null)
            {
                throw new Exception($"OAuth authorization error: {context.Request.QueryString.Get("error")}.");
            }
            // A redirect that has no error but is missing code or state also ends in an exception
            // here.
            if (context.Request.QueryString.Get("code") == null
                || context.Request.QueryString.Get("state") == null)
            {
                throw new Exception($"OAuth authorization error: {context.Request.QueryString.Get("error")}.");
            }

            // extracts the code
            string code = context.Request.QueryString.Get("code");
            string incoming_state = context.Request.QueryString.Get("state");

            // Compares the receieved state to the expected value, to ensure that this app made the request which resulted in authorization.
            if (incoming_state != state)
            {
                throw new Exception($"Received request with invalid state ({incoming_state})");
            }

            string user = await ExchangeCodeAtTokenAsync(code, codeVerifier, redirectUrl);
            return user;
        }

        /// <summary>
        /// Exchanges the code for a access_token and refresh_token
        /// </summary>
        /// <param name="code"></param>
        /// <param name="code_verifier"></param>
        /// <param name="redirectURI"></param>
        private static async Task<string> ExchangeCodeAtTokenAsync(string code, string code_verifier, string redirectURI)
        {
            string tokenRequestURI = "https://graph.facebook.com/v8.0/oauth/access_token";
            // Form body for the authorization-code grant. Only the redirect URI is
            // percent-escaped; the verifier is base64url, so it contains only unreserved URL
            // characters.
            string tokenRequestBody = $"code={code}" +
                             $"&redirect_uri={Uri.EscapeDataString(redirectURI)}" +
                             $"&client_id={ClientID}" +
                             $"&code_verifier={code_verifier}" +
                             $"&client_secret={ClientSecret}" +
                             $"&scope=" +
                             "&grant_type=authorization_code";

            // sends the request
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // SecurityProtocol, set just above, is process-wide, so it also applies to every later
            // ServicePointManager-based request in the application.
            HttpWebRequest tokenRequest = (HttpWebRequest)WebRequest.Create(tokenRequestURI);

            tokenRequest.Method = "POST";
            tokenRequest.ContentType = "application/x-www-form-urlencoded";
            tokenRequest.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            // The body is encoded as ASCII, one byte per character, so ContentLength equals the
            // body's character count.
            byte[] byteVersion = Encoding.ASCII.GetBytes(tokenRequestBody);
            tokenRequest.ContentLength = byteVersion.Length;

            Stream stream = tokenRequest.GetRequestStream();
            await stream.WriteAsync(byteVersion, 0, byteVersion.Length);
            // The request stream is closed before GetResponseAsync so the posted body is complete.
            stream.Close();

            // Waiting for a response
            try
            {
                WebResponse tokenResponse = await tokenRequest.GetResponseAsync();
                using System.IO.StreamReader reader = new System.IO.StreamReader(tokenResponse.GetResponseStream());
                {
                    // reads response body
                    string responseText = await reader.ReadToEndAsync();

                    // converts to dictionary
                    Dictionary<string, string> tokenEndpointDecoded = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseText);

                    // Throws KeyNotFoundException when the JSON has no access_token field; every
                    // other field of the response is discarded.
                    string access_token = tokenEndpointDecoded["access_token"];

                    return access_token;
                }
            }
            catch (WebException ex)
            {
                // Only an HTTP error status that comes with a response is turned into an exception
                // carrying the response body. Any other WebException is swallowed, and the method
                // then returns null.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = ex.Response as HttpWebResponse;
                    if (response != null)
                    {
                        using System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream());
                        {
                            // reads response body
                            string responseText = await reader.ReadToEndAsync();
                            throw new Exception(responseText);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sends the token as a query parameter in a GET request to the URL below and returns the
        /// top-level JSON fields. Nothing here catches errors, so a network or HTTP failure reaches
        /// the caller as a WebException.
        /// </summary>
        internal static async Task<Dictionary<string, string>> GetUserInfoList(string token)
        {
            string url = "https://www.googleapis.com/oauth2/v2/userinfo?access_token=" + token;

            // sends the request
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

            // GET 
            request.Method = "GET";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

            WebResponse response = await request.GetResponseAsync();
            using System.IO.StreamReader responseReader = new System.IO.StreamReader(response.GetResponseStream());
            string text = await responseReader.ReadToEndAsync();

            Dictionary<string, string> userListInfo = JsonConvert.DeserializeObject<Dictionary<string, string>>(text);

            return userListInfo;
        }

        /// <summary>
        /// Returns an unused port number for use as the redirect URI for loopback IP redirects.
        /// </summary>
        private static int GetRandomUnusedPort()
        {
            // Binding to port 0 lets the operating system choose a free port. The listener is
            // stopped right away so the HttpListener can bind the same number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        #region OAuth 2.0 with PKCE
        // https://developers.google.com/identity/protocols/oauth2/native-app
        // https://developers.google.com/identity/protocols/oauth2/native-app#redirecting

        /// <summary>
        /// Returns URL-safe base64 encoded string from random data.
        /// </summary>
        /// <param name="length">Length of the string</param>
        private static string RandomDataBase64url(uint length)
        {
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] bytes = new byte[length];

            rng.GetBytes(bytes);
            return Base64urlencodeNoPadding(bytes);
        }

        /// <summary>
        /// Calculates the SHA256 hash of the string
        /// </summary>
        /// <param name="inputStirng"></param>
        static byte[] GetSha256(string inputStirng)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(inputStirng);
            SHA256Managed sha256 = new SHA256Managed();
            return sha256.ComputeHash(bytes);
        }

        /// <summary>
        /// Base64url encoding (as against Base64 encoding)
        /// </summary>
        /// <param name="buffer"></param>
        private static string Base64urlencodeNoPadding(byte[] buffer)
        {
            // Example: the bytes FB FF encode to "+/8=", and the three replacements turn that into
            // "-_8".
            string base64 = Convert.ToBase64String(buffer);

            // Converts base64 to base64url.
            base64 = base64.Replace("+", "-");
            base64 = base64.Replace("/", "_");
            // Strips padding.
            base64 = base64.Replace("=", "");

            return base64;
        }
        #endregion


        #region Views
        private static string GetHtmlReturnToApp()
        {
            string htmlText = StiLocaleHelper.IsRu
            ? "Для продолжения работы вернитесь в Stimulsoft Designer"
            : "Return to Stimulsoft Designer to continue.";

            // The page the browser shows after the redirect, asking the user to return to the
            // designer.
            return $"<html><head>" +
                   "<meta charset='utf-8'>" +
                   // refresh and go to another url
                   "<meta http-equiv='refresh' content='10;url=https://google.com'></head>" +
                   @"<body style = ""font-family: 'Open Sans',sans-serif; font-weight: 400; font-size: 28px; color: #3e3e3e;"">" +
                   @"<div style = ""display: flex; align-items: center; justify-content: center; height: 80%;"">" +
                   $"<div>{htmlText}</div>" +
                   "</div>" +
              "</body>" +
            "</html>";
        }
        #endregion
    }
}
