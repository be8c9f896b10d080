using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Win.Ribbon;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The dot-matrix viewer: shows the report as the text export lays it out for a dot-matrix
    /// printer, prints it through the dot-matrix print provider, saves and opens such texts.
    /// </summary>
    [ToolboxItem(false)]
    public class StiDotMatrixViewerControl : UserControl
    {
        #region Fields
        internal SuperTooltip superToolTip = new SuperTooltip();
        internal ButtonItem tbPrint;
        internal ButtonItem tbOpen;
        internal ButtonItem tbSave;
        internal ButtonItem tbClose;
        private readonly TextBox textBox;
        private StiReport report;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the close button is clicked.
        /// </summary>
        public event EventHandler Close;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the report shown.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiReport Report
        {
            get
            {
                return report;
            }
            set
            {
                report = value;
                RefreshText();
            }
        }

        [Browsable(false)]
        public StiReport CurrentReport => report;

        /// <summary>
        /// Gets the text shown.
        /// </summary>
        [Browsable(false)]
        public string DotMatrixText => textBox.Text;

        internal eTooltipColor CurrentTooltipColor => eTooltipColor.System;

        [DefaultValue(true)]
        public bool ShowPrint { get; set; } = true;

        [DefaultValue(true)]
        public bool ShowSave { get; set; } = true;

        [DefaultValue(true)]
        public bool ShowOpen { get; set; } = true;

        [DefaultValue(false)]
        public bool ShowCloseButton { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the pages of the report as the text of a dot-matrix printer.
        /// </summary>
        private void RefreshText()
        {
            if (report == null)
            {
                textBox.Text = string.Empty;
                return;
            }

            if (!report.IsRendered) report.Render(false);
            var text = report.GetReportForDotMatrixReport(Encoding.UTF8, true, StiTxtBorderType.UnicodeSingle,
                true, true, false, true, 1f, 1f, StiPagesRange.All);
            textBox.Text = text.Replace("\r\n", "\n").Replace("\f", "").Replace("\n", "\r\n");
        }

        public void InvokeClose()
        {
            Close?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Prints the text on the printer of the report through the dot-matrix print provider.
        /// </summary>
        public void InvokeClickPrintButton()
        {
            if (report == null) return;

            try
            {
                new StiDotMatrixPrintProvider().Print(report, report.PrinterSettings.PrinterName, Encoding.Default, true, StiTxtBorderType.UnicodeSingle,
                    true, true, true, true, 1f, 1f, -1, -1);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }

        /// <summary>
        /// Saves the text to a file.
        /// </summary>
        public void InvokeClickSaveButton()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = StiLocalization.Get("FormViewer", "Text") + " (*.txt)|*.txt";
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                File.WriteAllText(dialog.FileName, textBox.Text, Encoding.UTF8);
            }
        }

        /// <summary>
        /// Shows the text of a file.
        /// </summary>
        public void InvokeClickOpenButton()
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = StiLocalization.Get("FormViewer", "Text") + " (*.txt)|*.txt";
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                textBox.Text = File.ReadAllText(dialog.FileName, Encoding.UTF8);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) superToolTip.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        public StiDotMatrixViewerControl()
        {
            textBox = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                BackColor = Color.White
            };
            Controls.Add(textBox);

            var ribbon = new StiRibbonDotMatrixViewUserControl(this) { Dock = DockStyle.Top, Height = 100 };
            Controls.Add(ribbon);
        }
    }
}
