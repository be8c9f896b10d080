using System.Web;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The nonce of the content security policy that the scripts of a page carry.
    /// </summary>
    public static class StiCspHelper
    {
        /// <summary>
        /// The nonce that the application keeps in the items of the current request ("dorlarel_nonce"), or null.
        /// </summary>
        public static string GetNonce()
        {
            return HttpContext.Current?.Items["dorlarel_nonce"] as string;
        }
    }
}
