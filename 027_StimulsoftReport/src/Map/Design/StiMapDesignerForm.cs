/*
 * Edits a report map in a dialog that changes the live map directly and keeps a clone, taken in
 * the constructor, as the copy to restore. The constructor picks the tab that matches the map's
 * mode and runs the tab handler once by hand. That handler sets the map's mode, builds the page
 * control for the tab on first use and refreshes the designer; later tab switches take the same
 * path. Only OK sets a flag before closing, so Cancel, Escape or closing the window lets the
 * closed handler put the clone back at the original's place in its parent.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Data;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Maps.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Gauge;
using System.ComponentModel.Design;

namespace Stimulsoft.Report.Map.Design
{
    public class StiMapDesignerForm : Stimulsoft.Controls.StiForm
    {
        #region Fields
        /// <summary>
        /// Created the first time its tab is selected and reused after that; it stays null until
        /// then.
        /// </summary>
        private StiMapTabChoroplethControl choroplethControl;
        private StiMapTabOnlineControl onlineControl;
        /// <summary>
        /// Snapshot of the map before any edit; it replaces map on close unless OK was pressed.
        /// </summary>
        private Stimulsoft.Report.Maps.StiMap cloneMap;
        private Stimulsoft.Report.Maps.StiMap map;
        /// <summary>
        /// Set only by the OK handler; while it is false, closing restores cloneMap.
        /// </summary>
        private bool dialogResult;
        private System.ComponentModel.IContainer components = null;
        private Stimulsoft.Controls.StiTabControl tabControl;
        private Stimulsoft.Controls.StiTabPage pageChoropleth;
        private Stimulsoft.Controls.StiTabPage pageOnline;
        private Stimulsoft.Controls.StiButtonPanel panelFooter;
        private Stimulsoft.Controls.StiButton btOk;
        private Stimulsoft.Controls.StiButton btCancel;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        #endregion

        #region Properties
        internal StiReport Report => this.map.Report;
        internal StiDesignerControl DesignerControl { get; private set; }
        #endregion

        #region Methods
        private void DoScaling()
        {
            // Locking refresh applies the header height and both icons in one repaint.
            this.tabControl.LockRefresh();
            this.tabControl.TabHeaderHeight = StiUX.EditorTabHeaderHeight;
            this.pageChoropleth.Image = StiReportDesignImages.Tasks.MapChoropleth(StiImageSize.Size48x48, true);
            this.pageOnline.Image = StiReportDesignImages.Tasks.MapOnline(StiImageSize.Size48x48, true);
            this.tabControl.UnlockRefresh();
        }

        private void SetFocusToFirstElement()
        {
            // Focus is set after a 200 ms delay by a timer that stops itself on its first tick.
            // The null checks cover the form opening on the Online tab, where choroplethControl is
            // never created.
            var timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(200);
            timer.Tick += (s, a) => 
            {
                timer.Stop();
                choroplethControl?.comboBoxDataFrom?.Focus();
            };
            timer.Start();
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("Map", "MapEditorForm");
            this.tabControl.LockRefresh();
            this.pageChoropleth.Text = StiLocalization.Get("PropertyEnum", "StiMapModeChoropleth");
            this.pageOnline.Text = StiLocalization.Get("PropertyEnum", "StiMapModeOnline");
            this.tabControl.UnlockRefresh();
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is true, so the form sees Escape first. Closing here leaves dialogResult
            // false, so Escape acts like Cancel.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Settings are saved on every close, before the accept check.
            StiFormSettings.Save(this);

            if (this.dialogResult == true) return;

            var parent = this.map.Parent;
            // Nothing is restored when the map has no parent or is no longer in its parent's
            // Components (index -1).
            if (parent == null) return;

            // The clone takes the map's current bounds, so a move or resize made while the dialog
            // was open is kept after a cancel.
            this.cloneMap.ClientRectangle = this.map.ClientRectangle;

            int index = parent.Components.IndexOf(this.map);
            if (index == -1) return;

            // Removing and inserting at the same index keeps the component's position in the list.
            parent.Components.RemoveAt(index);
            parent.Components.Insert(index, this.cloneMap);

            this.DesignerControl.Refresh();
        }

        private void TabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 0 is Choropleth and 1 is Online, the order the pages are added in
            // InitializeComponent. MapMode is set on the live map at once, and a cancel undoes it
            // through the clone.
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    this.map.MapMode = Stimulsoft.Report.Maps.StiMapMode.Choropleth;
                    if (this.choroplethControl == null)
                    {
                        this.choroplethControl = new StiMapTabChoroplethControl(this, this.map) { Dock = System.Windows.Forms.DockStyle.Fill };
                        this.pageChoropleth.Controls.Add(this.choroplethControl);
                    }
                    this.choroplethControl.comboBoxDataFrom.Focus();
                    break;

                case 1:
                    this.map.MapMode = Stimulsoft.Report.Maps.StiMapMode.Online;
                    if (this.onlineControl == null)
                    {
                        this.onlineControl = new StiMapTabOnlineControl(this, this.map) { Dock = System.Windows.Forms.DockStyle.Fill };
                        this.pageOnline.Controls.Add(this.onlineControl);
                    }
                    break;
            }
            this.DesignerControl.Refresh();
        }

        private void This_OkClick(object sender, System.EventArgs e)
        {
            // The flag must be set before Close, because FormClosed reads it.
            this.dialogResult = true;
            this.Close();
        }

        private void This_CancelClick(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.Maps);
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer
        private void InitializeComponent()
        {
            this.panelFooter = new Stimulsoft.Controls.StiButtonPanel();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.tabControl = new Stimulsoft.Controls.StiTabControl();
            this.pageChoropleth = new Stimulsoft.Controls.StiTabPage();
            this.pageOnline = new Stimulsoft.Controls.StiTabPage();
            this.panelFooter.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.btOk);
            this.panelFooter.Controls.Add(this.separatorButtons);
            this.panelFooter.Controls.Add(this.btCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 502);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(600, 50);
            this.panelFooter.TabIndex = 7;
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(430, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(505, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(513, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // tabControl
            // 
            this.tabControl.AllowDrop = true;
            this.tabControl.Controls.Add(this.pageChoropleth);
            this.tabControl.Controls.Add(this.pageOnline);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(600, 502);
            this.tabControl.TabIndex = 58;
            this.tabControl.TitlePosition = Stimulsoft.Controls.StiTabControlTitlePosition.LeftToRight;
            // 
            // pageChoropleth
            // 
            this.pageChoropleth.Location = new System.Drawing.Point(106, 0);
            this.pageChoropleth.Name = "pageChoropleth";
            this.pageChoropleth.Size = new System.Drawing.Size(494, 502);
            this.pageChoropleth.TabIndex = 0;
            this.pageChoropleth.Text = "Choropleth";
            // 
            // pageOnline
            // 
            this.pageOnline.Location = new System.Drawing.Point(106, 0);
            this.pageOnline.Name = "pageOnline";
            this.pageOnline.Size = new System.Drawing.Size(494, 502);
            this.pageOnline.TabIndex = 1;
            this.pageOnline.Text = "Online";
            // 
            // StiMapDesignerForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(600, 600);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelFooter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiMapDesignerForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiMapDesignerForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Ctor
        public StiMapDesignerForm(Stimulsoft.Report.Maps.StiMap map)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;

            // Controls must exist before tabControl is used below.
            this.InitializeComponent();

            if (this.DesignMode)
                return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.map = map;
            // The clone is taken before either tab control can edit the map.
            this.cloneMap = (Stimulsoft.Report.Maps.StiMap)map.Clone();

            // DesignerControl is used by the handlers to refresh the design surface after changes.
            this.DesignerControl = map.Report.Designer.DesignerControl as StiDesignerControl;

            // Any mode other than Choropleth opens tab 1. The index is set before the handler is
            // attached, so this assignment does not fire it; the explicit call then runs it once,
            // and the handler ignores its null arguments.
            this.tabControl.SelectedIndex = map.MapMode != Stimulsoft.Report.Maps.StiMapMode.Choropleth ? 1 : 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            this.TabControl_SelectedIndexChanged(null, null);

            StiSettings.Load();

            this.Localize();
            this.DoScaling();

            // Runs last, after the selected tab's control exists, so the delayed focus can find
            // the combo box when Choropleth is shown.
            this.SetFocusToFirstElement();

            this.ShowIcon = false;
        }
        #endregion
    }
}
