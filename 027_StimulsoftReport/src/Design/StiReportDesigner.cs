/*
 * Adds six design-time verbs to a report component, each bound in the constructor to a handler
 * that works on the report captured in Initialize. For reports kept in resources, most handlers
 * first reload the report from ReportSource. Before running the wizard, designer or viewer, they
 * empty the data store and register the report's data sources again. After a change, the new
 * ReportSource or ReportDataSources value is passed to RaiseComponentChanged so the host records
 * it. The static markerOfChanges flag links OnDesignReport with the static OnSaveReport handler on
 * StiDesigner.SavingReport: it tells the design verb whether the designer saved before it closed.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Represents the specialized component designer for Stimulsoft.Report components in the IDE designer. 
	/// </summary>
	public class StiReportDesigner : ComponentDesigner 
	{	
		#region Fields
		/// <summary>
		/// The component given to Initialize. Every verb handler reads and changes it, so
		/// Initialize must run before any verb fires.
		/// </summary>
		private StiReport report;

		private DesignerVerb reportWizard;
		private DesignerVerb designReport;
		private DesignerVerb showReport;
		private DesignerVerb chooseDataSources;
		private DesignerVerb openReportFromFile;
		private DesignerVerb saveReportToFile;

		/// <summary>
		/// Cleared before the designer opens and set only by OnSaveReport. If it is still false
		/// when the designer returns, OnDesignReport reloads its snapshot and the unsaved edits are
		/// dropped.
		/// </summary>
		private static bool markerOfChanges = false;
		#endregion

		#region Event handling
		/// <summary>
		/// Goes on only when the data-source dialog returns OK. The wizard builds a report from the
		/// current one, and the result is copied into this component through its packed string. The
		/// designer then opens on that report.
		/// </summary>
		private void OnReportWizard(object sender, EventArgs e)
		{
			if (this.report.IsDesigning)
			{
			    MessageBox.Show("You can't run report wizard in this mode!");
				return;
			}

			if (GetChooseDataSourcesResult() == DialogResult.OK)
			{
				this.report.Dictionary.DataStore.Clear();
				this.report.RegReportDataSources();

				StiStandardWizardService srv = new StiStandardWizardService();
				this.report.Dictionary.Synchronize();
				StiReport report_result = srv.CreateReport(this.report);
				if (report_result != null)
				{
					string reportStr = report_result.SavePackedReportToString();

					LoadReport(this.report, reportStr);

					PropertyDescriptorCollection propDescColl = TypeDescriptor.GetProperties(this.report);
					PropertyDescriptor propDesc = propDescColl.Find("ReportSource", false);
		
					if (this.report.SaveReportInResources)
					{
						// The new value passed here is the packed form of the reloaded report. The
						// next line then sets ReportSource to the wizard's own string.
						RaiseComponentChanged(propDesc, this.report.ReportSource, this.report.SavePackedReportToString());
						this.report.ReportSource = reportStr;
					}

					OnDesignReport(sender, e);
				}
			}			
		}

		/// <summary>
		/// Save As is handed back by setting Processed to false. A plain save of a resource-stored
		/// report writes the packed report into ReportSource and sets markerOfChanges, so the
		/// design verb keeps the edits.
		/// </summary>
		private static void OnSaveReport(object sender, StiSavingObjectEventArgs e)
		{
			if (e.SaveAs)
			{
				e.Processed = false;
				return;
			}

			StiDesignerControl dControl = sender as StiDesignerControl;
			StiReport report = dControl.Report;

			if (report.SaveReportInResources)
			{
				report.SetReportSource(report.SavePackedReportToString());
				markerOfChanges = true;
			}
		}

		private void OnDesignReport(object sender, EventArgs e)
		{
			if (this.report.IsDesigning)
			{
			    MessageBox.Show("Designer already running!");
				return;
			}

            // The designer may rename the report file only when the report is not kept in
            // resources.
            StiDesigner.RunInDesignMode = true;
            StiDesigner.CanDesignerChangeReportFileName = !this.report.SaveReportInResources;

			StiOptions.Engine.HideExceptions = false;
			StiOptions.Engine.HideMessages = false;
			StiOptions.Engine.EmulateData = true;
			markerOfChanges = false;
		
			// Snapshot taken before designing, preferring the stored ReportSource over the live
			// object. It is loaded back at the end if the designer never saved.
			string reportStr = null;
			if (this.report.ReportSource != null && this.report.ReportSource.Length > 0)
			{
				reportStr = this.report.ReportSource;
			}
			else
			{
				reportStr = this.report.SavePackedReportToString();
			}
            
            if (this.report.SaveReportInResources)
            {
				// Subscribed only for resource-stored reports and removed after the designer
				// returns. The removal uses a new delegate, which still matches because it points
				// to the same static method.
				StiDesigner.SavingReport += new StiSavingObjectEventHandler(OnSaveReport);

				if (this.report.ReportSource != null && this.report.ReportSource.Length > 0)
				{
					LoadReport(this.report, this.report.ReportSource);
				}
            }
			
			this.report.Dictionary.DataStore.Clear();
			this.report.RegReportDataSources();
            
			if (this.report.SaveReportInResources)
			{
				// A component sited as report1 gets ReportFile "report1". With no site or an empty
				// name it gets "Component", and a report not kept in resources gets an empty name.
				if (this.report.Site != null && this.report.Site.Name != null && this.report.Site.Name.Length > 0)
				{
					this.report.ReportFile = this.report.Site.Name;
				}
				else
				{
					this.report.ReportFile = "Component";
				}
			}
			else
			{
				this.report.ReportFile = string.Empty;
			}

			try
			{	
                // The exception is shown rather than rethrown, so the verb still finishes. The
                // finally block clears Designer even when Design throws.
                this.report.Design(true);
			}
			catch (Exception ex)
			{				            
				StiExceptionProvider.Show(ex);
			}
			finally
			{
				this.report.Designer = null;
			}

			if (!markerOfChanges)
			{
				LoadReport(this.report, reportStr);
			}

            PropertyDescriptorCollection propDescColl = TypeDescriptor.GetProperties(this.report);
            PropertyDescriptor propDesc = propDescColl.Find("ReportSource", false);

            // Reports the current packed report as the new ReportSource, then removes the save
            // handler added above.
            if (this.report.SaveReportInResources)
			{
				RaiseComponentChanged(propDesc, this.report.ReportSource, this.report.SavePackedReportToString());
				StiDesigner.SavingReport -= new StiSavingObjectEventHandler(OnSaveReport);
			}
		}

		/// <summary>
		/// Shows the report with real data instead of emulated data, after reloading a stored
		/// ReportSource and registering the data sources again.
		/// </summary>
		private void OnShowReport(object sender, EventArgs e)
		{
			StiOptions.Engine.EmulateData = false;

			if (this.report.SaveReportInResources && 
				this.report.ReportSource != null && this.report.ReportSource.Length > 0) 
			{
				LoadReport(this.report, this.report.ReportSource);
			}

			this.report.Dictionary.DataStore.Clear();
			this.report.RegReportDataSources();

			this.report.Show();
		}

		private void OnChooseDataSources(object sender, EventArgs e)
		{
			// The result is ignored here; the dialog method itself reports the change when the
			// user confirms.
			GetChooseDataSourcesResult();
		}

		private void OnOpenReportFromFile(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.Filter =
					StiSLService.GetReportFilters(StiSLActions.Load);
				openFileDialog.Title = "Open Report";
				openFileDialog.RestoreDirectory = true;
				if (openFileDialog.ShowDialog() == DialogResult.OK &&
					openFileDialog.FileName != "")
				{
					this.report.Load(openFileDialog.FileName);
					// ReportSource is set even when the report is not kept in resources, but the
					// host is told only when it is.
					this.report.ReportSource = this.report.SavePackedReportToString();

                    PropertyDescriptorCollection propDescColl = TypeDescriptor.GetProperties(this.report);
                    PropertyDescriptor propDesc = propDescColl.Find("ReportSource", false);

                    if (this.report.SaveReportInResources)
					{
						// ReportSource is already assigned at this point, so the old and new
						// values are both the loaded report's packed string.
						RaiseComponentChanged(propDesc, this.report.ReportSource, this.report.SavePackedReportToString());
					}

					MessageBox.Show("Report has been opened from file successfully.");
				}
			}
		}

		private void OnSaveReportToFile(object sender, EventArgs e)
		{
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.Filter = 
					StiSLService.GetReportFilters(StiSLActions.Save);
				saveFileDialog.Title = "Save report";
				saveFileDialog.RestoreDirectory = true;
				// The dialog adds the "mrt" extension when the user types a name without one.
				saveFileDialog.DefaultExt = "mrt";
				if (saveFileDialog.ShowDialog() == DialogResult.OK &&
					saveFileDialog.FileName != "")
				{
					this.report.Save(saveFileDialog.FileName);
					MessageBox.Show("Report has been saved to file successfully.");
				}					
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns None while the designer is open, so the wizard does not continue. Otherwise it
		/// returns the form's result, and on OK it reports ReportDataSources as changed, passing
		/// the same object as old and new value.
		/// </summary>
		private DialogResult GetChooseDataSourcesResult()
		{
			if (this.report.IsDesigning)
			{	
                MessageBox.Show("You can't choose the data sources in this mode!");
				return DialogResult.None;
			}

			IReferenceService refS = (IReferenceService)GetService(typeof(IReferenceService));
            
            using (StiReportDataSourcesEditorForm form = new StiReportDataSourcesEditorForm(refS, this.report))
			{
				if (form.ShowDialog() == DialogResult.OK) 
				{ 
                    PropertyDescriptorCollection propDescColl = TypeDescriptor.GetProperties(this.report);
					PropertyDescriptor propDesc = propDescColl.Find("ReportDataSources", false);

					RaiseComponentChanged(propDesc, this.report.ReportDataSources, this.report.ReportDataSources);
				}

				return form.DialogResult;
			}
		}

		private static void LoadReport(StiReport report, string reportStr)
		{
			// Chooses the loader from the first two characters: a string starting "<?" (an XML
			// declaration) goes to LoadFromString, and any other string is treated as packed. The
			// string must have at least two characters.
			if (reportStr[0] == (char)'<' && reportStr[1] == (char)'?')
				report.LoadFromString(reportStr);
			else
				report.LoadPackedReportFromString(reportStr);
		}
		#endregion

		#region Methods.IComponentDesigner
		/// <summary>
		/// Initializes the designer with the specified component 
		/// and enables the Stimulsoft.Report for use in the designer.
		/// </summary>
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			// A component that is not a StiReport makes this cast throw.
			this.report = (StiReport)component;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the collection of design-time verbs supported by the designer.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get
			{
				// Builds a new collection on each call from the six verbs made in the constructor,
				// in this menu order.
				return new DesignerVerbCollection(new DesignerVerb[]{this.reportWizard, this.designReport,
                                                                     this.showReport, this.chooseDataSources, 
                                                                     this.openReportFromFile, this.saveReportToFile});
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new instance of the <b>StiReportDesigner</b> class. 
		/// </summary>
		public StiReportDesigner()
		{
            // The verbs exist before Initialize runs, but their handlers need the report it sets.
            this.reportWizard = new DesignerVerb("Report Wizard", new EventHandler(OnReportWizard));
            this.designReport = new DesignerVerb("Design Report", new EventHandler(OnDesignReport));
            this.showReport = new DesignerVerb("Show Report", new EventHandler(OnShowReport));
            this.chooseDataSources = new DesignerVerb("Choose Data Sources", new EventHandler(OnChooseDataSources));
            this.openReportFromFile = new DesignerVerb("Load Report from File", new EventHandler(OnOpenReportFromFile));
            this.saveReportToFile = new DesignerVerb("Save Report to File", new EventHandler(OnSaveReportToFile));
		}
		#endregion
	}
}
