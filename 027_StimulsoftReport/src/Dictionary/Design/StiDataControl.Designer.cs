using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Report.Dictionary.Design
{
    public partial class StiDataControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Methods.DevelopmentTools
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tvData = new Stimulsoft.Controls.StiTreeView();
            this.DotNetBarManager = new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager(this.components);
            this.DockSiteBottom = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteLeft = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteRight = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteTop = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.ContextMenuBar = new Stimulsoft.Controls.Win.DotNetBar.ContextMenuBar();
            this.menuContext = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.miExpandAll = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.miCollapseAll = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuBar)).BeginInit();
            this.SuspendLayout();
            // 
            // tvData
            // 
            this.ContextMenuBar.SetContextMenuEx(this.tvData, this.menuContext);
            this.tvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvData.HideSelection = false;
            this.tvData.ItemHeight = 16;
            this.tvData.Location = new System.Drawing.Point(0, 0);
            this.tvData.Name = "tvData";
            this.tvData.Size = new System.Drawing.Size(248, 280);
            this.tvData.TabIndex = 0;
            this.tvData.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewData_BeforeCheck);
            // 
            // DotNetBarManager
            // 
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.F1);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlC);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlA);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlV);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlX);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlZ);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlY);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.Del);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.Ins);
            this.DotNetBarManager.BottomDockSite = this.DockSiteBottom;
            this.DotNetBarManager.EnableFullSizeDock = false;
            this.DotNetBarManager.LeftDockSite = this.DockSiteLeft;
            this.DotNetBarManager.ParentForm = null;
            this.DotNetBarManager.RightDockSite = this.DockSiteRight;
            this.DotNetBarManager.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DotNetBarManager.TopDockSite = this.DockSiteTop;
            // 
            // DockSiteBottom
            // 
            this.DockSiteBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.DockSiteBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.DockSiteBottom.Location = new System.Drawing.Point(0, 280);
            this.DockSiteBottom.Name = "DockSiteBottom";
            this.DockSiteBottom.Size = new System.Drawing.Size(248, 0);
            this.DockSiteBottom.TabIndex = 32;
            this.DockSiteBottom.TabStop = false;
            // 
            // DockSiteLeft
            // 
            this.DockSiteLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.DockSiteLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.DockSiteLeft.Location = new System.Drawing.Point(0, 0);
            this.DockSiteLeft.Name = "DockSiteLeft";
            this.DockSiteLeft.Size = new System.Drawing.Size(0, 280);
            this.DockSiteLeft.TabIndex = 30;
            this.DockSiteLeft.TabStop = false;
            // 
            // DockSiteRight
            // 
            this.DockSiteRight.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.DockSiteRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.DockSiteRight.Location = new System.Drawing.Point(248, 0);
            this.DockSiteRight.Name = "DockSiteRight";
            this.DockSiteRight.Size = new System.Drawing.Size(0, 280);
            this.DockSiteRight.TabIndex = 31;
            this.DockSiteRight.TabStop = false;
            // 
            // DockSiteTop
            // 
            this.DockSiteTop.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.DockSiteTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.DockSiteTop.Location = new System.Drawing.Point(0, 0);
            this.DockSiteTop.Name = "DockSiteTop";
            this.DockSiteTop.Size = new System.Drawing.Size(248, 0);
            this.DockSiteTop.TabIndex = 33;
            this.DockSiteTop.TabStop = false;
            // 
            // ContextMenuBar
            // 
            this.ContextMenuBar.DockTabStripHeight = 50;
            this.ContextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
            this.ContextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.menuContext});
            this.ContextMenuBar.Location = new System.Drawing.Point(3, 38);
            this.ContextMenuBar.Name = "ContextMenuBar";
            this.ContextMenuBar.Size = new System.Drawing.Size(145, 31);
            this.ContextMenuBar.Stretch = true;
            this.ContextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ContextMenuBar.TabIndex = 29;
            this.ContextMenuBar.TabStop = false;
            this.ContextMenuBar.Text = "ContextMenuBar";
            // 
            // menuContext
            // 
            this.menuContext.AutoExpandOnClick = true;
            this.menuContext.ImagePaddingHorizontal = 16;
            this.menuContext.ImagePaddingVertical = 12;
            this.menuContext.Name = "menuContext";
            this.menuContext.Shortcuts.Add((Stimulsoft.Controls.Win.DotNetBar.eShortcut)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Tab));
            this.menuContext.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.miExpandAll,
            this.miCollapseAll});
            this.menuContext.Text = "menuContext";
            // 
            // miExpandAll
            // 
            this.miExpandAll.ImagePaddingHorizontal = 16;
            this.miExpandAll.ImagePaddingVertical = 12;
            this.miExpandAll.Name = "miExpandAll";
            this.miExpandAll.Text = "Expand All";
            this.miExpandAll.Click += new System.EventHandler(this.MenuItemExpandAll_Click);
            // 
            // miCollapseAll
            // 
            this.miCollapseAll.ImagePaddingHorizontal = 16;
            this.miCollapseAll.ImagePaddingVertical = 12;
            this.miCollapseAll.Name = "miCollapseAll";
            this.miCollapseAll.Text = "Collapse All";
            this.miCollapseAll.Click += new System.EventHandler(this.MenuItemCollapseAll_Click);
            // 
            // StiDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ContextMenuBar);
            this.Controls.Add(this.tvData);
            this.Controls.Add(this.DockSiteTop);
            this.Controls.Add(this.DockSiteBottom);
            this.Controls.Add(this.DockSiteLeft);
            this.Controls.Add(this.DockSiteRight);
            this.Name = "StiDataControl";
            this.Size = new System.Drawing.Size(248, 280);
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuBar)).EndInit();
            this.ResumeLayout(false);
        }

        public StiTreeView tvData;
        #endregion
        #endregion

        #region Class Members
        public Stimulsoft.Controls.Win.DotNetBar.ContextMenuBar ContextMenuBar;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem menuContext;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem miExpandAll;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem miCollapseAll;
        public Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager DotNetBarManager;
        public Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteBottom;
        public Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteLeft;
        public Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteRight;
        public Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteTop;
        #endregion
    }
}
