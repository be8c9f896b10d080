/*
 * Shows a localized paper-size picker and turns the chosen name back into a PaperKind. The
 * constructor fills the combo box with the names of every non-custom paper size and then sets the
 * label text. GetPaperKind reads the combo box text and looks that name up again in the same
 * source, so the names listed and the names matched come from one list.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using System.Drawing.Printing;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Export.Controls
{
    /// <summary>
    /// Interaction logic for StiWpfPaperSizeControl.xaml
    /// </summary>

    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiWpfPaperSizeControl : UserControl
    {
        public StiWpfPaperSizeControl()
        {
            this.InitializeComponent();

            this.InitializePaperSizes();
            this.Localize();
        }

        private void InitializePaperSizes()
        {
            // Configured custom sizes take priority; when there are none, the paper sizes of the
            // default printer from a new PrinterSettings are used.
            var paperSizes = StiOptions.Print.CustomPaperSizes ?? new PrinterSettings().PaperSizes;

            this.comboBoxPaperSize.Items.Clear();

            foreach (PaperSize paperSize in paperSizes)
            {
                // Custom entries are left out, so the user can only pick a named standard size.
                if (paperSize.Kind != PaperKind.Custom)
                    this.comboBoxPaperSize.Items.Add(paperSize.PaperName);
            }
        }

        /// <summary>
        /// Matches by exact name, so a name typed by hand that is in no list falls through.
        /// </summary>
        public PaperKind GetPaperKind()
        {
            if (!string.IsNullOrEmpty(this.comboBoxPaperSize.Text))
            {
                var paperSizes = StiOptions.Print.CustomPaperSizes ?? new PrinterSettings().PaperSizes;

                foreach (PaperSize paperSize in paperSizes)
                {
                    if (paperSize.Kind != PaperKind.Custom)
                    {
                        if (paperSize.PaperName == this.comboBoxPaperSize.Text)
                            return paperSize.Kind;
                    }
                }
            }

            // Also reached when the text is empty or no non-custom size has that name, for example
            // "Letter" returns PaperKind.Letter, while "" returns Custom.
            return PaperKind.Custom;
        }

        private void Localize()
        {
            this.labelPaperSize.Text = Loc.Get("PropertyMain", "PaperSize");
        }
    }
}
