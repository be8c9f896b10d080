/*
 * Builds the list of printer names offered for a printer-name property. The list holds an empty
 * entry first and then every printer installed on the machine, read once when the property is
 * created.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiPrinterNameEditorProperty : StiProperty
    {
        public List<string> Items { get; set; }

        public StiPrinterNameEditorProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            this.Items = new List<string>();
            // Index 0 is always the empty string, placed ahead of any installed printer.
            this.Items.Add(string.Empty);
            PrinterSettings.StringCollection printers = PrinterSettings.InstalledPrinters;
            foreach (string printer in printers)
            {
                this.Items.Add(printer);
            }
        }
    }
}
