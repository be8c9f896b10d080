// Stand-in: the exception window's "Send" hands its report to the maker's error-report service, which is no part of
// this program and cannot be had here; this stand-in sends nothing and answers that sending failed.
using System.Threading.Tasks;

namespace Stimulsoft.Report.Viewer.Avalonia.Exceptions
{
    public static class StiExceptionProviderHelper
    {
        /// <summary>
        /// Sends nothing: there is no error-report service, so the answer is always "not sent".
        /// </summary>
        public static Task<bool> SendAsync(string userName, string message, string exceptionText, string number)
        {
            return Task.FromResult(false);
        }
    }
}
