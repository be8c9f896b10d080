using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The JSON text of the web components' parameters and answers. Objects decode to a Hashtable, arrays to an
    /// ArrayList, values to their plain type (strings stay strings, dates are not parsed).
    /// </summary>
    public static class JSON
    {
        public static string Encode(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.None);
        }

        public static object Decode(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;

            using (var reader = new JsonTextReader(new System.IO.StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                return ToPlain(JToken.ReadFrom(reader));
            }
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var table = new Hashtable();
                    foreach (var property in (JObject)token)
                        table[property.Key] = ToPlain(property.Value);
                    return table;

                case JTokenType.Array:
                    var list = new ArrayList();
                    foreach (var item in (JArray)token)
                        list.Add(ToPlain(item));
                    return list;

                default:
                    return (token as JValue)?.Value;
            }
        }
    }
}
