using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the icon set of the Stimulsoft Viewer component.
    /// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public enum StiViewerUIIconSet
	{
        /// <summary>
        /// Regular icon set.
        /// </summary>
		Regular,

        /// <summary>
        /// Monoline icon set.
        /// </summary>
		Monoline,

        /// <summary>
        /// Fluent icon set.
        /// </summary>
		Fluent
	}
}
