/*
 * A dialog that lists the report's pages by name and lets the user add, delete, set up, rename and
 * reorder them. Selecting an entry in the list makes that page current in the designer and
 * switches to its tab. Each action either calls the designer's main menu service or edits
 * Report.Pages directly and rebuilds the report. Build then refills the list from Report.Pages, so
 * a list index always equals a page index. Form settings are loaded in the constructor and saved
 * when the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Class describes the form which allow to manage the collection of pages.
	/// </summary>
	public class StiPagesManagerForm : System.Windows.Forms.Form
	{

		#region Fields	
		private StiDesigner designer;
		private System.Windows.Forms.ListBox lbPages;
		private Stimulsoft.Controls.StiToolBar stiToolBar1;
		private Stimulsoft.Controls.StiToolButton tbClose;
		private Stimulsoft.Controls.StiToolButton stiToolButton4;
		private Stimulsoft.Controls.StiToolButton tbDown;
		private Stimulsoft.Controls.StiToolButton tbUp;
		private Stimulsoft.Controls.StiMenuProvider stiMenuProvider1;
		private System.Windows.Forms.MenuItem ciAddServices;
		private System.Windows.Forms.MenuItem ciRemoveService;
		private System.Windows.Forms.MenuItem ciRemoveServiceCategory;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem ciExpandAll;
		private System.Windows.Forms.MenuItem ciCollapseAll;
		private System.Windows.Forms.ContextMenu cmServices;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ImageList ilPages;
        private Stimulsoft.Controls.StiToolButton tbPageNew;
        private Stimulsoft.Controls.StiToolButton tbPageSetup;
        private Stimulsoft.Controls.StiToolButton stiToolButton6;
        private Stimulsoft.Controls.StiToolButton tbPageName;
        private Stimulsoft.Controls.StiToolButton stiToolButton2;
        private Stimulsoft.Controls.StiToolButton tbPageClose;
		private System.ComponentModel.IContainer components;		
		#endregion
		
		/// <summary>
        /// Creates a new form and sets the main designer.
		/// </summary>
		/// <param name="designer">Designer which uses this form.</param>
		public StiPagesManagerForm(StiDesigner designer)
		{
			// Must run first, because Build fills lbPages.
			InitializeComponent();

            this.designer = designer;
			// Build ends by selecting index 0, which raises SelectedIndexChanged and makes the
			// first page current as the form opens.
			Build();

			if (!this.DesignMode) 
				Localize();

			StiSettings.Load();
			StiFormSettings.Load(this);
			if (!this.DesignMode)
				this.Icon = StiAppIcons.GetDesignerIcon();
		}

		private void Localize()
		{
			this.tbClose.Text = StiLocalization.Get("Buttons", "Close");

			this.Text = StiLocalization.Get("FormTitles", "PagesManagerForm");

            toolTip.SetToolTip(this.tbPageNew, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageNew")));
            toolTip.SetToolTip(this.tbPageClose, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageDelete")));
            toolTip.SetToolTip(this.tbPageSetup, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageSetup")));
            toolTip.SetToolTip(this.tbPageName, StiHint.CreateHint(StiLocalization.Get("Buttons", "Rename")));
            toolTip.SetToolTip(this.tbUp, StiHint.CreateHint(StiLocalization.Get("Buttons", "Up")));
            toolTip.SetToolTip(this.tbDown, StiHint.CreateHint(StiLocalization.Get("Buttons", "Down")));
			toolTip.SetToolTip(this.tbClose, StiHint.CreateHint(StiLocalization.Get("Buttons", "Close")));
		}

        /// <summary>
        /// Clearing the items resets the selection to -1, so the later assignment of 0 always
        /// raises SelectedIndexChanged.
        /// </summary>
        private void Build()
        {
            this.lbPages.Items.Clear();
            foreach (StiPage page in this.designer.Report.Pages)
            {
                this.lbPages.Items.Add(page.Name);
            }
            this.lbPages.SelectedIndex = 0;
        }
		
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
				
		#region Component Designer generated code
		/// <summary>
		/// The toolbar buttons all dock Left, and the last control in the added array ends up
		/// leftmost. On screen the order is therefore reversed, as the locations show: tbPageNew at
		/// x 12 through tbClose at x 168.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiPagesManagerForm));
			this.lbPages = new System.Windows.Forms.ListBox();
			this.stiToolBar1 = new Stimulsoft.Controls.StiToolBar();
			this.tbClose = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
			this.tbDown = new Stimulsoft.Controls.StiToolButton();
			this.ilPages = new System.Windows.Forms.ImageList(this.components);
			this.tbUp = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
			this.tbPageName = new Stimulsoft.Controls.StiToolButton();
			this.stiToolButton6 = new Stimulsoft.Controls.StiToolButton();
			this.tbPageSetup = new Stimulsoft.Controls.StiToolButton();
			this.tbPageClose = new Stimulsoft.Controls.StiToolButton();
			this.tbPageNew = new Stimulsoft.Controls.StiToolButton();
			this.stiMenuProvider1 = new Stimulsoft.Controls.StiMenuProvider();
			this.ciAddServices = new System.Windows.Forms.MenuItem();
			this.ciRemoveService = new System.Windows.Forms.MenuItem();
			this.ciRemoveServiceCategory = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.ciExpandAll = new System.Windows.Forms.MenuItem();
			this.ciCollapseAll = new System.Windows.Forms.MenuItem();
			this.cmServices = new System.Windows.Forms.ContextMenu();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.stiToolBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbPages
			// 
			this.lbPages.BackColor = System.Drawing.SystemColors.Window;
			this.lbPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbPages.IntegralHeight = false;
			this.lbPages.Location = new System.Drawing.Point(0, 28);
			this.lbPages.Name = "lbPages";
			this.lbPages.Size = new System.Drawing.Size(330, 146);
			this.lbPages.TabIndex = 2;
			this.lbPages.SelectedIndexChanged += new System.EventHandler(this.lbPages_SelectedIndexChanged);
			// 
			// stiToolBar1
			// 
			this.stiToolBar1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.tbClose,
																					  this.stiToolButton4,
																					  this.tbDown,
																					  this.tbUp,
																					  this.stiToolButton2,
																					  this.tbPageName,
																					  this.stiToolButton6,
																					  this.tbPageSetup,
																					  this.tbPageClose,
																					  this.tbPageNew});
			this.stiToolBar1.DockPadding.Bottom = 3;
			this.stiToolBar1.DockPadding.Left = 12;
			this.stiToolBar1.DockPadding.Right = 3;
			this.stiToolBar1.DockPadding.Top = 3;
			this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.stiToolBar1.Name = "stiToolBar1";
			this.stiToolBar1.Size = new System.Drawing.Size(330, 28);
			this.stiToolBar1.TabIndex = 11;
			this.stiToolBar1.Text = "stiToolBar1";
			// 
			// tbClose
			// 
			this.tbClose.Draw3DButton = false;
			this.tbClose.DropDownMenu = null;
			this.tbClose.HotDragDrop = false;
			this.tbClose.Location = new System.Drawing.Point(168, 3);
			this.tbClose.Name = "tbClose";
			this.tbClose.Size = new System.Drawing.Size(72, 22);
			this.tbClose.Text = "Close";
			this.tbClose.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbClose.TabIndex = 3;
			this.tbClose.Click += new System.EventHandler(this.tbClose_Click);
			// 
			// stiToolButton4
			// 
			this.stiToolButton4.Draw3DButton = false;
			this.stiToolButton4.DropDownMenu = null;
			this.stiToolButton4.HotDragDrop = false;
			this.stiToolButton4.Location = new System.Drawing.Point(160, 3);
			this.stiToolButton4.Name = "stiToolButton4";
			this.stiToolButton4.Size = new System.Drawing.Size(8, 22);
			this.stiToolButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.stiToolButton4.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton4.TabIndex = 7;
			// 
			// tbDown
			// 
			this.tbDown.Draw3DButton = false;
			this.tbDown.DropDownMenu = null;
			this.tbDown.HotDragDrop = false;
			this.tbDown.Image = ((System.Drawing.Image)(resources.GetObject("tbDown.Image")));
			this.tbDown.ImageIndex = 4;
			this.tbDown.ImageList = this.ilPages;
			this.tbDown.Location = new System.Drawing.Point(138, 3);
			this.tbDown.Name = "tbDown";
			this.tbDown.Size = new System.Drawing.Size(22, 22);
			this.tbDown.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbDown.TabIndex = 6;
			this.tbDown.Click += new System.EventHandler(this.tbDown_Click);
			// 
			// ilPages
			// 
			this.ilPages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilPages.ImageSize = new System.Drawing.Size(16, 16);
			this.ilPages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilPages.ImageStream")));
			this.ilPages.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// tbUp
			// 
			this.tbUp.Draw3DButton = false;
			this.tbUp.DropDownMenu = null;
			this.tbUp.HotDragDrop = false;
			this.tbUp.Image = ((System.Drawing.Image)(resources.GetObject("tbUp.Image")));
			this.tbUp.ImageIndex = 3;
			this.tbUp.ImageList = this.ilPages;
			this.tbUp.Location = new System.Drawing.Point(116, 3);
			this.tbUp.Name = "tbUp";
			this.tbUp.Size = new System.Drawing.Size(22, 22);
			this.tbUp.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbUp.TabIndex = 5;
			this.tbUp.Click += new System.EventHandler(this.tbUp_Click);
			// 
			// stiToolButton2
			// 
			this.stiToolButton2.Draw3DButton = false;
			this.stiToolButton2.DropDownMenu = null;
			this.stiToolButton2.HotDragDrop = false;
			this.stiToolButton2.Location = new System.Drawing.Point(108, 3);
			this.stiToolButton2.Name = "stiToolButton2";
			this.stiToolButton2.Size = new System.Drawing.Size(8, 22);
			this.stiToolButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton2.TabIndex = 13;
			// 
			// tbPageName
			// 
			this.tbPageName.Draw3DButton = false;
			this.tbPageName.DropDownMenu = null;
			this.tbPageName.HotDragDrop = false;
			this.tbPageName.Image = ((System.Drawing.Image)(resources.GetObject("tbPageName.Image")));
			this.tbPageName.ImageIndex = 5;
			this.tbPageName.ImageList = this.ilPages;
			this.tbPageName.Location = new System.Drawing.Point(86, 3);
			this.tbPageName.Name = "tbPageName";
			this.tbPageName.Size = new System.Drawing.Size(22, 22);
			this.tbPageName.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbPageName.TabIndex = 12;
			this.tbPageName.Click += new System.EventHandler(this.tbPageName_Click);
			// 
			// stiToolButton6
			// 
			this.stiToolButton6.Draw3DButton = false;
			this.stiToolButton6.DropDownMenu = null;
			this.stiToolButton6.HotDragDrop = false;
			this.stiToolButton6.Location = new System.Drawing.Point(78, 3);
			this.stiToolButton6.Name = "stiToolButton6";
			this.stiToolButton6.Size = new System.Drawing.Size(8, 22);
			this.stiToolButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.stiToolButton6.Dock = System.Windows.Forms.DockStyle.Left;
			this.stiToolButton6.TabIndex = 11;
			// 
			// tbPageSetup
			// 
			this.tbPageSetup.Draw3DButton = false;
			this.tbPageSetup.DropDownMenu = null;
			this.tbPageSetup.HotDragDrop = false;
			this.tbPageSetup.Image = ((System.Drawing.Image)(resources.GetObject("tbPageSetup.Image")));
			this.tbPageSetup.ImageIndex = 2;
			this.tbPageSetup.ImageList = this.ilPages;
			this.tbPageSetup.Location = new System.Drawing.Point(56, 3);
			this.tbPageSetup.Name = "tbPageSetup";
			this.tbPageSetup.Size = new System.Drawing.Size(22, 22);
			this.tbPageSetup.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbPageSetup.TabIndex = 10;
			this.tbPageSetup.Click += new System.EventHandler(this.tbPageSetup_Click);
			// 
			// tbPageClose
			// 
			this.tbPageClose.Draw3DButton = false;
			this.tbPageClose.DropDownMenu = null;
			this.tbPageClose.HotDragDrop = false;
			this.tbPageClose.Image = ((System.Drawing.Image)(resources.GetObject("tbPageClose.Image")));
			this.tbPageClose.ImageIndex = 1;
			this.tbPageClose.ImageList = this.ilPages;
			this.tbPageClose.Location = new System.Drawing.Point(34, 3);
			this.tbPageClose.Name = "tbPageClose";
			this.tbPageClose.Size = new System.Drawing.Size(22, 22);
			this.tbPageClose.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbPageClose.TabIndex = 9;
			this.tbPageClose.Click += new System.EventHandler(this.tbPageDelete_Click);
			// 
			// tbPageNew
			// 
			this.tbPageNew.Draw3DButton = false;
			this.tbPageNew.DropDownMenu = null;
			this.tbPageNew.HotDragDrop = false;
			this.tbPageNew.Image = ((System.Drawing.Image)(resources.GetObject("tbPageNew.Image")));
			this.tbPageNew.ImageIndex = 0;
			this.tbPageNew.ImageList = this.ilPages;
			this.tbPageNew.Location = new System.Drawing.Point(12, 3);
			this.tbPageNew.Name = "tbPageNew";
			this.tbPageNew.Size = new System.Drawing.Size(22, 22);
			this.tbPageNew.Dock = System.Windows.Forms.DockStyle.Left;
			this.tbPageNew.TabIndex = 8;
			this.tbPageNew.Click += new System.EventHandler(this.tbPageNew_Click);
			// 
			// stiMenuProvider1
			// 
			this.stiMenuProvider1.Font = new System.Drawing.Font("Arial", 8F);
			this.stiMenuProvider1.SetDraw(this.ciAddServices, true);
			this.stiMenuProvider1.SetImageIndex(this.ciAddServices, 0);
			this.stiMenuProvider1.SetImageList(this.ciAddServices, this.ilPages);
			this.ciAddServices.Index = 0;
			this.ciAddServices.Text = "AddServices";
			this.stiMenuProvider1.SetDraw(this.ciRemoveService, true);
			this.stiMenuProvider1.SetImageIndex(this.ciRemoveService, 1);
			this.stiMenuProvider1.SetImageList(this.ciRemoveService, this.ilPages);
			this.ciRemoveService.Index = 1;
			this.ciRemoveService.Text = "RemoveService";
			this.stiMenuProvider1.SetDraw(this.ciRemoveServiceCategory, true);
			this.stiMenuProvider1.SetImageIndex(this.ciRemoveServiceCategory, 1);
			this.stiMenuProvider1.SetImageList(this.ciRemoveServiceCategory, this.ilPages);
			this.ciRemoveServiceCategory.Index = 2;
			this.ciRemoveServiceCategory.Text = "RemoveServiceCategory";
			this.stiMenuProvider1.SetDraw(this.menuItem3, true);
			this.stiMenuProvider1.SetImageIndex(this.menuItem3, -1);
			this.stiMenuProvider1.SetImageList(this.menuItem3, null);
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "-";
			this.stiMenuProvider1.SetDraw(this.ciExpandAll, true);
			this.stiMenuProvider1.SetImageIndex(this.ciExpandAll, 2);
			this.stiMenuProvider1.SetImageList(this.ciExpandAll, this.ilPages);
			this.ciExpandAll.Index = 4;
			this.ciExpandAll.Text = "ExpandAll";
			this.stiMenuProvider1.SetDraw(this.ciCollapseAll, true);
			this.stiMenuProvider1.SetImageIndex(this.ciCollapseAll, 3);
			this.stiMenuProvider1.SetImageList(this.ciCollapseAll, this.ilPages);
			this.ciCollapseAll.Index = 5;
			this.ciCollapseAll.Text = "CollapseAll";
			this.cmServices.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.ciAddServices,
																				   this.ciRemoveService,
																				   this.ciRemoveServiceCategory,
																				   this.menuItem3,
																				   this.ciExpandAll,
																				   this.ciCollapseAll});
			// 
			// StiPagesManagerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(330, 174);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lbPages,
																		  this.stiToolBar1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiPagesManagerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "StiPagesManagerForm";
			this.Closed += new System.EventHandler(this.StiPagesManagerForm_Closed);
			this.stiToolBar1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Handlers
        private void tbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// After the page is created, the designer is refreshed and the list rebuilt. Selecting the
        /// last entry then makes that page current through SelectedIndexChanged.
        /// </summary>
        private void tbPageNew_Click(object sender, EventArgs e)
        {
            StiMainMenuService service = StiMainMenuService.GetService(designer);
            if (service == null)
            {
                string errorMessage = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                StiLogService.Write(this.GetType(), errorMessage);
                System.Windows.Forms.MessageBox.Show(errorMessage);
                return;
            }
            service.InvokePageNew();
            this.designer.Refresh();
            this.Build();
            this.lbPages.SelectedIndex = this.lbPages.Items.Count - 1;
        }

        /// <summary>
        /// Keeps the designer in step with the list: the index becomes Report.CurrentPage and the
        /// matching tab is selected. Up and Down are enabled only where a move is possible. For
        /// example, with 3 pages, index 0 disables Up and index 2 disables Down, and the move
        /// handlers rely on this to stay in range.
        /// </summary>
        private void lbPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.designer.Report.CurrentPage = this.lbPages.SelectedIndex;
            this.designer.SelectTabPage(this.designer.Report.GetCurrentPage());
            this.designer.Refresh();
            this.tbUp.Enabled = (this.lbPages.SelectedIndex != 0);
            this.tbDown.Enabled = (this.lbPages.SelectedIndex != this.lbPages.Items.Count - 1);
        }

        private void tbPageDelete_Click(object sender, EventArgs e)
        {

            StiMainMenuService service = StiMainMenuService.GetService(designer);
            if (service == null)
            {
                string errorMessage = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                StiLogService.Write(this.GetType(), errorMessage);
                System.Windows.Forms.MessageBox.Show(errorMessage);
                return;
            }
            // After the deletion, Build moves the selection back to the first page.
            service.InvokePageDelete();
            this.designer.Refresh();
            this.Build();
        }

        private void tbPageSetup_Click(object sender, EventArgs e)
        {
            StiMainMenuService service = StiMainMenuService.GetService(designer);
            if (service == null)
            {
                string errorMessage = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                StiLogService.Write(this.GetType(), errorMessage);
                System.Windows.Forms.MessageBox.Show(errorMessage);
                return;
            }
            // Only the designer is refreshed; the page list is not rebuilt.
            service.InvokePageSetup();
            this.designer.Refresh();
        }

        /// <summary>
        /// Moves the selected page one place earlier by removing it and inserting it at pos - 1.
        /// For example, with [A,B,C] at pos 2, the order becomes [A,C,B]. The report is rebuilt and
        /// the list refilled, then pos - 1 is reselected so the moved page stays current.
        /// </summary>
        private void tbUp_Click(object sender, EventArgs e)
        {
            int pos = this.lbPages.SelectedIndex;
            StiPage page = this.designer.Report.Pages[pos];
            this.designer.Report.Pages.RemoveAt(pos);
            this.designer.Report.Pages.Insert(pos - 1, page);
            this.designer.Builder.BuildReport();
            this.Build();
            this.lbPages.SelectedIndex = pos - 1;
        }

        /// <summary>
        /// Mirror of tbUp_Click. After RemoveAt(pos), inserting at pos + 1 places the page after
        /// its old neighbour. For example, with [A,B,C] at pos 0, removal gives [B,C] and insertion
        /// gives [B,A,C].
        /// </summary>
        private void tbDown_Click(object sender, EventArgs e)
        {
            int pos = this.lbPages.SelectedIndex;
            StiPage page = this.designer.Report.Pages[pos];
            this.designer.Report.Pages.RemoveAt(pos);
            this.designer.Report.Pages.Insert(pos + 1, page);
            this.designer.Builder.BuildReport();
            this.Build();
            this.lbPages.SelectedIndex = pos + 1;
        }

        /// <summary>
        /// Renames the current page in a modal dialog, owned by the designer when one is set. The
        /// report and the list are rebuilt whatever the dialog result, and Build moves the
        /// selection back to the first page.
        /// </summary>
        private void tbPageName_Click(object sender, EventArgs e)
        {
            using (StiPageRenameForm form = new StiPageRenameForm(this.designer.Report.GetCurrentPage()))
            {
                if (designer != null) designer.AddOwnedForm(form);
                form.ShowDialog();
                this.designer.Builder.BuildReport();
                this.Build();
            }
        }

		/// <summary>
		/// Settings are reloaded, this form's settings are written into them, and then everything
		/// is saved, in that order.
		/// </summary>
		private void StiPagesManagerForm_Closed(object sender, System.EventArgs e)
		{
			StiSettings.Load();
			StiFormSettings.Save(this);
			StiSettings.Save();
		}

		#endregion
	}
}
