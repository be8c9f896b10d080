/*
 * Reads the list of time zones from a JSON resource embedded in the assembly that holds
 * ResourceAccess. Each call to GetSystemTimeZones reads and deserializes the whole resource again,
 * and FindSystemTimeZoneById does the same before returning the first zone whose Id matches
 * exactly, or null.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Server.Objects
{
    public static class StiTimeZoneHelper
    {
        #region Methods
        public static ReadOnlyCollection<System.TimeZoneInfo> GetSystemTimeZones()
        {
            var assembly = typeof(ResourceAccess).Assembly;
            var resName = "Stimulsoft.Server.Objects.Resources.TimeZones.TimeZones.json";
            using (var stream = assembly.GetManifestResourceStream(resName))
            using (var reader = new StreamReader(stream))
            {
                var content = reader.ReadToEnd();
                return JsonConvert.DeserializeObject<ReadOnlyCollection<System.TimeZoneInfo>>(content);
            }
        }

        public static System.TimeZoneInfo FindSystemTimeZoneById(string id)
        {
            return StiTimeZoneHelper.GetSystemTimeZones().FirstOrDefault(x => x.Id == id);
        }
        #endregion
    }
}
