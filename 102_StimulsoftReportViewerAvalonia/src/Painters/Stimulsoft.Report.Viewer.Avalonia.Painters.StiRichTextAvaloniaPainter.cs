/*
 * Rich text painter whose only override, Measure, returns a zero size for any width and component,
 * so rich text gets no measured extent.
 */
using System.Drawing;
using System.Resources;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.Viewer.Avalonia.Painters
{
    public class StiRichTextAvaloniaPainter : StiComponentAvaloniaPainter
    {
        #region Methods.override
        public override SizeD Measure(double width, StiComponent comp)
        {
            return new SizeD(0, 0);
        }
        #endregion
    }
}
