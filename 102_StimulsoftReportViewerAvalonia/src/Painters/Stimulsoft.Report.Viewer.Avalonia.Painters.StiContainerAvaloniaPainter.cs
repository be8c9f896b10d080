/*
 * Container painter that draws nothing. Image and thumbnail requests return null, and the paint,
 * highlight and selection calls do no work.
 */
using System.Drawing;
using System.Resources;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Viewer.Avalonia.Painters
{
    public class StiContainerAvaloniaPainter : StiComponentAvaloniaPainter
    {
        #region Methods.override
        /// <summary>
        /// Callers asking for a rendered image or thumbnail of a container get null and must handle
        /// having no image.
        /// </summary>
        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            return null;
        }

        public override System.Drawing.Bitmap GetThumbnail(StiComponent component, int width, int height, bool isDesignTime)
        {
            return null;
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            ;
        }

        public override void PaintHighlight(StiComponent component, StiPaintEventArgs e)
        {
            ;
        }

        public override void PaintSelection(StiComponent component, StiPaintEventArgs e)
        {
            ;
        }
        #endregion
    }
}
