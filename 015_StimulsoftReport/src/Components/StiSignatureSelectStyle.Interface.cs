/*
 * Declares the members of a selected signature style: saving to and loading from JSON, full name,
 * initials, style, custom font, a default check and cloning.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.SignatureFonts;

namespace Stimulsoft.Report.Components
{
    public interface IStiSignatureSelectStyle
    {
        JObject SaveToJsonObject(StiJsonSaveMode mode);
        void LoadFromJsonObject(JObject jObject);
        string FullName { get; set; }
        string Initials { get; set; }
        StiSignatureStyle Style { get; set; }
        string CustomFont { get; set; }
        bool IsDefault { get; }
        object Clone();
    }
}
