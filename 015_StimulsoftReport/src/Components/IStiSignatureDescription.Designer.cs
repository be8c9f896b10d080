using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components
{
    public interface IStiSignatureDescription
    {
        #region Methods
        JObject SaveToJsonObject(StiJsonSaveMode mode);
        void LoadFromJsonObject(JObject jObject);
        #endregion

        #region Properties
        bool Visible { get; set; }
        string Text { get; set; }
        bool IsDefault { get; }
        #endregion

        #region ICloneable
        object Clone();
        #endregion
    }
}
