/*
 * Contract for the invoice info wizard window: variable values as a dictionary from string keys to
 * string values, plus a logo held as raw bytes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    public interface IStiInvoiceInfoWizardWindow
    {
        Dictionary<string, string> VaribleValues { get; set; }

        byte[] Logo { get; set; }
    }
}
