#region Using directives
using System;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Base.Services;
using Newtonsoft.Json.Converters;
using static Stimulsoft.Base.SL.Extensions;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.SL.RequestFromUser.Value;

#if CROSS
using Stimulsoft.Base.Iso.Diagnostics;
#else
#endif
#endregion

namespace Stimulsoft.Report.Viewer
{
    public sealed class StiLoadDropDialog
    {
        private readonly StiSLViewerControl viewerControl;

        public void Load(FileInfo fileInfo)
        {
            if(!fileInfo.Name.EndsWith(".mdc")) return;

            this.viewerControl.progress = new StiProgressInformation();
            ((StiProgressInformation)this.viewerControl.progress).SetParentWindow(this.viewerControl);
            this.viewerControl.progress.Start(StiLocalization.Get("DesignerFx", "LoadingDocument"), string.Empty, false);

            FileStream fs = fileInfo.OpenRead();
            if (fs == null) return;

            StiDocumentSLService service = new StiXmlDocumentSLService();

            StiReport report = new StiReport();
            service.Load(report, fs);
            fs.Close();
            fs.Dispose();

            var breaked = viewerControl.progress.IsBreaked;
            viewerControl.progress.Close();
            viewerControl.progress = null;

            if (!breaked)
            {
                viewerControl.Report = report;
            }
        }
        
        public StiLoadDropDialog(StiSLViewerControl viewerControl)
        {
            this.viewerControl = viewerControl;
        }
    }
}
