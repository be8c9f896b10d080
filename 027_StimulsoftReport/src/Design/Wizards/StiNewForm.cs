/*
 * Shows a modal chooser for starting a new report: a blank report, a blank dashboard, a report
 * built by one of the enabled wizard services, a report loaded from a named template, or an
 * existing report file. The top list picks the kind of start. Picking the wizard or template entry
 * fills the lower list, and for templates a thumbnail of the first page appears in the picture
 * box. Double-clicks and the Ok button go to the same handlers, which either act through the
 * designer's main-menu actions or, with no designer, put the new report in CreatedReport for the
 * caller. Positions in the top list shift by one when the dashboard assembly is not loaded, so
 * each handler that compares positions checks that flag first.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Wizards
{
    #region StiNewForm
    /// <summary>
    /// Callers that pass no designer read CreatedReport after the dialog closes; with a designer,
    /// the results are mostly registered with it directly.
    /// </summary>
    [ToolboxItem(false)]
    public class StiNewForm : StiForm
    {
        #region Methods
        /// <summary>
        /// Sets the captions of all five top-list entries by fixed position, so it must run while
        /// the Blank Dashboard item at position 1 is still present. The constructor calls it before
        /// that item may be removed; otherwise Items[4] would not exist.
        /// </summary>
        private void Localize()
        {
            btOk.Text = StiLocalization.Get("Buttons", "Ok");
            btCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.Text = StiLocalization.Get("Wizards", "title");

            gcReportItems.Text = StiLocalization.Get("Wizards", "groupCreateNewReport");
            lvReportItems.Items[0].Text = StiLocalization.Get("Wizards", "BlankReport");
            lvReportItems.Items[1].Text = StiLocalization.Get("FormOptions", "BlankDashboard");
            lvReportItems.Items[2].Text = StiLocalization.Get("Wizards", "UsingReportWizard");
            lvReportItems.Items[3].Text = StiLocalization.Get("Wizards", "FromReportTemplate");
            lvReportItems.Items[4].Text = StiLocalization.Get("Wizards", "OpenExistingReport");
        }

        /// <summary>
        /// Rebuilds the shared image list at a scaled 32x32 size. The order in which images are
        /// added is the image index that list items refer to: 0 blank report, 1 blank dashboard, 2
        /// wizard, 3 template, 4 open file, and then a further template image. Because the list is
        /// cleared first, the Count check always passes, so a repeat call replaces the set rather
        /// than appending to it.
        /// </summary>
        private void DoScaling()
        {
            ilNew.Images.Clear();
            ilNew.ColorDepth = ColorDepth.Depth32Bit;
            ilNew.ImageSize = StiScaleUI.I(new Size(32, 32));

            if (ilNew.Images.Count == 0)
            {
                ilNew.Images.Add(StiReportDesignImages.Wizard.BlankReport(StiImageSize.Medium, true));
                ilNew.Images.Add(StiReportDesignImages.Wizard.BlankDashboard(StiImageSize.Medium, true));
                ilNew.Images.Add(StiReportDesignImages.Wizard.UsingReportWizard(StiImageSize.Medium, true));
                ilNew.Images.Add(StiReportDesignImages.Wizard.FromReportTemplate(StiImageSize.Medium, true));
                ilNew.Images.Add(StiReportDesignImages.Wizard.OpenExistingFile(StiImageSize.Medium, true));
                ilNew.Images.Add(StiReportDesignImages.Wizard.ReportTemplate(StiImageSize.Medium, true));
            }
        }

        /// <summary>
        /// Thumbnail cache keyed by template name. lvElements_SelectedIndexChanged fills it so that
        /// each template is loaded and rendered only the first time it is selected, and
        /// This_FormClosed disposes the bitmaps.
        /// </summary>
        private Hashtable imagesTemplates = new Hashtable();
        /// <summary>
        /// Disposes each cached bitmap but leaves the entries in the table. It is called from
        /// This_FormClosed.
        /// </summary>
        private void DisposeImagesTemplates()
        {
            foreach (Bitmap bmp in imagesTemplates.Values)
            {
                bmp.Dispose();
            }
        }

        /// <summary>
        /// Runs the wizard service chosen in lvElements. A global CreatingReportInDesigner handler
        /// may take over, and if it reports that it did, the form just closes. Otherwise the
        /// selected position is looked up in the enabled-wizards list. That list is built with the
        /// same ServiceEnabled filter that filled lvElements, so the positions match. The wizard
        /// builds on the designer's report, else on MasterReport, else on a fresh report.
        /// </summary>
        private void StartReportWizard()
        {
            try
            {
                bool invokedByUser = false;

                // Without a designer the hook is not raised, and the wizard runs directly.
                if (designer != null)
                    invokedByUser = StiOptions.Engine.GlobalEvents.InvokeCreatingReportInDesigner(designer);

                if (!invokedByUser)
                {
                    // The value is -1 when nothing below is selected; the range check then skips
                    // the wizard and the form stays open.
                    int selectedIndex = lvElements.SelectedIndices.Count > 0 ? lvElements.SelectedIndices[0] : -1;

                    if (lvReportItems.SelectedIndices.Count > 0)
                    {
                        var wizardServices = StiDesignerOptions.Wizards.Where(s => s.ServiceEnabled).ToList();

                        if (selectedIndex >= 0 && wizardServices.Count > selectedIndex)
                        {
                            var service = wizardServices[selectedIndex];
                            StiReport report = null;

                            bool isBlank = false;

                            if (designer != null)
                            {
                                // A designer with no report gets a fresh one so the wizard has a
                                // base. isBlank remembers this so that the placeholder can be
                                // closed again if the wizard returns nothing.
                                if (designer.Report == null)
                                {
                                    designer.Report = new StiReport();
                                    isBlank = true;
                                }

                                report = service.CreateReport(designer.Report);
                            }
                            else if (MasterReport != null)
                            {
                                report = service.CreateReport(MasterReport);
                            }
                            else
                            {
                                report = service.CreateReport(new StiReport());
                            }

                            // A null result is treated as the wizard being cancelled, and the form
                            // stays open.
                            if (report != null)
                            {
                                CreatedReport = report;
                                if (designer != null)
                                {
                                    // CreatedReport is set as well, so both standalone and
                                    // designer callers can see the new report.
                                    StiActions.MainMenu.InvokeRegNewReport(designer, report);
                                }

                                Close();
                            }
                            else
                            {
                                // The modified flag is cleared first so that the close action
                                // treats the placeholder report as unchanged.
                                if (isBlank)
                                {
                                    designer.Report.IsModified = false;
                                    StiActions.MainMenu.InvokeClose(designer);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Close();
                }
            }
            finally
            {
                // Raised on every path through the try block: when a handler took over, when
                // nothing was selected, when the wizard returned null, and when an exception
                // propagates. The designer may be null here.
                StiOptions.Engine.GlobalEvents.InvokeCreatedReportInDesigner(designer);
            }
        }

        #region Event handlers
        /// <summary>
        /// Closes the form and then marks the result as Cancel. btCancel is also the form's
        /// CancelButton and carries DialogResult.Cancel from InitializeComponent, so pressing Esc
        /// takes the same path.
        /// </summary>
        private void btCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Ok acts like a double-click on whatever is chosen. For the wizard and template entries
        /// (positions 2 and 3 with dashboards, 1 and 2 without), it forwards to
        /// lvElements_DoubleClick, which uses the lower list's selection. For the other entries, or
        /// when nothing is selected, it forwards to lvReportItems_DoubleClick. For example, without
        /// the dashboard assembly, position 2 is From Report Template, so Ok loads the template
        /// selected below.
        /// </summary>
        private void btOk_Click(object sender, System.EventArgs e)
        {
            if (lvReportItems.SelectedIndices.Count > 0)
            {
                int index = lvReportItems.SelectedIndices[0];

                if ((StiDashboardAssembly.IsAssemblyLoaded && (index == 2 || index == 3)) || (!StiDashboardAssembly.IsAssemblyLoaded && (index == 1 || index == 2)))
                {
                    this.lvElements_DoubleClick(sender, e);
                }
                else
                {
                    this.lvReportItems_DoubleClick(sender, e);
                }
            }
            else
            {
                this.lvReportItems_DoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Shows or hides the lower panel for the new top-list selection. Blank report, blank
        /// dashboard and open-existing need no second choice, so the panel and the preview are
        /// hidden. For the wizard entry, the list is refilled from the enabled wizard services
        /// using image 2. For the template entry, it is refilled from the template service's names
        /// using image 4, and the preview is cleared.
        /// </summary>
        private void lvReportItems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvReportItems.SelectedIndices.Count > 0)
            {
                int index = lvReportItems.SelectedIndices[0];

                if ((StiDashboardAssembly.IsAssemblyLoaded && (index == 0 || index == 1 || index == 4)) || (!StiDashboardAssembly.IsAssemblyLoaded && (index == 0 || index == 3)))
                {
                    pnElements.Visible = false;
                    pnElements.Visible = false;
                    pbReportPage.Visible = false;
                }
                else if ((StiDashboardAssembly.IsAssemblyLoaded && index == 2) || (!StiDashboardAssembly.IsAssemblyLoaded && index == 1))
                {

                    gcElements.Text = StiLocalization.Get("Wizards", "groupWizards");
                    pnElements.Visible = true;
                    pbReportPage.Visible = false;

                    lvElements.Items.Clear();
                    foreach (var service in StiDesignerOptions.Wizards.Where(s => s.ServiceEnabled))
                    {
                        lvElements.Items.Add(new ListViewItem(service.ServiceName, 2));
                    }

                    // Selecting the first entry fires lvElements_SelectedIndexChanged, so the user
                    // always starts with a choice made.
                    if (lvElements.Items.Count > 0) lvElements.Items[0].Selected = true;
                }
                else if ((StiDashboardAssembly.IsAssemblyLoaded && index == 3) || (!StiDashboardAssembly.IsAssemblyLoaded && index == 2))
                {
                    gcElements.Text = StiLocalization.Get("Wizards", "groupTemplates");
                    pnElements.Visible = true;
                    pbReportPage.Visible = true;
                    pbReportPage.Image = null;

                    StiReportTemplatesService templateService = StiReportTemplatesService.GetService();
                    if (templateService != null)
                    {
                        lvElements.Items.Clear();
                        string[] names = templateService.GetReportsNames();
                        if (names != null)
                        {
                            foreach (string name in names)
                            {
                                lvElements.Items.Add(new ListViewItem(name, 4));
                            }
                        }
                    }

                    if (lvElements.Items.Count > 0) lvElements.Items[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// This handler is async void because it is an event handler; while the open branch awaits,
        /// control returns to the message loop. The blank choices set DialogResult to OK, which
        /// closes the modally shown form. The template entry is not handled here and needs a
        /// lower-list double-click or Ok. The wizard entry uses whatever is selected in lvElements.
        /// </summary>
        private async void lvReportItems_DoubleClick(object sender, System.EventArgs e)
        {
            if (lvReportItems.SelectedIndices.Count > 0)
            {
                int index = lvReportItems.SelectedIndices[0];

                if (StiDashboardAssembly.IsAssemblyLoaded)
                {
                    if (index == 0)
                    {
                        // Without a designer the caller receives an empty report through
                        // CreatedReport; with a designer, the designer's own new-blank action does
                        // the work and CreatedReport is not set.
                        if (this.designer == null)
                        {
                            this.CreatedReport = new StiReport();
                        }
                        else
                        {
                            StiActions.MainMenu.InvokeReportNewBlank(designer);
                        }
                        DialogResult = DialogResult.OK;
                    }
                    else if (index == 1)
                    {
                        if (this.designer == null)
                        {
                            this.CreatedReport = new StiReport();
                        }
                        else
                        {
                            StiActions.MainMenu.InvokeDashboardNewBlank(designer);
                        }
                        DialogResult = DialogResult.OK;
                    }
                    else if (index == 2)
                    {
                        StartReportWizard();
                    }
                    else if (index == 4)
                    {
                        bool result = false;

                        if (this.designer != null)
                        {
                            // The form closes only when opening succeeded, so a cancelled open
                            // dialog leaves the chooser on screen.
                            result = await StiActions.MainMenu.InvokeReportOpenAsync(designer);
                        }
                        else
                        {
                            // CreatedReport is set before the dialog loads into it, so it holds an
                            // empty report even when the open is cancelled.
                            this.CreatedReport = new StiReport();
                            result = await new StiReportOpenDialog().OpenAsync(this.designer, this.CreatedReport);
                        }

                        if (result) Close();
                    }
                }
                else
                {
                    // These are the same actions with the positions shifted past the removed
                    // dashboard item: 0 blank, 1 wizard, 3 open existing.
                    if (index == 0)
                    {
                        if (this.designer == null)
                        {
                            this.CreatedReport = new StiReport();
                        }
                        else
                        {
                            StiActions.MainMenu.InvokeReportNewBlank(designer);
                        }
                        this.DialogResult = DialogResult.OK;
                    }
                    else if (index == 1)
                    {
                        StartReportWizard();
                    }
                    else if (index == 3)
                    {
                        bool result = false;

                        if (this.designer != null)
                        {
                            result = await StiActions.MainMenu.InvokeReportOpenAsync(designer);
                        }
                        else
                        {
                            this.CreatedReport = new StiReport();
                            result = await new StiReportOpenDialog().OpenAsync(designer, this.CreatedReport);
                        }

                        if (result) Close();
                    }
                }
            }
        }

        /// <summary>
        /// Shows a preview when the top list is on the template entry (3 with dashboards, 2
        /// without); wizard entries get no preview. The thumbnail is looked up in imagesTemplates,
        /// and only on a miss is the template loaded and its first page rendered at the picture box
        /// size. If the service is missing or the template does not load, bmp stays null and the
        /// preview is blanked.
        /// </summary>
        private void lvElements_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvElements.SelectedIndices.Count > 0)
            {
                int index = lvElements.SelectedIndices[0];

                if (lvReportItems.SelectedIndices.Count > 0)
                {
                    int selectedIndex = lvReportItems.SelectedIndices[0];
                    int selectedTemplateIndex = lvElements.SelectedIndices[0];

                    if (StiDashboardAssembly.IsAssemblyLoaded)
                    {
                        if (selectedIndex == 3)
                        {
                            var selectedTemplateName = lvElements.Items[selectedTemplateIndex].Text;

                            var bmp = this.imagesTemplates[selectedTemplateName] as Bitmap;
                            if (bmp == null)
                            {
                                StiReportTemplatesService service = StiReportTemplatesService.GetService();
                                if (service != null)
                                {
                                    StiReport report = service.GetReportTemplate(selectedTemplateName);
                                    if (report != null)
                                    {
                                        // Only the first page is rendered, so the template is
                                        // expected to have at least one page.
                                        var page = report.Pages[0];

                                        bmp = page.GetThumbnail(this.pbReportPage.Width, this.pbReportPage.Height, true);
                                        this.imagesTemplates[selectedTemplateName] = bmp;
                                    }
                                }
                            }

                            pbReportPage.Image = bmp;
                        }
                    }
                    else
                    {
                        if (selectedIndex == 2)
                        {
                            var selectedTemplateName = lvElements.Items[selectedTemplateIndex].Text;

                            var bmp = this.imagesTemplates[selectedTemplateName] as Bitmap;
                            if (bmp == null)
                            {
                                StiReportTemplatesService service = StiReportTemplatesService.GetService();
                                if (service != null)
                                {
                                    StiReport report = service.GetReportTemplate(selectedTemplateName);
                                    if (report != null)
                                    {
                                        var page = report.Pages[0];

                                        bmp = page.GetThumbnail(this.pbReportPage.Width, this.pbReportPage.Height, true);
                                        this.imagesTemplates[selectedTemplateName] = bmp;
                                    }
                                }
                            }

                            pbReportPage.Image = bmp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cached thumbnails are disposed here rather than in Dispose. The form's settings are
        /// saved here and read back by StiFormSettings.Load in the constructor.
        /// </summary>
        private void This_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            DisposeImagesTemplates();
            StiFormSettings.Save(this);
        }

        /// <summary>
        /// Commits the lower-list choice. For the wizard entry it runs StartReportWizard. For the
        /// template entry it loads the named template, hands it to the designer if there is one,
        /// and closes the form. A template that cannot be loaded shows a localized message and
        /// keeps the form open, and a missing template service does nothing. Positions follow the
        /// same dashboard shift as elsewhere.
        /// </summary>
        private void lvElements_DoubleClick(object sender, System.EventArgs e)
        {
            if (lvElements.SelectedIndices.Count > 0)
            {
                int index = lvElements.SelectedIndices[0];

                if (lvReportItems.SelectedIndices.Count > 0)
                {
                    int selectedIndex = lvReportItems.SelectedIndices[0];

                    if (StiDashboardAssembly.IsAssemblyLoaded)
                    {
                        if (selectedIndex == 2)
                        {
                            StartReportWizard();
                        }
                        else if (selectedIndex == 3)
                        {
                            var selectedTemplateName = lvElements.Items[index].Text;
                            StiReportTemplatesService service = StiReportTemplatesService.GetService();
                            if (service != null)
                            {
                                StiReport report = service.GetReportTemplate(selectedTemplateName);
                                if (report != null)
                                {
                                    this.CreatedReport = report;
                                    if (this.designer != null)
                                    {
                                        StiActions.MainMenu.InvokeRegNewReport(designer, report);
                                    }
                                    this.Close();
                                }
                                else
                                {
                                    StiMessageBox.Show(StiLocalization.Get("DesignerFx", "CanNotLoadThisReportTemplate"));
                                }
                            }
                        }
                    }
                    else
                    {
                        if (selectedIndex == 1)
                        {
                            StartReportWizard();
                        }
                        else if (selectedIndex == 2)
                        {
                            var selectedTemplateName = lvElements.Items[index].Text;
                            StiReportTemplatesService service = StiReportTemplatesService.GetService();
                            if (service != null)
                            {
                                StiReport report = service.GetReportTemplate(selectedTemplateName);
                                if (report != null)
                                {
                                    this.CreatedReport = report;
                                    if (this.designer != null)
                                    {
                                        StiActions.MainMenu.InvokeRegNewReport(designer, report);
                                    }
                                    this.Close();
                                }
                                else
                                {
                                    StiMessageBox.Show(StiLocalization.Get("DesignerFx", "CanNotLoadThisReportTemplate"));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selecting the first entry fires lvReportItems_SelectedIndexChanged, which hides the
        /// lower panel because position 0 is Blank Report in both layouts.
        /// </summary>
        private void StiNewForm_Load(object sender, System.EventArgs e)
        {
            this.lvReportItems.Items[0].Selected = true;
        }
        #endregion

        /// <summary>
        /// Shared by both public constructors, and the order of its steps matters.
        /// InitializeComponent creates the controls. Localize must see all five top-list items
        /// before the Blank Dashboard item is removed when the dashboard assembly is absent.
        /// DoScaling fills the image list that the items reference. Localization is skipped at
        /// design time.
        /// </summary>
        private StiNewForm(StiDesignerControl designer, StiReport masterReport)
        {
            StiFormExt.InitializeNetCoreFont(this);
            DoubleBuffered = true;
            InitializeComponent();

            this.designer = designer;
            this.MasterReport = masterReport;

            if (!this.DesignMode){
                Localize();
            }

            // Global settings are loaded before the form's stored settings, which This_FormClosed
            // saves.
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            if (!StiDashboardAssembly.IsAssemblyLoaded)
            {
                lvReportItems.Items.RemoveAt(1);
            }

            this.ShowIcon = false;

            DoScaling();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The report chosen or built here. It is null after a cancel, and also after blank-report
        /// and open actions that go through the designer.
        /// </summary>
        public StiReport CreatedReport { get; private set; }

        /// <summary>
        /// Used as the wizard's base report when no designer is given.
        /// </summary>
        public StiReport MasterReport { get; }
        #endregion

        #region Fields
        /// <summary>
        /// This is null when the form is opened for a master report. The designer actions below
        /// check it first, and CreatedReport carries the result instead.
        /// </summary>
        private StiDesignerControl designer;
        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private StiButton btCancel;
        private StiButton btOk;
        private ImageList ilNew;
        private ListView lvReportItems;
        private StiGroupControl gcReportItems;
        private StiGroupControl gcElements;
        private Panel panel3;
        private ListView lvElements;
        private Panel pnElements;
        private StiGroupBox stiGroupBox1;
        private PictureBox pbReportPage;
        #endregion

        #region constructors
        /// <summary>
        /// For standalone use: with no designer, the result comes back through CreatedReport and
        /// wizards build on masterReport.
        /// </summary>
        public StiNewForm(StiReport masterReport)
            : this((StiDesignerControl)null, masterReport)
        {
        }

        /// <summary>
        /// For use from the designer: results are registered with the designer through its
        /// main-menu actions.
        /// </summary>
        public StiNewForm(StiDesignerControl designer)
            : this(designer, (StiReport)null)
        {
        }
        #endregion

        #region Methods.Component Designer generated code
        /// <summary>
        /// Disposes the container-owned components, which include the image list ilNew. The
        /// template thumbnails are disposed separately when the form closes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The top list holds five items whose image indexes 0 to 4 follow
        /// ilNew's order. pnElements fills the remaining space and starts hidden, and the preview
        /// sits in a group box on the right. Both lists share ilNew. btOk is the AcceptButton, so
        /// Enter runs btOk_Click. The captions set here are replaced by Localize.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "Blank Report"}, 0, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))));
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Blank Dashboard", 1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "Using Report Wizard"}, 2, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))));
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "From Report Template"}, 3, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))));
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
            "Open Existing Report"}, 4, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204))));
            this.ilNew = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnElements = new System.Windows.Forms.Panel();
            this.lvElements = new System.Windows.Forms.ListView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gcElements = new StiGroupControl();
            this.lvReportItems = new System.Windows.Forms.ListView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gcReportItems = new StiGroupControl();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.stiGroupBox1 = new Stimulsoft.Controls.StiGroupBox();
            this.pbReportPage = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.pnElements.SuspendLayout();
            this.stiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbReportPage)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.pnElements);
            this.panel1.Controls.Add(this.lvReportItems);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.gcReportItems);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(788, 623);
            this.panel1.TabIndex = 3;
            // 
            // pnElements
            // 
            this.pnElements.Controls.Add(this.lvElements);
            this.pnElements.Controls.Add(this.panel3);
            this.pnElements.Controls.Add(this.gcElements);
            this.pnElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnElements.Location = new System.Drawing.Point(0, 199);
            this.pnElements.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.pnElements.Name = "pnElements";
            this.pnElements.Size = new System.Drawing.Size(784, 420);
            this.pnElements.TabIndex = 8;
            this.pnElements.Visible = false;
            // 
            // lvElements
            // 
            this.lvElements.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvElements.HideSelection = false;
            this.lvElements.LargeImageList = this.ilNew;
            this.lvElements.Location = new System.Drawing.Point(0, 59);
            this.lvElements.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.lvElements.Name = "lvElements";
            this.lvElements.Size = new System.Drawing.Size(784, 361);
            this.lvElements.TabIndex = 9;
            this.lvElements.UseCompatibleStateImageBehavior = false;
            this.lvElements.SelectedIndexChanged += new System.EventHandler(this.lvElements_SelectedIndexChanged);
            this.lvElements.DoubleClick += new System.EventHandler(this.lvElements_DoubleClick);
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 44);
            this.panel3.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(784, 15);
            this.panel3.TabIndex = 8;
            // 
            // gcElements
            // 
            this.gcElements.Dock = System.Windows.Forms.DockStyle.Top;
            this.gcElements.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gcElements.Location = new System.Drawing.Point(0, 0);
            this.gcElements.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.gcElements.Name = "gcElements";
            this.gcElements.Size = new System.Drawing.Size(784, 44);
            this.gcElements.TabIndex = 7;
            this.gcElements.Text = "Create a New Report";
            // 
            // lvReportItems
            // 
            this.lvReportItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvReportItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvReportItems.HideSelection = false;
            this.lvReportItems.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5});
            this.lvReportItems.LargeImageList = this.ilNew;
            this.lvReportItems.Location = new System.Drawing.Point(0, 59);
            this.lvReportItems.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.lvReportItems.MultiSelect = false;
            this.lvReportItems.Name = "lvReportItems";
            this.lvReportItems.Size = new System.Drawing.Size(784, 140);
            this.lvReportItems.TabIndex = 4;
            this.lvReportItems.UseCompatibleStateImageBehavior = false;
            this.lvReportItems.SelectedIndexChanged += new System.EventHandler(this.lvReportItems_SelectedIndexChanged);
            this.lvReportItems.DoubleClick += new System.EventHandler(this.lvReportItems_DoubleClick);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 44);
            this.panel2.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(784, 15);
            this.panel2.TabIndex = 2;
            // 
            // gcReportItems
            // 
            this.gcReportItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.gcReportItems.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gcReportItems.Location = new System.Drawing.Point(0, 0);
            this.gcReportItems.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.gcReportItems.Name = "gcReportItems";
            this.gcReportItems.Size = new System.Drawing.Size(784, 44);
            this.gcReportItems.TabIndex = 3;
            this.gcReportItems.Text = "Create a New Report";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.FixedHeight = true;
            this.btCancel.Location = new System.Drawing.Point(1142, 655);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOk
            // 
            this.btOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btOk.FixedHeight = true;
            this.btOk.Location = new System.Drawing.Point(980, 655);
            this.btOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 4;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // stiGroupBox1
            // 
            this.stiGroupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Right)));
            this.stiGroupBox1.Controls.Add(this.pbReportPage);
            this.stiGroupBox1.Location = new System.Drawing.Point(816, 11);
            this.stiGroupBox1.Name = "stiGroupBox1";
            this.stiGroupBox1.Size = new System.Drawing.Size(475, 622);
            this.stiGroupBox1.TabIndex = 6;
            this.stiGroupBox1.TabStop = false;
            // 
            // pbReportPage
            // 
            this.pbReportPage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.pbReportPage.Location = new System.Drawing.Point(16, 15);
            this.pbReportPage.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.pbReportPage.Name = "pbReportPage";
            this.pbReportPage.Size = new System.Drawing.Size(447, 590);
            this.pbReportPage.TabIndex = 0;
            this.pbReportPage.TabStop = false;
            // 
            // StiNewForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1312, 723);
            this.Controls.Add(this.stiGroupBox1);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiNewForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.Load += new System.EventHandler(this.StiNewForm_Load);
            this.panel1.ResumeLayout(false);
            this.pnElements.ResumeLayout(false);
            this.stiGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbReportPage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion
}
