using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// An image of an electronic signature (the loaded image or the drawn signature), placed in the component.
    /// </summary>
    public interface IStiSignatureImage
    {
        #region Methods
        JObject SaveToJsonObject(StiJsonSaveMode mode);
        void LoadFromJsonObject(JObject jObject);
        #endregion

        #region Properties
        byte[] Image { get; set; }
        bool Stretch { get; set; }
        bool AspectRatio { get; set; }
        StiHorAlignment HorAlignment { get; set; }
        StiVertAlignment VertAlignment { get; set; }
        bool IsDefault { get; }
        #endregion

        #region ICloneable
        object Clone();
        #endregion
    }
}
