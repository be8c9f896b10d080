using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    internal static partial class PropertyGridV2Helper
    {
        #region PropertyCollection Cache
        /// <summary>
        /// The property collections kept by component kind for the grids built from property objects; a row whose
        /// value changes which properties a kind shows drops its kind (RemovePropery), and a new property level
        /// clears them all. This grid reads the objects' attributes at each build, so it keeps none itself.
        /// </summary>
        internal static Dictionary<StiComponentId, StiPropertyCollection> TableProperties =
            new Dictionary<StiComponentId, StiPropertyCollection>();

        internal static void RemovePropery(StiComponentId id)
        {
            TableProperties.Remove(id);
        }
        #endregion

        /// <summary>The event's name under "PropertyEvents" (the raw name when not localized or not found).</summary>
        internal static string GetLocalizeEvent(string propertyName)
        {
            return IsLocalizePropertyGrid ? StiLocalization.Get("PropertyEvents", propertyName, false) ?? propertyName : propertyName;
        }
    }
}
