/*
 * Reads a response dictionary into two flags: IsError starts true and turns false only when a
 * boolean result is found, which IsTrue then holds. The constructor calls the virtual Build, so a
 * subclass override does the parsing instead.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Stimulsoft.Server.Helpers
{
    internal class StiSendpulseResult
    {
        #region Properties
        public bool IsError { get; private set; } = true;
        private bool isTrue = false;
        public bool IsTrue
        {
            get => isTrue;
            // Assigning IsTrue is the only way IsError becomes false, so any path that never
            // assigns it leaves the result marked as an error.
            protected set
            {
                isTrue = value;
                IsError = false;
            }
        }

        #endregion
        public StiSendpulseResult(Dictionary<string, object> data)
        {
            Build(data);
        }

        #region Methods
        internal virtual void Build(Dictionary<string, object> data)
        {
            try
            {
                if (CheckDataError(data))
                {
                    if (data.ContainsKey("data"))
                    {
                        var d = (data["data"] as JObject);

                        if (d != null && d.ContainsKey("result") && d["result"] is JValue)
                        {
                            var s = (d["result"] as JValue).Value;

                            if (s is bool)
                                IsTrue = (bool)s;
                        }
                    }
                }
            }
            catch
            {

            }
        }

        protected bool CheckDataError(Dictionary<string, object> data)
        {
            if (data == null ||
                !data.ContainsKey("data") ||
                data.Count == 0) return false;

            // A missing http_code key, or a value that is not a boxed int, throws here; Build's
            // catch swallows it and IsError stays true.
            if ((int)data["http_code"] != 200)
                return false;

            return true;
        }
        #endregion
    }
}
