using System.Text;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Answers the dictionary requests of the Flash designer: the request's data is the XML of a connection
    /// (StiDictionaryClass reads it); the answer is its text.
    /// </summary>
    internal class StiDictionaryHelperFx
    {
        public static DorlaRelActionResult TestConnection(StiRequestParams requestParams)
        {
            return DorlaRelActionResult.StringResult(requestParams, StiDictionaryClass.TestConnection(GetData(requestParams)));
        }

        public static DorlaRelActionResult RetrieveColumns(StiRequestParams requestParams)
        {
            return DorlaRelActionResult.StringResult(requestParams, StiDictionaryClass.RetrieveColumns(GetData(requestParams)));
        }

        private static string GetData(StiRequestParams requestParams)
        {
            return requestParams.Data != null ? Encoding.UTF8.GetString(requestParams.Data) : string.Empty;
        }
    }
}
