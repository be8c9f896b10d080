/*
 * Common base for this viewer's Avalonia component painters. It derives from StiWpfPainter and
 * adds only a protected constructor, so every drawing and measuring behaviour comes from that base
 * or from subclasses.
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
    public abstract class StiComponentAvaloniaPainter : StiWpfPainter
    {
        #region Methods
        protected StiComponentAvaloniaPainter() : base()
        {
        }
        #endregion
    }
}
