using Stimulsoft.Base.Helpers;
using System.Collections;
using System.Collections.Specialized;
using System.Net;
using System.Threading.Tasks;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// This class allows to create a byte array by path (URL or local file path).
    /// </summary>
    public sealed class StiBytesFromURL
    {
        /// <summary>
        /// Maps a URL to the TickCount of its last failed download; a source that failed less than
        /// 2000 ms ago is skipped.
        /// </summary>
        private static Hashtable failedAttempts = new Hashtable();
        /// <summary>
        /// The boolean value which allows to access of failed attempts to receive the image earlier.
        /// Set it to false if you want to always get the last result when their is try to access to the same image again.
        /// </summary>
        public static bool AllowCacheFails { get; set; } = true;


        /// <summary>
        /// Synchronously load the URL or path and return the array of bytes.
        /// </summary>
        public static byte[] Load(string url, CookieContainer cookieContainer = null, NameValueCollection headers = null)
        {
            if (string.IsNullOrWhiteSpace(url)) return null;

            if (StiDataUriHelper.IsDataUri(url))
                return StiDataUriHelper.GetBytes(url);

            if (AllowCacheFails)
            {
                var failedAttempt = failedAttempts[url];
                if (failedAttempt is int) // int - ticks
                {
                    var ticksFrom = (int)failedAttempt;
                    // Subtraction of TickCount values still gives the elapsed time after the
                    // counter wraps past int.MaxValue.
                    if (System.Environment.TickCount - ticksFrom < 2000) return null;
                }
            }

            try
            {
                // Credentials default to the current user, and any caller headers are added before
                // the request is sent.
                using (var webClient = new DorlaRelClientEx(cookieContainer))
                {
                    webClient.Credentials = CredentialCache.DefaultCredentials;
                    if (headers != null)
                        webClient.Headers.Add(headers);

                    var bytes = webClient.DownloadData(url);
                    return bytes;
                }
            }
            catch
            {
                // The failure time is recorded before rethrowing, so calls for the same URL within
                // the next 2000 ms return null without a request.
                if (AllowCacheFails)
                    failedAttempts[url] = System.Environment.TickCount;

                throw;
            }
        }

        /// <summary>
        /// Asynchronously load the URL or path and return the array of bytes.
        /// </summary>
        public static async Task<byte[]> LoadAsync(string url, CookieContainer cookieContainer = null, NameValueCollection headers = null)
        {
            if (string.IsNullOrWhiteSpace(url)) return null;

            if (StiDataUriHelper.IsDataUri(url))
                return StiDataUriHelper.GetBytes(url);

            if (AllowCacheFails)
            {
                var failedAttempt = failedAttempts[url];
                if (failedAttempt is int) // int - ticks
                {
                    var ticksFrom = (int)failedAttempt;
                    if (System.Environment.TickCount - ticksFrom < 2000) return null;
                }
            }

            try
            {
                using (var client = new DorlaRelClientEx(cookieContainer))
                {
                    client.Credentials = CredentialCache.DefaultCredentials;
                    if (headers != null)
                        client.Headers.Add(headers);

                    var bytes = await client.DownloadDataTaskAsync(url).ConfigureAwait(false);
                    return bytes;
                }
            }
            catch
            {
                if (AllowCacheFails)
                    failedAttempts[url] = System.Environment.TickCount;

                throw;
            }
        }

        /// <summary>
        /// Like Load, except that a failure is recorded and null is returned instead of throwing.
        /// The recent-failure check here ignores AllowCacheFails.
        /// </summary>
        public static byte[] TryLoad(string url, CookieContainer cookieContainer = null, NameValueCollection headers = null)
        {
            if (string.IsNullOrWhiteSpace(url)) return null;

            if (StiDataUriHelper.IsDataUri(url))
                return StiDataUriHelper.GetBytes(url);

            // Here the failure window is checked even when AllowCacheFails is false.
            var failedAttempt = failedAttempts[url];
            if (failedAttempt is int) // int - ticks
            {
                var ticksFrom = (int)failedAttempt;
                if (System.Environment.TickCount - ticksFrom < 2000) return null;
            }

            try
            {
                using (var webClient = new DorlaRelClientEx(cookieContainer))
                {
                    webClient.Credentials = CredentialCache.DefaultCredentials;
                    if (headers != null)
                        webClient.Headers.Add(headers);

                    var bytes = webClient.DownloadData(url);
                    return bytes;
                }
            }
            catch
            {
                failedAttempts[url] = System.Environment.TickCount;
                return null;
            }
        }
    }
}
