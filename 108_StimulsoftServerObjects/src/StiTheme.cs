/*
 * Abstract base for JSON-serialized themes; subclasses supply the Ident that StiThemeJsonConverter
 * reads to pick the type.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiThemeJsonConverter))]
    public abstract class StiTheme : StiObject
    {
        #region Properties
        public abstract StiThemeIdent Ident { get; }

        public abstract StiThemeStyle Style { get; set; }
        #endregion
    }
}
