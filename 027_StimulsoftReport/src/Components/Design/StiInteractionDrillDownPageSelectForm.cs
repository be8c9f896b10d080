/*
 * A dialog that lists the report's pages, except the page holding the interaction, as drill-down
 * targets. On load, the list box gets a not-assigned entry at index 0 followed by page names, and
 * the pages are kept in a parallel list offset by one. OK, or a double-click on the list, writes
 * the selected page back to the interaction that was passed, or null for index 0. Cancel writes
 * nothing back. Form settings are loaded in the constructor and saved on every close.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Chart;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Components.Design
{
    public class StiInteractionDrillDownPageSelectForm : StiForm
    {
        #region Fields
        StiInteraction interaction;
        StiSeriesInteraction seriesInteraction;

        /// <summary>
        /// datas[i] is the page shown at list index i + 1, because index 0 is the not-assigned
        /// entry.
        /// </summary>
        List<StiPage> datas;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "InteractionDrillDownPageSelectForm");
            
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void This_Load(object sender, EventArgs e)
        {
            lbPanels.Items.Clear();
            lbPanels.Items.Add("[" + Loc.Get("Report", "NotAssigned") + "]");
            // Selecting index 0 first means an interaction with no drill-down page, or one whose
            // page is not listed, shows as not assigned.
            lbPanels.SelectedIndex = 0;

            datas = new List<StiPage>();
            var report = interaction != null ? interaction.ParentComponent.Report : seriesInteraction.ParentComponent.Report;
            foreach (StiPage page in report.Pages)
            {
                // The interaction's own page is skipped, so it is never offered as its own
                // drill-down target.
                if ((interaction != null) && (page != interaction.ParentComponent.Page))
                {
                    datas.Add(page);
                    lbPanels.Items.Add(page.Name);
                    // Example: pages A, B and C, with the component on A and drill-down page B.
                    // The list becomes [not assigned], B, C and datas becomes B, C; B matches when
                    // Count - 1 is 1, so row 1 is selected.
                    if (page == interaction.DrillDownPage) lbPanels.SelectedIndex = lbPanels.Items.Count - 1;
                }
                
                if ((seriesInteraction != null) && (page != seriesInteraction.ParentComponent.Page))
                {
                    datas.Add(page);
                    lbPanels.Items.Add(page.Name);
                    if (page == seriesInteraction.DrillDownPage) lbPanels.SelectedIndex = lbPanels.Items.Count - 1;
                }
            }
        }

        public StiInteractionDrillDownPageSelectForm(StiInteraction interaction, StiSeriesInteraction seriesInteraction)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            this.InitializeComponent();
            // In the forms designer, setup stops after the controls are built, so localization and
            // settings are not touched.
            if (this.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            this.interaction = interaction;
            this.seriesInteraction = seriesInteraction;
            this.Localize();

            // Global settings are loaded before this form's own stored settings are applied.
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            this.ShowIcon = false;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Also wired to the list box DoubleClick, so a double-click commits the row under
        /// selection.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            if (interaction != null)
            {
                // Subtracting one maps the list row to datas; for example, row 2 (C above) gives
                // datas[1], which is C.
                if (lbPanels.SelectedIndex > 0)
                    interaction.DrillDownPage = datas[lbPanels.SelectedIndex - 1];

                else
                    interaction.DrillDownPage = null;
            }

            if (seriesInteraction != null)
            {
                if (lbPanels.SelectedIndex > 0)
                    seriesInteraction.DrillDownPage = datas[lbPanels.SelectedIndex - 1];

                else
                    seriesInteraction.DrillDownPage = null;
            }

            // btOk sets no DialogResult, and closing a modal form this way yields Cancel, so
            // callers read the interaction instead of the dialog result.
            this.Close();
        }

        /// <summary>
        /// This runs on every close, whether through OK, Cancel or the window frame.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DrillDown);
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList ilData;
        private StiButton btOk;
        private StiButton btCancel;
        private StiListBox lbPanels;
        private StiButtonPanel stiGroupLine1;
        private StiToolButton separatorButtons;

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
            this.components = new System.ComponentModel.Container();
            this.ilData = new System.Windows.Forms.ImageList(this.components);
            this.btOk = new StiButton();
            this.btCancel = new StiButton();
            this.lbPanels = new StiListBox();
            this.stiGroupLine1 = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilData
            // 
            this.ilData.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilData.ImageSize = new System.Drawing.Size(16, 16);
            this.ilData.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(444, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(610, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // lbPanels
            // 
            this.lbPanels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbPanels.BackFill = StiFill.Solid;
            this.lbPanels.Location = new System.Drawing.Point(24, 23);
            this.lbPanels.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.lbPanels.Name = "lbPanels";
            this.lbPanels.Size = new System.Drawing.Size(736, 587);
            this.lbPanels.TabIndex = 0;
            this.lbPanels.DoubleClick += new System.EventHandler(this.This_OkClick);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 635);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(784, 100);
            this.stiGroupLine1.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(594, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiInteractionDrillDownPageSelectForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(784, 735);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.lbPanels);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiInteractionDrillDownPageSelectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select page";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.Load += new System.EventHandler(this.This_Load);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
