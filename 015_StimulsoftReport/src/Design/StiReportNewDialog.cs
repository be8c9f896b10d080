/*
 * Shows the new-report dialog and returns the report it produced. When a designer is given, the
 * dialog is wrapped in the designer's creating and created events. The two short overloads both
 * end in the three-argument method: one takes the designer together with its current report, and
 * the other takes only a master report with no designer.
 */
#region Using directives


using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design.Wizards;

#endregion

namespace Stimulsoft.Report.Design
{
    #region StiReportNewDialog
    public sealed class StiReportNewDialog
    {
        #region Methods.static
        public static StiReport CreateNewReport(StiDesigner designer)
        {
            return CreateNewReport(designer, designer.Report);
        }

        public static StiReport CreateNewReport(StiReport masterReport)
        {
            return CreateNewReport(null, masterReport);
        }

        /// <summary>
        /// The creating event can cancel the dialog. In that case the created event is still
        /// raised, and the method returns the designer's current report, or null without a
        /// designer. When the dialog runs, the result is the report built by the form on OK and
        /// null otherwise. The form is disposed in every dialog path.
        /// </summary>
        public static StiReport CreateNewReport(StiDesigner designer, StiReport masterReport)
        {
            bool cancel = false;
            if (designer != null)
            {
                cancel = StiDesigner.InvokeCreatingReport(designer);
            }
            
            if (!cancel)
            {
                StiNewForm form = null;
                try
                {
                    if (designer != null)
                        form = new StiNewForm(designer);
                    else
                        form = new StiNewForm(masterReport);

                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The created event is raised only when the user confirms the dialog.
                        StiDesigner.InvokeCreatedReport(designer);
                        return form.CreatedReport;
                    }
                    
                    return null;
                }
                finally
                {
                    form.Dispose();
                }
            }
            else
            {
                StiDesigner.InvokeCreatedReport(designer);
                if (designer == null) return null;
                return designer.Report;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The private constructor keeps this class static-only, so it can never be instantiated.
        /// </summary>
        private StiReportNewDialog()
        {
        }
        #endregion
    }
    #endregion
}
