using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The form of new data sources from the registered data: the data of the dictionary's data
    /// store by adapter and category, each with a check box; the caller makes a data source of
    /// each checked data.
    /// </summary>
    public class StiDataSourcesNewForm : StiForm
    {
        #region Fields
        private IContainer components;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButtonPanel panelButtons;
        public StiDataControl dataControl;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourcesNew");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.dataControl.Localize();
        }
        #endregion

        #region Handlers
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            StiFormSettings.Save(this);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.dataControl = new StiDataControl();
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.panelButtons = new StiButtonPanel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            // dataControl
            this.dataControl.Dock = DockStyle.Fill;
            this.dataControl.Name = "dataControl";
            this.dataControl.TabIndex = 0;

            // buttonOk
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";

            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";

            // panelButtons
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(376, 50);
            this.panelButtons.TabIndex = 1;

            // StiDataSourcesNewForm
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(376, 420);
            this.Controls.Add(this.dataControl);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataSourcesNewForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public StiDataSourcesNewForm(StiDictionary dictionary)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();

            if (this.DesignMode)
                return;

            this.dataControl.tvData.CheckBoxes = true;
            this.dataControl.Build(dictionary.DataStore);
            this.ShowIcon = false;
            this.Localize();

            StiFormSettings.Load(this, false, false);
        }
    }
}
