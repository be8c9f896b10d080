/*
 * Lets the user choose the page a sub-report shows by opening a page selection window and
 * refreshing the designer afterward. Design only shows the window and returns at once. The outcome
 * is handled later in selectForm_Closed, which is wired to the window's Closed event.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Browser;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Context;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components.Design;
#endregion

namespace Stimulsoft.Report.SLDesign
{
    public class StiSLSubReportDesigner : StiComponentDesigner
    {
        #region Methods
		public override void Design(StiComponent component)
        {
			// The as cast passes null to the window when the component is not a StiSubReport.
			StiSubReportPageSelectWindow selectForm = new StiSubReportPageSelectWindow(component as StiSubReport);
			selectForm.Closed += new EventHandler(selectForm_Closed);
			selectForm.Show();
        }

		void selectForm_Closed(object sender, EventArgs e)
		{
			StiSubReportPageSelectWindow selectForm = (StiSubReportPageSelectWindow)sender;

			// A DialogResult of false means the choice was cancelled, so the designer is left
			// without a refresh.
			if (selectForm.DialogResult == false) return;

			
			// Refresh runs between StiSLClipboard.Lock and Unlock, so the two calls must stay
			// paired around it.
			StiSLClipboard.Lock();
			    Designer.Refresh();
			StiSLClipboard.Unlock();
		}		

        #endregion

		#region ctor
		public StiSLSubReportDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
		#endregion
    }
}
