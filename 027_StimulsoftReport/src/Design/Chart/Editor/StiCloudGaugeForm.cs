/*
 * Edits a gauge through a modal form that works on a clone and, when OK is pressed, puts that
 * clone into the original gauge's slot in its parent's component list; Cancel closes without
 * replacing it. The constructor clones the gauge, binds the clone to GaugePanel, sets up the
 * property grid and runs the tab handler once. The gauge editing control is created on Load, and
 * the styles control only on the first visit to the Styles tab. Property grid edits repaint the
 * gauge control's panel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Design.Gauges.Editor;
using Stimulsoft.Gauge.Design;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design.PropertyGrid;

namespace Stimulsoft.Report.Design.Chart.Editor
{
    public class StiCloudGaugeForm : Form
    {
        /// <summary>
        /// Gauge passed to the constructor, used by the OK handler to locate the slot the edited
        /// copy goes into.
        /// </summary>
        internal StiGauge OriginalGauge;
        /// <summary>
        /// Working copy that GaugePanel and the editing controls change.
        /// </summary>
        internal StiGauge Gauge;
        internal StiCloudGaugeControl GaugeControl;
        /// <summary>
        /// Built on the first selection of the Styles tab, then reused.
        /// </summary>
        private StiCloudGaugeStylesControl stylesControl = null;

        #region Designer
        private System.ComponentModel.IContainer components;
        private StiGroupLine stiGroupLine1;
        private Button btOk;
        private Button btCancel;
        private StiTabulator tabControl;
        private StiTabulatorPage pageGauge;
        private StiTabulatorPage pageStyles;
        private Panel pageGaugeContent;
        internal StiReportPropertyGrid PropertyGrid;
        private Panel pageStylesContent;
        internal StiGaugePanel GaugePanel;
        #endregion

        public StiCloudGaugeForm(StiGauge gauge)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            this.InitializeComponent();
            // Under the Windows Forms designer, stop after layout so no gauge is cloned or bound.
            if (this.DesignMode) return;

            this.ShowIcon = false;

            this.Localize();

            // Cloning keeps edits away from the report's gauge until OK replaces it.
            this.Gauge = ((StiService)gauge).Clone() as StiGauge;
            this.OriginalGauge = gauge;
            this.GaugePanel.Gauge = this.Gauge;

            this.PropertyGrid.CommandsVisibleIfAvailable = true;
            this.PropertyGrid.LargeButtons = false;
            this.PropertyGrid.SetStandardPropertyTabs();
            this.PropertyGrid.SelectedObject = null;

            this.tabControl.SelectedIndex = 0;
            // Index 0 is the Gauge tab, and GaugeControl is still null here, so this call has no
            // effect until Load creates the control.
            TabControl_OnSelectionChanged(null, null);

            this.Load += this.This_Load;
        }

        /// <summary>
        /// Localize form to current language
        /// </summary>
        public void Localize()
        {
            this.Text = StiLocalization.Get("Gauge", "GaugeEditorForm");

            // Removes the ampersand mnemonic markers from the localized button captions.
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.pageGauge.Text = StiLocalization.Get("Components", "StiGauge");
            this.pageStyles.Text = StiLocalization.Get("PropertyMain", "Styles");
        }

        private void This_Load(object sender, EventArgs e)
        {
            this.pageGauge.Enabled = this.pageStyles.Enabled = true;

            // Created on Load, after the constructor has set Gauge, because the control is given
            // this form.
            this.GaugeControl = new StiCloudGaugeControl(this);
            this.pageGaugeContent.Controls.Add(this.GaugeControl);
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpViewer("server-manual/index.html?reports_designer_gauge_editor.htm");
        }

        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // GaugeControl stays null until Load, so edits made before then trigger no repaint.
            if (this.GaugeControl != null)
                this.GaugeControl.gaugePanel.Invalidate();
        }

        private void TabControl_OnSelectionChanged(object sender, EventArgs e)
        {
            if (this.tabControl.SelectedTab == this.pageGauge)
            {
                if (this.GaugeControl != null)
                    this.GaugeControl.CheckStatePropertyGrid();
            }
            else if (this.tabControl.SelectedTab == this.pageStyles)
            {
                // The first visit builds the control; later visits rebuild the style list so it
                // reflects the latest gauge edits.
                if (this.stylesControl == null)
                {
                    this.stylesControl = new StiCloudGaugeStylesControl(this);
                    this.pageStylesContent.Controls.Add(this.stylesControl);
                }
                else
                {
                    this.stylesControl.BuildStyles();
                }
                this.stylesControl.CheckPropertyGridValue();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // Writing the copy at the original's index keeps the component order in the parent.
            var index = this.OriginalGauge.Parent.Components.IndexOf(this.OriginalGauge);
            this.OriginalGauge.Parent.Components[index] = this.Gauge;

            this.Gauge.Select();

            // Setting DialogResult closes the modal form with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            // btCancel already returns DialogResult.Cancel, and Close does not replace the
            // original gauge.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tabControl = new Stimulsoft.Controls.StiTabulator();
            this.pageGauge = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageGaugeContent = new System.Windows.Forms.Panel();
            this.pageStyles = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageStylesContent = new System.Windows.Forms.Panel();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.PropertyGrid = new Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid();
            this.GaugePanel = new Stimulsoft.Gauge.Design.StiGaugePanel();
            this.tabControl.SuspendLayout();
            this.pageGauge.SuspendLayout();
            this.pageStyles.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(966, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 24);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(1047, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 24);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.pageGauge);
            this.tabControl.Controls.Add(this.pageStyles);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Windows.Forms.Padding(0, 22, 0, 0);
            this.tabControl.Size = new System.Drawing.Size(754, 537);
            this.tabControl.TabIndex = 0;
            this.tabControl.TitleBackColor = System.Drawing.Color.White;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_OnSelectionChanged);
            // 
            // pageGauge
            // 
            this.pageGauge.Controls.Add(this.pageGaugeContent);
            this.pageGauge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGauge.InvisibleVisible = true;
            this.pageGauge.Location = new System.Drawing.Point(0, 22);
            this.pageGauge.Name = "pageGauge";
            this.pageGauge.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.pageGauge.Size = new System.Drawing.Size(754, 515);
            this.pageGauge.TabIndex = 0;
            this.pageGauge.Text = "Gauge";
            this.pageGauge.Visible = false;
            // 
            // pageGaugeContent
            // 
            this.pageGaugeContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pageGaugeContent.BackColor = System.Drawing.Color.White;
            this.pageGaugeContent.Location = new System.Drawing.Point(3, 3);
            this.pageGaugeContent.Name = "pageGaugeContent";
            this.pageGaugeContent.Size = new System.Drawing.Size(748, 509);
            this.pageGaugeContent.TabIndex = 0;
            // 
            // pageStyles
            // 
            this.pageStyles.BackColor = System.Drawing.Color.White;
            this.pageStyles.Controls.Add(this.pageStylesContent);
            this.pageStyles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageStyles.InvisibleVisible = true;
            this.pageStyles.Location = new System.Drawing.Point(0, 22);
            this.pageStyles.Name = "pageStyles";
            this.pageStyles.Padding = new System.Windows.Forms.Padding(0, 0, 1, 2);
            this.pageStyles.Size = new System.Drawing.Size(754, 515);
            this.pageStyles.TabIndex = 1;
            this.pageStyles.Text = "Styles";
            this.pageStyles.Visible = false;
            // 
            // pageStylesContent
            // 
            this.pageStylesContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pageStylesContent.Location = new System.Drawing.Point(3, 3);
            this.pageStylesContent.Name = "pageStylesContent";
            this.pageStylesContent.Size = new System.Drawing.Size(748, 509);
            this.pageStylesContent.TabIndex = 0;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = System.Drawing.Color.White;
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.stiGroupLine1.LineStyle = Stimulsoft.Controls.StiLineStyle.Default;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 565);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(1134, 46);
            this.stiGroupLine1.TabIndex = 2;
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.PropertyGrid.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.PropertyGrid.HelpBackColor = System.Drawing.Color.White;
            this.PropertyGrid.LineColor = System.Drawing.SystemColors.Control;
            this.PropertyGrid.Location = new System.Drawing.Point(787, 12);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.ScrollOffset = 0;
            this.PropertyGrid.ShowEventsTab = true;
            this.PropertyGrid.Size = new System.Drawing.Size(334, 537);
            this.PropertyGrid.TabIndex = 1;
            this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
            // 
            // GaugePanel
            // 
            this.GaugePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GaugePanel.BackColor = System.Drawing.Color.Transparent;
            this.GaugePanel.Location = new System.Drawing.Point(277, 82);
            this.GaugePanel.Name = "GaugePanel";
            this.GaugePanel.Size = new System.Drawing.Size(464, 443);
            this.GaugePanel.TabIndex = 750;
            // 
            // StiCloudGaugeForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(1134, 611);
            this.Controls.Add(this.GaugePanel);
            this.Controls.Add(this.PropertyGrid);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiCloudGaugeForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiCloudChartForm";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.tabControl.ResumeLayout(false);
            this.pageGauge.ResumeLayout(false);
            this.pageStyles.ResumeLayout(false);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
