/*
 * Hosts one StiEditAppDataControl, filling the whole form, to edit the data of a single
 * StiAppsDbSource, and records which sources currently have such a form open. The constructor adds
 * the source's cloud table key to the shared OpenedAppsDb list, builds the control, then loads
 * settings and applies theming, scaling and localization. The Escape key goes to the control
 * first, and closing the form collects the control, removes the key and saves form settings.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Controls.Win.DotNetBarX.Base;
using Stimulsoft.Report.Components.ShapeTypes.Design;
using Stimulsoft.Report.Components.LinearGauge;
using Stimulsoft.Report.Components.RadialGauge;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Dashboard.Components.Card;
using Div = Stimulsoft.Base.StiHTMLTagConst.Div;
using System.Text.Json;
using Newtonsoft.Json;
using System.Security.Cryptography;
using Stimulsoft.Base.Drawing;


namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiEditAppDataForm : StiForm
    {
        #region Fields
        private StiAppsDbSource dataSource;

        StiDictionaryControl dictionaryControl;

        StiEditAppDataControl appDataControl;

        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Properties
        /// <summary>
        /// Shared by every instance. Each constructed form adds its key once and removes it on
        /// close; List.Remove drops only one occurrence, so opening the same source twice leaves
        /// the key in the list until both forms close.
        /// </summary>
        internal static List<string> OpenedAppsDb { get; } = new List<string>();
        #endregion

        #region Methods
        /// <summary>
        /// The constructor calls this after it sets the name-based title, so this localized text
        /// replaces that title.
        /// </summary>
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "ViewDataForm");
        }

        private void DoTheming()
        {
            this.appDataControl?.DoTheming();
        }

        private void DoScaling()
        {
            this.appDataControl?.DoScaling();
        }
        #endregion

        #region Handlers

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form sees Escape before the focused
        /// child control does. If the control accepts Escape, it handles the key and the form stays
        /// open; otherwise the form closes.
        /// </summary>
        private async void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Marks the key as consumed so no other handler acts on this Escape press.
                e.Handled = true;

                if (this.appDataControl != null && this.appDataControl.AllowEscape())
                    await this.appDataControl.InvokeEscapeAsync();

                else 
                    this.Close();
            }
        }

        /// <summary>
        /// Runs once per form close and undoes the registration the constructor made in
        /// OpenedAppsDb.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.appDataControl?.Collect();

            OpenedAppsDb.Remove(this.dataSource.CloudTableKey);
            StiFormSettings.Save(this);
        }
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
        {
            // The components container owns toolTip1, so disposing the container also disposes the
            // tooltip.
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Methods.Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // StiEditAppDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 441);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(488, 430);
            this.Name = "StiEditAppDataForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "StiViewDataForm";
            this.FormClosed += new FormClosedEventHandler(this.This_FormClosed);
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion

        public StiEditAppDataForm(StiAppsDbSource dataSource, StiDictionaryControl dictionaryControl)
        {
            StiFormExt.InitializeNetCoreFont(this);
            
            this.DoubleBuffered = true;
            this.InitializeComponent();

            // In the designer the constructor stops here, so no key is registered and no editing
            // control is created.
            if (this.DesignMode)
                return;

            OpenedAppsDb.Add(dataSource.CloudTableKey);

            this.dataSource = dataSource;
            this.dictionaryControl = dictionaryControl;

            this.Text = $"{dataSource.Name} - Edit Data";

            this.appDataControl = new StiEditAppDataControl(dataSource, dictionaryControl, this)
            {
                Dock = DockStyle.Fill
            };

            this.Controls.Add(this.appDataControl);

            // Global settings are loaded before this form's saved settings are applied.
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            this.DoTheming();
            this.DoScaling();
            this.Localize();

            this.ShowIcon = false;

            // A configured designer icon takes priority; otherwise the default application icon is
            // used.
            if (StiOptions.Designer.DesignerIcon != null)
                this.Icon = StiOptions.Designer.DesignerIcon;

            else if (!this.DesignMode)
                this.Icon = StiAppIcons.GetIcon();
        }
    }
}
