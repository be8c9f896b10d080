using System.Drawing;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components
{
    public interface IStiSignatureText
    {
        #region Methods
        JObject SaveToJsonObject(StiJsonSaveMode mode);
        void LoadFromJsonObject(JObject jObject);
        #endregion

        #region Properties
        string Text { get; set; }
        StiTextHorAlignment HorAlignment { get; set; }
        StiVertAlignment VertAlignment { get; set; }
        Font Font { get; set; }
        Color Color { get; set; }
        bool IsDefault { get; }        
        #endregion

        #region ICloneable
        object Clone();
        #endregion
    }
}
