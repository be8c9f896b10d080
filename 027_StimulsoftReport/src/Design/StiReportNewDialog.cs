/*
 * Shows the new-report wizard, owned by a designer or by the designer control of a master report,
 * and hands back the report it created. The two short overloads both funnel into the
 * designer-and-master version. That version chooses the form's constructor and owner, returns the
 * created report only on OK, and disposes the form however the dialog ends.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.CodeDom;
using System.Collections.Generic;
using Base = Stimulsoft.Base;
using Check = Stimulsoft.Report.Check;
using Components = Stimulsoft.Report.Components;
using Engine = Stimulsoft.Report.Engine;
using Win = Stimulsoft.Report.Win;
using Print = Stimulsoft.Report.Print;
using Report = Stimulsoft.Report;
using Dictionary = Stimulsoft.Report.Dictionary;
using Units = Stimulsoft.Report.Units;
using Events = Stimulsoft.Report.Events;
using Painters = Stimulsoft.Report.Painters;
using CrossTab = Stimulsoft.Report.CrossTab;
using BarCodes = Stimulsoft.Report.BarCodes;
using Chart = Stimulsoft.Report.Chart;
using Maps = Stimulsoft.Report.Maps;
using Gauge = Stimulsoft.Report.Gauge;
using Design = Stimulsoft.Report.Design;
using Dialogs = Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.Design
{
    public static class StiReportNewDialog
    {
        /// <summary>
        /// Creates a new report by Designer's dialog.
        /// </summary>
        public static StiReport CreateNewReport(StiDesignerControl designer)
        {
            // The designer's current report serves as the master, so designer must not be null
            // here.
            return CreateNewReport(designer, designer.Report);
        }

        /// <summary>
        /// Creates a new report by the master report's dialog.
        /// </summary>
        public static StiReport CreateNewReport(StiReport masterReport)
        {
            return CreateNewReport(null, masterReport);
        }

        /// <summary>
        /// Creates a new report by Designer's dialog.
        /// </summary>
        public static StiReport CreateNewReport(StiDesignerControl designer, StiReport masterReport)
        {
            Design.Wizards.StiNewForm form = null;

            try
            {
                // With a designer, the form is built from it and owned by it; otherwise the form
                // is built from the master report, and that report's designer control owns it when
                // one exists.
                if (designer != null)
                {
                    form = new Design.Wizards.StiNewForm(designer);
                    designer.AddOwnedForm(form);
                }
                else
                {
                    form = new Design.Wizards.StiNewForm(masterReport);
                    masterReport?.Designer?.DesignerControl?.AddOwnedForm(form);
                }

                // Cancel or any other result yields null; only OK returns CreatedReport.
                return form.ShowDialog() == DialogResult.OK ? form.CreatedReport : null;
            }
            finally
            {
                // Disposal in finally also runs when ShowDialog throws, so the form is released on
                // every path once it has been built.
                form.Dispose();
            }
        }
    }
}
