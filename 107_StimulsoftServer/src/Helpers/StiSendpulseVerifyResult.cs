/*
 * Replaces the base parsing by walking the nested objects data, data, checks and status, and
 * turning that status into IsTrue. Because the base constructor calls the virtual Build, this
 * override runs before the empty constructor body.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Stimulsoft.Server.Helpers
{
    internal class StiSendpulseVerifyResult : StiSendpulseResult
    {
        public StiSendpulseVerifyResult(Dictionary<string, object> data) : base(data)
        {
        }

        internal override void Build(Dictionary<string, object> data)
        {
            try
            {
                if (CheckDataError(data))
                {
                    if (data.ContainsKey("data"))
                    {
                        var data1 = (data["data"] as JObject);

                        if (data1 != null && data1.ContainsKey("data") && data1["data"] is JObject)
                        {
                            var data2 = (data1["data"] as JObject);
                            if (data2 != null && data2.ContainsKey("checks") && data2["checks"] is JObject)
                            {
                                var data3 = (data2["checks"] as JObject);
                                if (data3 != null && data3.ContainsKey("status") && data3["status"] is JValue)
                                {
                                    // ToString makes a numeric 1 and a string "1" compare the
                                    // same; a null Value throws, the catch swallows it, and
                                    // IsError stays true.
                                    string status = (data3["status"] as JValue).Value.ToString();
                                    // Any other status, such as "4", matches neither branch, so
                                    // IsError stays true and IsTrue stays false.
                                    if (status == "0" || status == "1" || status == "2")
                                        IsTrue = true;
                                    else if (status == "3")
                                        IsTrue = false;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
    }
}
