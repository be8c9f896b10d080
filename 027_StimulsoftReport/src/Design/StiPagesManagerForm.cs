/*
 * Shows the report's pages by name in a list and lets the user add pages, dashboards and forms,
 * and delete, set up, rename and reorder pages. Each toolbar handler first changes the report,
 * mostly through StiActions.MainMenu, then refreshes or rebuilds the designer and calls Build to
 * refill the list from Report.Pages. Setting the list's selected index raises
 * SelectedIndexChanged, which makes that page current in the designer and enables or disables Up
 * and Down, so list positions must stay equal to page indexes.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Design
{
    public class StiPagesManagerForm : StiForm
    {
	    private System.ComponentModel.IContainer components;

		#region Fields
		private StiDesignerControl designer;
	    private ListBox lbPages;
	    private StiToolBar stiToolBar1;
	    private StiToolButton tbDown;
	    private StiToolButton tbUp;
	    private ToolTip toolTip;
	    private StiToolButton tbPageNew;
	    private StiToolButton tbDashboardNew;
	    private StiToolButton tbPageName;
	    private StiToolButton tbPageDelete;
	    private StiToolButton tbFormNew;
		private StiToolButton tbPageSetup;
        private StiToolButton stiToolButton2;
        private StiToolButton stiToolButton1;
        #endregion
			
		public StiPagesManagerForm(StiDesignerControl designer)
        {
            StiFormExt.InitializeNetCoreFont(this);
            DoubleBuffered = true;

            // InitializeComponent must run first because ButtonVisibility, Localize and DoScaling
            // use the controls it creates, and designer must be set before Build reads it.
            InitializeComponent();
            ButtonVisibility();

            this.designer = designer;

            if (!DesignMode)
            {
                Build();
                Localize();

                StiSettings.Load();
                // Saved form settings are loaded here and written back in This_FormClosed.
                StiFormSettings.Load(this, false, false);

                this.ShowIcon = false;
            }

            DoScaling();
        }

        #region Methods
        private void Localize()
        {
            Text = StiLocalization.Get("FormTitles", "PagesManagerForm");
            toolTip.SetToolTip(tbPageNew, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageNew")));
            toolTip.SetToolTip(tbFormNew, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileFormNew")));
            toolTip.SetToolTip(tbPageDelete, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageDelete")));
            toolTip.SetToolTip(tbPageSetup, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageSetup")));
            toolTip.SetToolTip(tbPageName, StiHint.CreateHint(StiLocalization.Get("Buttons", "Rename")));
            toolTip.SetToolTip(tbUp, StiHint.CreateHint(StiLocalization.Get("Buttons", "Up")));
            toolTip.SetToolTip(tbDown, StiHint.CreateHint(StiLocalization.Get("Buttons", "Down")));
        }

        private void DoScaling()
        {
            // Images and the list item height are set again after InitializeComponent, with the
            // row height passed through StiScaleUI.I.
            tbUp.Image = StiReportDesignImages.Actions.MoveUp();
            tbDown.Image = StiReportDesignImages.Actions.MoveDown();
            tbPageNew.Image = StiReportDesignImages.Actions.NewPage();
            tbDashboardNew.Image = StiReportDesignImages.Actions.NewDashboard();
            tbFormNew.Image = StiReportDesignImages.Actions.NewForm();
            tbPageDelete.Image = StiReportDesignImages.Actions.Remove();
            tbPageName.Image = StiReportDesignImages.Actions.Rename();
            tbPageSetup.Image = StiReportDesignImages.Actions.SetupPage();

            lbPages.ItemHeight = StiScaleUI.I(16);
        }
        #endregion

        #region Methods
        private void Build()
		{
			lbPages.Items.Clear();
            // Without a report the list stays empty; otherwise the first page is selected below,
            // which raises SelectedIndexChanged and makes page 0 current.
            if (designer.Report == null) return;

            foreach (StiPage page in designer.Report.Pages)
            {
                lbPages.Items.Add(page.Name);
            }
            lbPages.SelectedIndex = 0;
        }

        private void ButtonVisibility()
        {
            if (!StiDashboardAssembly.IsAssemblyLoaded)
                tbDashboardNew.Visible = false;
        }
        #endregion

        #region Handlers
        private void ButtonPageNew_Click(object sender, EventArgs e)
		{
		    // With no report open a new blank report is created instead of adding a page.
		    if (designer.Report == null)
		        StiActions.MainMenu.InvokeReportNewBlank(designer);
		    else
		        StiActions.MainMenu.InvokePageNew(designer);

			designer.Refresh();
			Build();
            // Build leaves entry 0 selected, so the last entry is selected afterwards.
            lbPages.SelectedIndex = lbPages.Items.Count - 1;
		}

        private void ButtonDashboardNew_Click(object sender, EventArgs e)
        {
            if (designer.Report == null)
                StiActions.MainMenu.InvokeDashboardNewBlank(designer);
            else
                StiActions.MainMenu.InvokeDashboardNew(designer);

            designer.Refresh();
            Build();
            lbPages.SelectedIndex = lbPages.Items.Count - 1;
        }
		
		private void ListBoxPages_SelectedIndexChanged(object sender, EventArgs e)
		{
			designer.Report.CurrentPage = lbPages.SelectedIndex;
            designer.SelectTabPage(designer.Report.GetCurrentPage());
            designer.Refresh();

            // Example with three pages: index 0 disables Up, index 2 disables Down and index 1
            // enables both, which keeps ButtonUp_Click and ButtonDown_Click from moving a page
            // past either end.
            tbUp.Enabled = lbPages.SelectedIndex != 0;
            tbDown.Enabled = lbPages.SelectedIndex != lbPages.Items.Count - 1;
		}

		private void ButtonPageDelete_Click(object sender, EventArgs e)
		{
		    StiActions.MainMenu.InvokePageDelete(designer);

            designer.Refresh();
			Build();
		}

		private void ButtonPageSetup_Click(object sender, EventArgs e)
		{
            StiActions.MainMenu.InvokePageSetup(designer);

            designer.Refresh();
		}

		private void ButtonUp_Click(object sender, EventArgs e)
		{
			int currIndex = lbPages.SelectedIndex;
			StiPage page = designer.Report.Pages[currIndex];
			// Remove then insert shifts the page one place earlier: from index 2 it goes to 1 and
			// the page that was at 1 moves to 2. BuildReport then rebuilds the designer for the
			// new order before the list is refilled and the moved page reselected.
			designer.Report.Pages.RemoveAt(currIndex);
			designer.Report.Pages.Insert(currIndex - 1, page);

            designer.Builder.BuildReport(true);
            Build();
            lbPages.SelectedIndex = currIndex - 1;
		}

        private void ButtonDown_Click(object sender, EventArgs e)
		{
            int currIndex = lbPages.SelectedIndex;
			var page = designer.Report.Pages[currIndex];
			designer.Report.Pages.RemoveAt(currIndex);
			designer.Report.Pages.Insert(currIndex + 1, page);

            designer.Builder.BuildReport(true);
            Build();
            lbPages.SelectedIndex = currIndex + 1;
		}

		private void ButtonPageName_Click(object sender, EventArgs e)
		{
            using (var form = new StiPageRenameForm(designer.Report.GetCurrentPage()))
            {
                designer?.AddOwnedForm(form);
                form.ShowDialog();
                // The rebuild and list refresh run after the dialog closes whatever its result, so
                // a changed name shows in both the designer and the list.
                designer.Builder.BuildReport(true);
                Build();
            }
		}

        private void ButtonFormNew_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeFormNew(designer);

            designer.Refresh();
            Build();
            lbPages.SelectedIndex = lbPages.Items.Count - 1;
        }

	    private void This_FormClosed(object sender, FormClosedEventArgs e)
	    {
	        StiFormSettings.Save(this);
	    }
        #endregion

        #region Code generated by Windows Form Designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the tooltip, which was created with it, so disposing
            // it here releases the tooltip too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Toolbar buttons are added to stiToolBar1 right to left; with Left docking the last
        /// added, tbPageNew, ends up leftmost, as the Location values show, and the two Line-style
        /// buttons act as 12-pixel separators.
        /// </summary>
        private void InitializeComponent()
		{
		    this.components = new System.ComponentModel.Container();
		    this.lbPages = new System.Windows.Forms.ListBox();
		    this.stiToolBar1 = new Stimulsoft.Controls.StiToolBar();
		    this.tbDown = new Stimulsoft.Controls.StiToolButton();
		    this.tbUp = new Stimulsoft.Controls.StiToolButton();
		    this.tbPageName = new Stimulsoft.Controls.StiToolButton();
		    this.tbPageSetup = new Stimulsoft.Controls.StiToolButton();
		    this.tbPageDelete = new Stimulsoft.Controls.StiToolButton();
		    this.tbFormNew = new Stimulsoft.Controls.StiToolButton();
		    this.tbDashboardNew = new Stimulsoft.Controls.StiToolButton();
		    this.tbPageNew = new Stimulsoft.Controls.StiToolButton();
		    this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
		    this.stiToolBar1.SuspendLayout();
		    this.SuspendLayout();
            // 
            // lbPages
            // 
            this.lbPages.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPages.BackColor = System.Drawing.SystemColors.Window;
            this.lbPages.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbPages.IntegralHeight = false;
            this.lbPages.Location = new System.Drawing.Point(12, 38);
            this.lbPages.Name = "lbPages";
            this.lbPages.Size = new System.Drawing.Size(305, 122);
            this.lbPages.TabIndex = 2;
            this.lbPages.SelectedIndexChanged += new System.EventHandler(this.ListBoxPages_SelectedIndexChanged);
            // 
            // stiToolBar1
            // 
            this.stiToolBar1.AccessibleDescription = "stiToolBar1 (stiToolBar1)";
            this.stiToolBar1.AccessibleName = "stiToolBar1";
            this.stiToolBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.stiToolBar1.Controls.Add(this.tbDown);
            this.stiToolBar1.Controls.Add(this.tbUp);
            this.stiToolBar1.Controls.Add(this.stiToolButton2);
            this.stiToolBar1.Controls.Add(this.tbPageName);
            this.stiToolBar1.Controls.Add(this.tbPageSetup);
            this.stiToolBar1.Controls.Add(this.tbPageDelete);
            this.stiToolBar1.Controls.Add(this.stiToolButton1);
            this.stiToolBar1.Controls.Add(this.tbFormNew);
            this.stiToolBar1.Controls.Add(this.tbDashboardNew);
            this.stiToolBar1.Controls.Add(this.tbPageNew);
            this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiToolBar1.Font = new System.Drawing.Font("Arial", 9F);
            this.stiToolBar1.Location = new System.Drawing.Point(0, 0);
            this.stiToolBar1.Name = "stiToolBar1";
            this.stiToolBar1.Size = new System.Drawing.Size(330, 32);
            this.stiToolBar1.TabIndex = 11;
            this.stiToolBar1.Text = "stiToolBar1";
            // 
            // tbDown
            // 
            this.tbDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbDown.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.MoveDown();
            this.tbDown.Location = new System.Drawing.Point(258, 3);
            this.tbDown.Name = "tbDown";
            this.tbDown.Size = new System.Drawing.Size(33, 26);
            this.tbDown.TabIndex = 7;
            this.tbDown.Click += new System.EventHandler(this.ButtonDown_Click);
            // 
            // tbUp
            // 
            this.tbUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbUp.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.MoveUp();
            this.tbUp.Location = new System.Drawing.Point(225, 3);
            this.tbUp.Name = "tbUp";
            this.tbUp.Size = new System.Drawing.Size(33, 26);
            this.tbUp.TabIndex = 6;
            this.tbUp.Click += new System.EventHandler(this.ButtonUp_Click);
            // 
            // tbPageName
            // 
            this.tbPageName.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPageName.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Rename();
            this.tbPageName.Location = new System.Drawing.Point(180, 3);
            this.tbPageName.Name = "tbPageName";
            this.tbPageName.Size = new System.Drawing.Size(33, 26);
            this.tbPageName.TabIndex = 5;
            this.tbPageName.Click += new System.EventHandler(this.ButtonPageName_Click);
            // 
            // tbPageSetup
            // 
            this.tbPageSetup.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPageSetup.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.SetupPage();
            this.tbPageSetup.Location = new System.Drawing.Point(147, 3);
            this.tbPageSetup.Name = "tbPageSetup";
            this.tbPageSetup.Size = new System.Drawing.Size(33, 26);
            this.tbPageSetup.TabIndex = 4;
            this.tbPageSetup.Click += new System.EventHandler(this.ButtonPageSetup_Click);
            // 
            // tbPageDelete
            // 
            this.tbPageDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPageDelete.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Remove();
            this.tbPageDelete.Location = new System.Drawing.Point(114, 3);
            this.tbPageDelete.Name = "tbPageDelete";
            this.tbPageDelete.Size = new System.Drawing.Size(33, 26);
            this.tbPageDelete.TabIndex = 3;
            this.tbPageDelete.Click += new System.EventHandler(this.ButtonPageDelete_Click);
            // 
            // tbFormNew
            // 
            this.tbFormNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbFormNew.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.NewForm();
            this.tbFormNew.Location = new System.Drawing.Point(69, 3);
            this.tbFormNew.Name = "tbFormNew";
            this.tbFormNew.Size = new System.Drawing.Size(33, 26);
            this.tbFormNew.TabIndex = 2;
            this.tbFormNew.Click += new System.EventHandler(this.ButtonFormNew_Click);
            // 
            // tbDashboardNew
            // 
            this.tbDashboardNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbDashboardNew.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.NewDashboard();
            this.tbDashboardNew.Location = new System.Drawing.Point(36, 3);
            this.tbDashboardNew.Name = "tbDashboardNew";
            this.tbDashboardNew.Size = new System.Drawing.Size(33, 26);
            this.tbDashboardNew.TabIndex = 1;
            this.tbDashboardNew.Click += new System.EventHandler(this.ButtonDashboardNew_Click);
            // 
            // tbPageNew
            // 
            this.tbPageNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPageNew.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.NewPage();
            this.tbPageNew.Location = new System.Drawing.Point(3, 3);
            this.tbPageNew.Name = "tbPageNew";
            this.tbPageNew.Size = new System.Drawing.Size(33, 26);
            this.tbPageNew.TabIndex = 0;
            this.tbPageNew.Click += new System.EventHandler(this.ButtonPageNew_Click);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton1.Location = new System.Drawing.Point(102, 3);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(12, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Line;
            this.stiToolButton1.TabIndex = 8;
            // 
            // stiToolButton2
            // 
            this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton2.Location = new System.Drawing.Point(213, 3);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(12, 26);
            this.stiToolButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Line;
            this.stiToolButton2.TabIndex = 9;
            // 
            // StiPagesManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(330, 174);
            this.Controls.Add(this.lbPages);
            this.Controls.Add(this.stiToolBar1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiPagesManagerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiPagesManagerForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.stiToolBar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
    }
}
