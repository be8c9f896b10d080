/*
 * Painter for cross-tab headers. It inherits all text painting and measuring from
 * StiTextAvaloniaPainter unchanged, so headers are sized like ordinary text components.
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
    public class StiCrossHeaderAvaloniaPainter : StiTextAvaloniaPainter
    {
        #region Methods
        public StiCrossHeaderAvaloniaPainter() : base()
        {
        }
        #endregion
    }
}
