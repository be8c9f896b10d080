/*
 * Page painter that inherits the container painter unchanged, so pages paint nothing and return
 * null for images and thumbnails.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Viewer.Avalonia.Painters
{
    public class StiPageAvaloniaPainter : StiContainerAvaloniaPainter
    {
        #region Methods
        public StiPageAvaloniaPainter() : base()
        {
        }
        #endregion
    }
}
