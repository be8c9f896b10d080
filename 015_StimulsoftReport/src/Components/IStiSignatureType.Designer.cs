using Newtonsoft.Json;
using Stimulsoft.Base.SignatureFonts;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components
{
    public interface IStiSignatureType
    {
        #region Methods
        JObject SaveToJsonObject(StiJsonSaveMode mode);
        void LoadFromJsonObject(JObject jObject);
        #endregion

        #region Properties
        string FullName { get; set; }
        string Initials { get; set; }
        StiSignatureStyle Style { get; set; }
        string CustomFont { get; set; }
        bool IsDefault { get; }
        #endregion

        #region ICloneable
        object Clone();
        #endregion
    }
}
