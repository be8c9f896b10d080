/*
 * Reads an HTTP response body as JSON, either into a ProblemDetails or into an untyped Json.NET
 * object. Each reader throws on a null response but returns null when there is no content or the
 * body is empty. GetDocumentIdAndRevisionFromProblemResponse builds on the ProblemDetails reader
 * to pull out two extension members.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace PRIRONOR.SDS.Client.Imp
{
    internal static class JsonDeserializationHelper
    {
        public static async Task<ProblemDetails> GetProblemDetailsFromResponse(HttpResponseMessage responseMessage)
        {
            if (responseMessage == null) throw new ArgumentNullException(nameof(responseMessage));
            if (responseMessage.Content == null) return null;

            var json = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<ProblemDetails>(json);
        }

        /// <summary>
        /// Returns (null, null) when there is no problem body. Otherwise each part is set only if
        /// its key is present and non-null, so {"documentId":"abc","revision":3} yields ("abc", 3),
        /// and a body with only documentId yields ("abc", null).
        /// </summary>
        public static async Task<(string, uint?)> GetDocumentIdAndRevisionFromProblemResponse(
            HttpResponseMessage responseMessage)
        {
            var problem = await GetProblemDetailsFromResponse(responseMessage).ConfigureAwait(false);
            if (problem == null) return (null, null);

            string documentId = null;
            uint? revision = null;

            if (problem.Extensions.TryGetValue("documentId", out var docId) && docId != null)
            {
                documentId = docId.ToString();
            }

            if (problem.Extensions.TryGetValue("revision", out var rev) && rev != null)
            {
                // Convert.ToUInt32 throws if the value is negative or not numeric.
                revision = Convert.ToUInt32(rev, CultureInfo.InvariantCulture);
            }

            return (documentId, revision);
        }

        public static async Task<dynamic> DeserializeDynamic(HttpResponseMessage responseMessage)
        {
            if (responseMessage == null) throw new ArgumentNullException(nameof(responseMessage));
            if (responseMessage.Content == null) return null;

            var json = await responseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject(json);
        }
    }
}
