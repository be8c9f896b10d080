/*
 * Names of query parameters and headers shared by request code, plus the pattern that file roles
 * must match.
 */
using System.Text.RegularExpressions;

namespace PRIRONOR.SDS.Client.Imp
{
    internal static class SdsApiConstants
    {
        public const string RevisionParameterName = "revision";
        public const string RequestIdHeaderName = "X-Request-ID";
        public const string FileNameHeaderName = "X-Name";
        public const string CallerIdHeaderName = "X-Caller-ID";
        /// <summary>
        /// Matches a whole string of one or more word characters: "report_1" passes, while "" and
        /// "a/b" fail.
        /// </summary>
        public static readonly Regex RoleRegex = new Regex(@"^\w+$");
    }
}
