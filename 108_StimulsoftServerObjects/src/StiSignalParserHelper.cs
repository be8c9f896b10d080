/*
 * Parses a signal from a JSON string: it reads the Ident, creates the matching subclass with
 * StiSignalCreator and lets that object load itself from the full text.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Server.Objects
{
    internal static class StiSignalParserHelper
    {
        #region Methods

        public static StiSignal Load(string signalString)
        {
            // Every failure inside, including a JSON parse error and the explicit throw below, is
            // replaced by a new StiSignalParserException that carries the input string; the
            // original exception is not kept.
            try
            {
                JObject json = JObject.Parse(signalString);
                JToken identToken = json.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value;
                if (identToken == null)
                    throw new StiSignalParserException(signalString);

                string identName = identToken.ToString();

                StiSignal signal = StiSignalCreator.New(identName);
                signal.LoadFromString(signalString);

                return signal;
            }
            catch
            {
                throw new StiSignalParserException(signalString);
            }
        }
        #endregion
    }
}
