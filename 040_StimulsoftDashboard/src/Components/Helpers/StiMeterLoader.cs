/*
 * Builds meters from JSON objects. Each object's "Ident" string selects the concrete type through
 * StiMeterCreator, and the meter then loads its own properties.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Dashboard.Components.Helpers
{
    public static class StiMeterLoader
    {
        public static IEnumerable<StiMeter> LoadFromJson(IEnumerable<JObject> jsons)
        {
            var meters = new List<StiMeter>();
            jsons.ToList().ForEach(a =>
            {
                meters.Add(LoadFromJson(a));
            });

            // Objects with a missing or unknown ident give null and are dropped here. The Where is
            // evaluated lazily over the completed list.
            return meters.Where(m => m != null);
        }

        public static StiMeter LoadFromJson(JObject json)
        {
            var prop  = json.Properties().FirstOrDefault(x => x.Name == "Ident");
            // A missing property leaves ident null, so New returns null.
            var ident = prop?.Value.ToObject<string>();

            var meter = StiMeterCreator.New(ident);
            meter?.LoadFromJsonObject(json);

            return meter;
        }

        public static StiMeter LoadFromJson(string str)
        {
            return LoadFromJson(JObject.Parse(str));
        }
    }
}
