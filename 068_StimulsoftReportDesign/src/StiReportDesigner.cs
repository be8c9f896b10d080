/*
 * Supplies design-time verbs for a StiReport component: wizard, designer, preview, data source
 * selection, and loading from or saving to a file. Initialize stores the component, and every verb
 * handler works on that one report. When SaveReportInResources is on, the packed report string is
 * kept in ReportSource. The handlers reload from it before acting and raise ComponentChanged
 * afterwards so the host stores the new value. While the designer runs, a static save handler is
 * attached to StiDesigner.SavingReport, and the static flag it sets decides whether the report is
 * rolled back when the designer closes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report.Design
{
    #region class StiReportDesigner
    public class StiReportDesigner : ComponentDesigner
    {
        #region Fields
        /// <summary>
        /// Set only by Initialize, so every handler assumes the host called Initialize before
        /// invoking a verb.
        /// </summary>
        StiReport report;
        DesignerVerb reportWizard;
        DesignerVerb designReport;
        DesignerVerb showReport;
        DesignerVerb chooseDataSources;
        DesignerVerb openReportFromFile;
        DesignerVerb saveReportToFile;
        /// <summary>
        /// Static, so it is shared by all designer instances. OnDesignReport clears it before
        /// opening the designer, and OnSaveReport sets it on a normal save. If it is still false
        /// afterwards, the snapshot taken before the session is reloaded and unsaved edits are
        /// dropped.
        /// </summary>
        static bool markerOfChanges;
        #endregion

        #region Handlers
        /// <summary>
        /// Run a Report Wizard.
        /// </summary>
        private void OnReportWizard(object sender, EventArgs e)
        {
            // The wizard replaces the report's content, so it is refused while the report is
            // already open in a designer.
            if (this.report.IsDesigning)
            {
                MessageBox.Show("You can't run report wizard in this mode!");
                return;
            }

            try
            {
                // The wizard runs only after the user confirms the data source dialog; Cancel, or
                // None from GetChooseDataSourcesResult, ends the handler.
                if (GetChooseDataSourcesResult() == DialogResult.OK)
                {
                    // Clearing and re-registering the data store, then synchronizing the
                    // dictionary, lets the wizard see exactly the data sources just chosen.
                    this.report.Dictionary.DataStore.Clear();
                    report.RegReportDataSources();

                    StiStandardWizardService wizard = new StiStandardWizardService();

                    this.report.Dictionary.Synchronize();
                    StiReport reportTemp = wizard.CreateReport(this.report);

                    if (reportTemp != null)
                    {
                        // The wizard returns a new report object. Round-tripping it through a
                        // packed string loads its content into the existing component instead of
                        // swapping the reference the host holds.
                        string saveStringTemp = reportTemp.SavePackedReportToString();

                        LoadReport(this.report, saveStringTemp);

                        PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this.report);
                        PropertyDescriptor prop = props.Find("ReportSource", false);

                        if (this.report.SaveReportInResources)
                        {
                            // The old value passed is the previous ReportSource and the new value
                            // is the freshly packed report; ReportSource is then set to the
                            // wizard's string.
                            this.RaiseComponentChanged(prop, this.report.ReportSource, this.report.SavePackedReportToString());
                            this.report.ReportSource = saveStringTemp;
                        }

                        // After a successful wizard run, the designer opens on the generated
                        // report.
                        this.OnDesignReport(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Static because it is attached to the static StiDesigner.SavingReport event; the sender
        /// must be a StiDesignerControl. For Save As it only sets Processed to false and returns.
        /// </summary>
        private static void OnSaveReport(object sender, StiSavingObjectEventArgs e)
        {
            try
            {
                if (e.SaveAs)
                {
                    e.Processed = false;
                    return;
                }

                StiDesignerControl designer = sender as StiDesignerControl;
                StiReport report = designer.Report;

                if (report.SaveReportInResources)
                {
                    // Storing the packed string in ReportSource and setting the flag tells
                    // OnDesignReport to keep the edits rather than roll back.
                    report.SetReportSource(report.SavePackedReportToString());
                    markerOfChanges = true;
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnDesignReport(object sender, EventArgs e)
        {
            if (this.report.IsDesigning)
            {
                MessageBox.Show("Designer already running!");
                return;
            }
            try
            {
                // These global options stay set after the session. File name changes in the
                // designer are allowed only when the report is not stored in resources.
                StiDesigner.RunInDesignMode = true;
                StiDesigner.CanDesignerChangeReportFileName = !report.SaveReportInResources;
                StiOptions.Engine.HideExceptions = false;
                StiOptions.Engine.HideMessages = false;
                StiOptions.Engine.EmulateData = true;

                markerOfChanges = false;
                // Rollback snapshot: the stored ReportSource when present, otherwise the report's
                // current state packed.
                string saveStringHome = !string.IsNullOrEmpty(report.ReportSource) ? report.ReportSource : report.SavePackedReportToString();
                // Saved here so the setting can be restored after the designer session and any
                // reload of the snapshot.
                bool flag = this.report.SaveReportInResources;

                if (this.report.SaveReportInResources)
                {
                    StiDesigner.SavingReport += OnSaveReport;

                    if (!string.IsNullOrEmpty(this.report.ReportSource))
                    {
                        LoadReport(this.report, this.report.ReportSource);
                    }
                }

                this.report.Dictionary.DataStore.Clear();
                this.report.RegReportDataSources();

                if (this.report.SaveReportInResources)
                {
                    // When stored in resources, ReportFile takes the component's site name, or
                    // "Component" if the report is unsited; otherwise it is emptied.
                    if (!string.IsNullOrEmpty(report?.Site?.Name))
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

                #region Run Designer
                // Designer errors are shown but do not escape, so the rollback, the flag restore
                // and the change notification below still run.
                try
                {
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
                #endregion
                // No normal save happened in the designer, so the report is restored from the
                // snapshot.
                if (!markerOfChanges)
                {
                    LoadReport(this.report, saveStringHome);
                }

                this.report.SaveReportInResources = flag;

                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this.report);
                PropertyDescriptor prop = props.Find("ReportSource", false);

                if (this.report.SaveReportInResources)
                {
                    // Notifies the host of the new packed content, then detaches the save handler
                    // attached before the session.
                    this.RaiseComponentChanged(prop, this.report.ReportSource, this.report.SavePackedReportToString());
                    StiDesigner.SavingReport -= OnSaveReport;
                }

            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnShowReport(object sender, EventArgs e)
        {
            try
            {
                // Preview uses real data, unlike the design session, which turns emulation on.
                StiOptions.Engine.EmulateData = false;

                if (this.report.SaveReportInResources && !string.IsNullOrEmpty(this.report.ReportSource))
                {
                    LoadReport(this.report, this.report.ReportSource);
                }

                this.report.Dictionary.DataStore.Clear();
                this.report.RegReportDataSources();

                this.report.Show();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnChooseDataSources(object sender, EventArgs e)
        {
            try
            {
                // The result is ignored; GetChooseDataSourcesResult already raises the change
                // notification when the user clicks OK.
                this.GetChooseDataSourcesResult();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnOpenReportFromFile(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = StiSLService.GetReportFilters(StiSLActions.Load);
                    ofd.Title = "Open Report";
                    ofd.RestoreDirectory = true;
                    // Proceeds only if the user confirms and a file name was actually entered.
                    if (ofd.ShowDialog() == DialogResult.OK && ofd.FileName != "")
                    {
                        this.report.Load(ofd.FileName);
                        // ReportSource is updated even when the report is not stored in resources,
                        // but the host is notified only when it is.
                        this.report.ReportSource = this.report.SavePackedReportToString();

                        PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this.report);
                        PropertyDescriptor prop = props.Find("ReportSource", false);

                        if (this.report.SaveReportInResources)
                        {
                            this.RaiseComponentChanged(prop, this.report.ReportSource, this.report.SavePackedReportToString());
                        }

                        MessageBox.Show("Report has been opened from file successfully.");
                    }
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnSaveReportToFile(object sender, EventArgs e)
        {
            try
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = StiSLService.GetReportFilters(StiSLActions.Save);
                    sfd.Title = "Save report";
                    sfd.RestoreDirectory = true;
                    // Proposes the report's name with the mrt extension.
                    sfd.DefaultExt = "mrt";
                    sfd.FileName = report.ReportName;
                    if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName != "")
                    {
                        this.report.Save(sfd.FileName);
                        MessageBox.Show("Report has been saved to file successfully.");
                    }
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns None without showing the form while the report is being designed; otherwise
        /// returns the form's result. On OK, ComponentChanged is raised for ReportDataSources with
        /// the same object as old and new value, which marks the component as modified.
        /// </summary>
        private DialogResult GetChooseDataSourcesResult()
        {
            if (this.report.IsDesigning)
            {
                MessageBox.Show("You can't choose the data sources in this mode!");
                return DialogResult.None;
            }

            IReferenceService service = (IReferenceService)this.GetService(typeof(IReferenceService));

            using (StiReportDataSourcesEditorForm form = new StiReportDataSourcesEditorForm(service, this.report))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    #region Report changed event
                    PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this.report);
                    PropertyDescriptor prop = props.Find("ReportDataSources", false);

                    this.RaiseComponentChanged(prop, this.report.ReportDataSources, this.report.ReportDataSources);
                    #endregion
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Chooses the format from the first two characters: a string starting with "&lt;?", such
        /// as an XML declaration, is loaded as plain text, and anything else as a packed report.
        /// The string needs at least two characters.
        /// </summary>
        private static void LoadReport(StiReport report, string reportStr)
        {
            if (reportStr[0] == '<' && reportStr[1] == '?')
                report.LoadFromString(reportStr);
            else
                report.LoadPackedReportFromString(reportStr);
        }
        #endregion

        #region Properties
        /// <summary>
        /// A new collection is built on each read; the array order is the order in which the verbs
        /// are listed.
        /// </summary>
        public override DesignerVerbCollection Verbs => new DesignerVerbCollection(new DesignerVerb[] { this.reportWizard, this.designReport, this.showReport, this.chooseDataSources, this.openReportFromFile, this.saveReportToFile });
        #endregion

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // The cast throws if the designer is attached to a component that is not a StiReport.
            this.report = (StiReport)component;
        }

        /// <summary>
        /// Creates a new instance of StiReportDesigner.
        /// </summary>
        public StiReportDesigner()
        {
            // Each verb pairs the menu text shown in the host with its handler.
            this.reportWizard = new DesignerVerb("Report Wizard", this.OnReportWizard);
            this.designReport = new DesignerVerb("Design Report", this.OnDesignReport);
            this.showReport = new DesignerVerb("Show Report", this.OnShowReport);
            this.chooseDataSources = new DesignerVerb("Choose Data Sources", this.OnChooseDataSources);
            this.openReportFromFile = new DesignerVerb("Load Report from File", this.OnOpenReportFromFile);
            this.saveReportToFile = new DesignerVerb("Save Report to File", this.OnSaveReportToFile);
        }
    }
    #endregion
}
