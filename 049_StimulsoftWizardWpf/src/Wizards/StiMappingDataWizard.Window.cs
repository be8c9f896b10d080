/*
 * Contract for the mapping data wizard window: a list of data columns together with a list of
 * header text components.
 */
using System.Collections.Generic;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    public interface IStiMappingDataWizardWindow
    {
        List<StiDataColumn> Columns { get; set; }

        List<StiText> HeaderComps { get; set; }
    }
}
