using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Print
{
    /// <summary>
    /// The printer settings a report keeps with its template: the printer, the copies, duplex
    /// printing and whether the print dialog is shown.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StiPrinterSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of the printer; empty takes the default printer.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string PrinterName { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(1)]
        public int Copies { get; set; } = 1;

        [StiSerializable]
        [DefaultValue(true)]
        public bool Collate { get; set; } = true;

        [StiSerializable]
        [DefaultValue(Duplex.Default)]
        public Duplex Duplex { get; set; } = Duplex.Default;

        /// <summary>
        /// Gets or sets whether the print dialog is shown before printing.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowDialog { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StiPrintDialogType.Standard)]
        public StiPrintDialogType PrintDialogType { get; set; } = StiPrintDialogType.Standard;

        /// <summary>
        /// Gets or sets how the user closed the last print dialog.
        /// </summary>
        [Browsable(false)]
        public DialogResult PrintDialogResult { get; set; } = DialogResult.None;
        #endregion

        #region Methods
        public override string ToString()
        {
            return PrinterName;
        }
        #endregion
    }
}
