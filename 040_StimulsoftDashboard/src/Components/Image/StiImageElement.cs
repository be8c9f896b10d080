using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Dashboard.Export;

namespace Stimulsoft.Dashboard.Components.Image
{
    /// <summary>
    /// The image element.
    /// </summary>
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiImageElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiImageElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Dashboard.Visualizers.StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiImageElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiImageElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiImageElement : StiElement, IStiImageElement
    {
        #region IStiImageElement
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string ImageHyperlink { get; set; } = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// The image shown, as the bytes of an image file; null where the hyperlink or the icon gives it.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public byte[] Image { get; set; }

        /// <summary>
        /// The icon of the icon font shown where the element has no image.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public StiFontIcons? Icon { get; set; }

        [StiSerializable]
        public Color IconColor { get; set; } = Color.DimGray;

        /// <summary>
        /// The image keeps its proportions in the element.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool AspectRatio { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StiHorAlignment.Center)]
        public StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Center;

        [StiSerializable]
        [DefaultValue(StiVertAlignment.Center)]
        public StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Center;
        #endregion
    }
}
