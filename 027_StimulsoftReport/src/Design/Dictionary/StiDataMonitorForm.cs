using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The window of the data monitor: the lines that the connectors trace (connections opened
    /// and closed, commands run, adapters filled, StiDataMonitor) while it is switched on. The
    /// switch is kept in the settings, where the designer's start reads it. One window is open
    /// at a time (Instance).
    /// </summary>
    public class StiDataMonitorForm : StiForm
    {
        #region class Listener
        /// <summary>
        /// Passes the lines of the monitor's category to the window, on its thread.
        /// </summary>
        private sealed class Listener : TraceListener
        {
            private readonly StiDataMonitorForm form;

            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
            }

            public override void WriteLine(string message, string category)
            {
                if (category != "StiDataMonitor" || form.IsDisposed) return;

                var line = $"{DateTime.Now:HH:mm:ss.fff}  {message}";
                if (form.InvokeRequired)
                    form.BeginInvoke(new Action(() => form.AddLine(line)));
                else
                    form.AddLine(line);
            }

            public Listener(StiDataMonitorForm form)
            {
                this.form = form;
            }
        }
        #endregion

        #region Fields
        private IContainer components;
        private ListBox listBoxLines;
        private CheckBox checkBoxEnable;
        private StiButton buttonClear;
        private StiButton buttonClose;
        private StiButtonPanel panelButtons;
        private Listener listener;
        #endregion

        #region Properties
        /// <summary>
        /// The window that is open, null when none is.
        /// </summary>
        public static StiDataMonitorForm Instance { get; private set; }
        #endregion

        #region Methods
        private void AddLine(string line)
        {
            this.listBoxLines.Items.Add(line);
            this.listBoxLines.TopIndex = this.listBoxLines.Items.Count - 1;
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("FormDictionaryDesigner", "DataMonitor");
            this.checkBoxEnable.Text = StiLocalization.Get("PropertyMain", "Enabled");
            this.buttonClear.Text = StiLocalization.Get("Buttons", "Clear");
            this.buttonClose.Text = StiLocalization.Get("Buttons", "Close");
        }
        #endregion

        #region Handlers
        private void CheckBoxEnable_CheckedChanged(object sender, EventArgs e)
        {
            StiDataMonitor.Enable = this.checkBoxEnable.Checked;

            StiSettings.Load();
            StiSettings.Set("DataMonitor", "EnableDataMonitor", this.checkBoxEnable.Checked);
            StiSettings.Save();
        }

        private void ButtonClear_Click(object sender, EventArgs e)
        {
            this.listBoxLines.Items.Clear();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            Trace.Listeners.Remove(this.listener);
            StiFormSettings.Save(this);

            if (Instance == this)
                Instance = null;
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
            this.listBoxLines = new ListBox();
            this.checkBoxEnable = new CheckBox();
            this.buttonClear = new StiButton();
            this.buttonClose = new StiButton();
            this.panelButtons = new StiButtonPanel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            // listBoxLines
            this.listBoxLines.Dock = DockStyle.Fill;
            this.listBoxLines.HorizontalScrollbar = true;
            this.listBoxLines.IntegralHeight = false;
            this.listBoxLines.Name = "listBoxLines";
            this.listBoxLines.TabIndex = 0;

            // checkBoxEnable
            this.checkBoxEnable.Dock = DockStyle.Left;
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.Size = new Size(200, 26);
            this.checkBoxEnable.TabIndex = 0;
            this.checkBoxEnable.Text = "Enabled";

            // buttonClear
            this.buttonClear.Dock = DockStyle.Right;
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new Size(75, 26);
            this.buttonClear.TabIndex = 1;
            this.buttonClear.Text = "Clear";
            this.buttonClear.Click += new EventHandler(this.ButtonClear_Click);

            // buttonClose
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Dock = DockStyle.Right;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 26);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += (sender, e) => Close();

            // panelButtons
            this.panelButtons.Controls.Add(this.checkBoxEnable);
            this.panelButtons.Controls.Add(this.buttonClear);
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(600, 50);
            this.panelButtons.TabIndex = 1;

            // StiDataMonitorForm
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(600, 400);
            this.Controls.Add(this.listBoxLines);
            this.Controls.Add(this.panelButtons);
            this.MinimizeBox = false;
            this.Name = "StiDataMonitorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public StiDataMonitorForm()
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();

            if (this.DesignMode)
                return;

            this.checkBoxEnable.Checked = StiDataMonitor.Enable;
            this.checkBoxEnable.CheckedChanged += new EventHandler(this.CheckBoxEnable_CheckedChanged);

            this.listener = new Listener(this);
            Trace.Listeners.Add(this.listener);

            this.ShowIcon = false;
            this.Localize();
            StiFormSettings.Load(this, false, false);

            Instance = this;
        }
    }
}
