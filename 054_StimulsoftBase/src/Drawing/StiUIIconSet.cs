using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the icon set used by the Stimulsoft Designer component.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiUIIconSet
    {
        /// <summary>
        /// The monoline icon set uses thin lines and simple colors.
        /// </summary>
        Monoline,

        /// <summary>
        /// The regular icon set uses a colored design.
        /// </summary>
        [Obsolete("Regular icon set is obsolete.")]
        Regular,

        /// <summary>
        /// The icon set that the theme gives (the dashboard viewer shows its monoline icons for it).
        /// </summary>
        Default
    }
}
