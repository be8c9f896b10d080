using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Image
{
    /// <summary>
    /// The image element.
    /// </summary>
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiImageElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiImageElement : StiElement, IStiImageElement
    {
        #region IStiImageElement
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string ImageHyperlink { get; set; } = string.Empty;
        #endregion
    }
}
