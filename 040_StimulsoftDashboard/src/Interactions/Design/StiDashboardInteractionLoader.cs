using System.Linq;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Dashboard.Interactions.Design
{
    /// <summary>
    /// Creates the interaction that a JSON object describes: its "Ident" is the name of the
    /// interaction's class (StiDashboardInteraction.SaveToJsonObject writes it).
    /// </summary>
    public static class StiDashboardInteractionLoader
    {
        public static StiDashboardInteraction LoadInteractionFromJsonObject(JObject json)
        {
            var ident = json?.Properties().FirstOrDefault(x => x.Name == "Ident")?.Value.ToObject<string>();
            if (string.IsNullOrEmpty(ident)) return null;

            var type = typeof(StiDashboardInteraction).Assembly.GetType($"{typeof(StiDashboardInteraction).Namespace}.{ident}", false);
            if (type == null || type.IsAbstract || !typeof(StiDashboardInteraction).IsAssignableFrom(type)) return null;

            var interaction = (StiDashboardInteraction)System.Activator.CreateInstance(type);
            interaction.LoadFromJsonObject(json);
            return interaction;
        }
    }
}
