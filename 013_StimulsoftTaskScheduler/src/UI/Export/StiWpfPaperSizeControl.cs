/*
 * Lists paper sizes by name, taken from StiOptions.Print.CustomPaperSizes or, when that is null,
 * from the default printer's settings, leaving out custom sizes. GetPaperKind repeats the same
 * lookup to turn the chosen name back into a PaperKind.
 */
using System.Windows.Controls;
using System.Drawing.Printing;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;

namespace Stimulsoft.TaskScheduler.UI.Export
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiWpfPaperSizeControl : UserControl
    {
        #region Methods
        public StiWpfPaperSizeControl()
        {
            this.InitializeComponent();
            InitializePaperSizes();
            Localize();
        }

        private void Localize()
        {            
            this.labelPaperSize.Text = Loc.Get("PropertyMain", "PaperSize");
        }

        private void InitializePaperSizes()
        {
            var paperSizes = StiOptions.Print.CustomPaperSizes;
            if (paperSizes == null)
            {
                var printerSettings = new PrinterSettings();
                paperSizes = printerSettings.PaperSizes;
            }

            this.comboBoxPaperSize.Items.Clear();
            foreach (PaperSize paperSize in paperSizes)
            {
                // Custom entries are left out both here and in GetPaperKind, so a name that
                // matches always returns a non-custom kind.
                if (paperSize.Kind != PaperKind.Custom)
                    this.comboBoxPaperSize.Items.Add(paperSize.PaperName);
            }
        }

        public PaperKind GetPaperKind()
        {
            // Empty text, or a name not found in the freshly read list, returns PaperKind.Custom;
            // if two sizes share a name, the first one in the list wins.
            if (!string.IsNullOrEmpty(this.comboBoxPaperSize.Text))
            {
                var paperSizes = StiOptions.Print.CustomPaperSizes;
                if (paperSizes == null)
                { 
                    var printerSettings = new PrinterSettings();
                    paperSizes = printerSettings.PaperSizes;
                }

                foreach (PaperSize paperSize in paperSizes)
                {
                    if (paperSize.Kind != PaperKind.Custom && paperSize.PaperName == this.comboBoxPaperSize.Text)
                        return paperSize.Kind;
                }
            }
            return PaperKind.Custom;
        }
        #endregion
    }
}
