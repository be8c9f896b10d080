/*
 * Adds design-time verbs to a report component in a form designer: run a wizard, open the full
 * report designer, preview, choose data sources, and load or save a report file. Each verb works
 * on the report given to Initialize. When the report keeps its layout in resources, the packed
 * layout string lives in ReportSource. The verbs reload the report from it before use and announce
 * changes through RaiseComponentChanged so the host records the new value. A static flag and a
 * static SavingReport subscription link a save in the running designer back to this component.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report.Design
{
	internal class StiReportDesigner : ComponentDesigner
	{
		#region Fields
		/// <summary>
		/// Set by Initialize; every verb handler uses it.
		/// </summary>
		private StiReport report;

		private DesignerVerb reportWizard;
		private DesignerVerb designReport;
		private DesignerVerb showReport;
		private DesignerVerb chooseDataSources;
		private DesignerVerb openReportFromFile;
		private DesignerVerb saveReportToFile;

		/// <summary>
		/// Static. OnSaveReport sets it when the running designer saves, and OnDesignReport reads
		/// it after the session to decide whether to restore the earlier layout.
		/// </summary>
		private static bool markerOfChanges = false;
		#endregion

		#region Methods
		/// <summary>
		/// A string starting with "&lt;?" is loaded as plain text and anything else as a packed
		/// report. The string needs at least two characters.
		/// </summary>
		public static void LoadReport(StiReport report, string reportStr)
		{
			if((reportStr[0] == '<') && (reportStr[1] == '?'))report.LoadFromString(reportStr);
			else report.LoadPackedReportFromString(reportStr);
		}
		

		private void OnReportWizard(object sender, EventArgs e)
		{
			if (this.report.IsDesigning)
			{
				MessageBox.Show("You can't run report wizard in this mode!");
				return;
			}

			// Runs only when data sources are chosen with OK. The data store is cleared and
			// refilled from those sources, and the dictionary is synchronized before the wizard
			// reads them.
			if (this.GetChooseDataSourcesResult() == DialogResult.OK)
			{
				report.Dictionary.DataStore.Clear();
				report.RegReportDataSources();
				StiStandardWizardService wizardService = new StiStandardWizardService();
				report.Dictionary.Synchronize();
				StiReport reportWizard = wizardService.CreateReport(report);
				if (reportWizard != null)
				{					
					// The wizard's report is copied into this component through a packed string,
					// so the object the form designer holds stays the same.
					string reportWizardStr = reportWizard.SavePackedReportToString();						
					LoadReport(report, reportWizardStr);

					PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this.report);
					PropertyDescriptor propReport = props.Find("ReportSource", false);

					// For reports kept in resources, the change is announced with the old
					// ReportSource before the wizard's layout is stored.
					if (this.report.SaveReportInResources)
					{
						this.RaiseComponentChanged(propReport, this.report.ReportSource, this.report.SavePackedReportToString());
						this.report.ReportSource = reportWizardStr;
					}
					
					// The full designer then opens on the generated report.
					this.OnDesignReport(sender, e);
				}				
			}
		}


		private static void OnSaveReport(object sender, StiSavingObjectEventArgs e)
		{
			// Save As is handed back unprocessed so the designer's own save runs. A plain save of
			// a resource-kept report stores the packed layout in ReportSourceValue and sets the
			// marker, so OnDesignReport keeps the edits.
			if(e.SaveAs)
			{
				e.Processed = false;
				return;
			}

			StiDesigner designer = sender as StiDesigner;
			StiReport report = designer.Report;
			if (report.SaveReportInResources)
			{
				report.ReportSourceValue = report.SavePackedReportToString();
				markerOfChanges = true;
			}
		}


		private void OnDesignReport(object sender, EventArgs e)
		{
            if (report.IsDesigning)
			{
				MessageBox.Show("Designer already running!");
				return;
			}

			// These static designer and engine options are set for every session: data is
			// emulated, and the file name can change only when the report is not kept in
			// resources.
			StiDesigner.RunInDesignMode = true;
            StiDesigner.CanDesignerChangeReportFileName = !report.SaveReportInResources;
            StiOptions.Engine.HideExceptions = false;
            StiOptions.Engine.HideMessages = false;
			StiOptions.Engine.EmulateData = true;
			markerOfChanges = false;


			// The layout before editing is kept, taken from ReportSource when it holds text and
			// otherwise packed from the report, so it can be restored if nothing is saved.
			string savedReportString = null;
			if(this.report.ReportSource != null && this.report.ReportSource.Length > 0)
			{
				savedReportString = this.report.ReportSource;
			}
			else
			{
				savedReportString = this.report.SavePackedReportToString();
			}


			if (this.report.SaveReportInResources)
			{
				// The save handler is attached only for resource-kept reports and is detached
				// after the session.
				StiDesigner.SavingReport += new StiSavingObjectEventHandler(OnSaveReport);
				if(this.report.ReportSource != null && this.report.ReportSource.Length > 0)LoadReport(this.report, this.report.ReportSource);
			}

            this.report.Dictionary.DataStore.Clear();
	        this.report.RegReportDataSources();

			if (this.report.SaveReportInResources)
			{
                // The designer's file name is the component's site name, or "Component" when there
                // is none; for other reports it is emptied.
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
		        // The code after this call reads what the session left behind, such as
		        // markerOfChanges. An error is shown in a message box, and designerValue is
		        // cleared either way.
		        this.report.Design(true);
		    }
		    catch(Exception ee)
		    {
		        MessageBox.Show(ee.Message);
		    }
		    finally
		    {
		        this.report.designerValue = null;
		    }

		    // If nothing was saved during the session, the report is reset to the layout kept
		    // above and unsaved edits are dropped.
		    if (!markerOfChanges)LoadReport(this.report, savedReportString);
			
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this.report);
			PropertyDescriptor propReport = props.Find("ReportSource", false);
			if (this.report.SaveReportInResources)
			{
				// The old value passed is the current ReportSource and the new value is the packed
				// current report.
				this.RaiseComponentChanged(propReport, this.report.ReportSource, this.report.SavePackedReportToString());
				StiDesigner.SavingReport -= new StiSavingObjectEventHandler(OnSaveReport);
			}
		}


		private void OnShowReport(object sender, EventArgs e)
		{
			// Preview uses real rather than emulated data. A resource-kept layout is reloaded and
			// the data store rebuilt before showing.
			StiOptions.Engine.EmulateData = false;
			if(this.report.SaveReportInResources && 
				this.report.ReportSource != null && this.report.ReportSource.Length > 0)LoadReport(this.report, this.report.ReportSource);
            this.report.Dictionary.DataStore.Clear();
            this.report.RegReportDataSources();
			this.report.Show();
		}


		private void OnChooseDataSources(object sender, EventArgs e)
		{
			this.GetChooseDataSourcesResult();
		}

        private void OnOpenReportFromFile(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = StiSLService.GetReportFilters(StiSLActions.Load);
                dlg.Title = "Open Report";
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName != "")
                {
                    this.report.Load(dlg.FileName);
					// ReportSource is refreshed from the loaded file, but the host is told of the
					// change only for resource-kept reports.
					this.report.ReportSource = report.SavePackedReportToString();

					PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this.report);
					PropertyDescriptor propReport = props.Find("ReportSource", false);

					if (this.report.SaveReportInResources)
					{
						this.RaiseComponentChanged(propReport, this.report.ReportSource, this.report.SavePackedReportToString());
					}
					MessageBox.Show("Report has been opened from file successfully.");
                }
            }
        }

        private void OnSaveReportToFile(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = StiSLService.GetReportFilters(StiSLActions.Save);
                dlg.Title = "Save report";
                dlg.RestoreDirectory = true;
                dlg.DefaultExt = "mrt";
                if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName != "")
                {
                    // Saves the report as it currently stands in memory.
                    this.report.Save(dlg.FileName);
                    MessageBox.Show("Report has been saved to file successfully.");
                }
            }		
		}


		private DialogResult GetChooseDataSourcesResult()
		{
			// Returns None without opening the form while the report is being designed; otherwise
			// returns the form's result. On OK, the ReportDataSources change is announced with the
			// same object as both old and new value.
			if (this.report.IsDesigning)
			{
				MessageBox.Show("You can't choose the data sources in this mode!");
			}
			else
			{
				IReferenceService refService = (IReferenceService)this.GetService(typeof(IReferenceService));
				using (	StiReportDataSourcesEditorForm form = new StiReportDataSourcesEditorForm(refService, this.report))
				{
					if (form.ShowDialog() == DialogResult.OK)
					{
						PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this.report);
						PropertyDescriptor propReport = props.Find("ReportDataSources", false);
						this.RaiseComponentChanged(propReport, this.report.ReportDataSources, this.report.ReportDataSources);
					}
					return form.DialogResult;
				}											
			}
			return DialogResult.None;
		}

		/// <summary>
		/// When implemented in a derived class, initializes the designer.
		/// </summary>
		/// <param name="component">The control for this designer to design. This object provides the designer with access to paritial properties and events of the component.</param>
		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
			this.report = (StiReport)component;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets a collection of the design-time verbs supported by this designer.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get 
			{
				// A new collection is built on each call from the verbs created in the
				// constructor, in this order.
				DesignerVerb[] verbs = new DesignerVerb[]{
															 this.reportWizard,
															 this.designReport,
															 this.showReport,
															 this.chooseDataSources,
															 this.openReportFromFile,
															 this.saveReportToFile
														 };

				return new DesignerVerbCollection(verbs);
			}
		}
		#endregion

		#region Constructor
		public StiReportDesigner()
		{
			this.reportWizard = new DesignerVerb("Report Wizard", new EventHandler(this.OnReportWizard));
			this.designReport = new DesignerVerb("Design Report", new EventHandler(this.OnDesignReport));
			this.showReport = new DesignerVerb("Show Report", new EventHandler(this.OnShowReport));
			this.chooseDataSources = new DesignerVerb("Choose Data Sources", new EventHandler(this.OnChooseDataSources));
            this.openReportFromFile = new DesignerVerb("Load Report from File", new EventHandler(this.OnOpenReportFromFile));
            this.saveReportToFile = new DesignerVerb("Save Report to File", new EventHandler(this.OnSaveReportToFile));
		}
		#endregion
    }
}
