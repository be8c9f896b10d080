using Newtonsoft.Json;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components
{
    public interface IStiSignatureIcon
    {
        #region Methods
        JObject SaveToJsonObject(StiJsonSaveMode mode);
        void LoadFromJsonObject(JObject jObject);
        #endregion

        #region Properties
        bool Visible { get; set; }
        Color Background { get; set; }
        Color Foreground { get; set; }
        bool IsDefault { get; }
        #endregion

        #region ICloneable
        object Clone();
        #endregion
    }
}
