using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Image
{
    /// <summary>
    /// The image element.
    /// </summary>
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
