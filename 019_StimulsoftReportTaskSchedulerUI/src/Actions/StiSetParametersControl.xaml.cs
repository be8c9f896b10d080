/*
 * Loads and compiles a report, then shows an input control for each of its variables marked
 * RequestFromUser. Values from earlier parameters are applied by variable name before the controls
 * are built. StiRequestFromUserHelper.InitParameters places the controls in panelDialogs and
 * records them in controlVariables under the variable names. GetReportParameters then reads each
 * control back, so it relies on BuildAsync having completed. The hosting window sets IsClosed so a
 * build that finishes late stops early.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.RequestFromUser.List;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.TaskScheduler.SaveLoad.Actions;

namespace Stimulsoft.Report.TaskScheduler.UI.Actions
{
    public sealed partial class StiSetParametersControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Set by the hosting window when it closes; BuildAsync checks it after compiling and skips
        /// building the controls.
        /// </summary>
        internal bool IsClosed;
        #endregion

        #region Fields
        /// <summary>
        /// Maps each variable name to its input control and shares its keys with variables; both
        /// are filled in BuildAsync.
        /// </summary>
        private Hashtable controlVariables;
        private Dictionary<string, StiVariable> variables;
        #endregion

        #region Methods.Public
        public StiSetParametersControl()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;
        }

        public List<StiReportParameter> GetReportParameters()
        {
            var reportParameters = new List<StiReportParameter>();
            // Yields one parameter per requested variable. The control type picks how the value is
            // read: a Range-based variable, a list button or a plain value control. If none of
            // these match, the value stays null.
            foreach (string varName in this.variables.Keys)
            {
                var variable = this.variables[varName];
                object value = null;
                if (variable.Type.BaseType == typeof(Range))
                    value = ((Wpf.RequestFromUser.Range.IStiRangeItemControl)controlVariables[varName]).Value;
                else if (controlVariables[varName] is StiListButtonXControl)
                    value = ((StiListButtonXControl)controlVariables[varName]).GetResult();
                else if (controlVariables[varName] is Wpf.RequestFromUser.Value.IStiValueItemControl)
                    value = ((Wpf.RequestFromUser.Value.IStiValueItemControl)controlVariables[varName]).Value;

                reportParameters.Add(new StiReportParameter(varName, value));
            }
            return reportParameters;

        }
        #endregion

        #region Methods
        private void CheckLabel(TextBlock label, StiVariable variable)
        {
            // Supplied to InitParameters as the label callback; it paints every label the same
            // gray whatever the variable.
            label.Foreground = new SolidColorBrush(Color.FromRgb(105, 105, 105));
        }

        internal async Task BuildAsync(string reportPath, List<StiReportParameter> reportParameters)
        {
            this.progressControl.IsActive = true;

            var reportTemp = new StiReport();
            // Load and compile errors propagate out of BuildAsync, and the window reports them.
            reportTemp.Load(reportPath);
            await reportTemp.CompileAsync();

            reportTemp.ParametersOrientation = StiOrientation.Horizontal;

            this.variables = new Dictionary<string, StiVariable>();
            // Reads the variables from the compiled report when there is one, otherwise from the
            // loaded report.
            foreach (StiVariable variable in (reportTemp.CompiledReport ?? reportTemp).Dictionary.Variables)
                if (variable.RequestFromUser)
                {
                    if (reportParameters != null && reportParameters.Count > 0)
                    {
                        // The first parameter whose name matches overrides the variable's value;
                        // variables with no match keep their own value.
                        var reportParameter = reportParameters.FirstOrDefault(a => a.Name == variable.Name);
                        if (reportParameter != null)
                            variable.ValueObject = reportParameter.Value;
                    }
                    // Dictionary.Add throws on a duplicate variable name.
                    this.variables.Add(variable.Name, variable);
                }

            panelDialogs.Visibility = Visibility.Visible;
            // When the window was closed during compilation, the method stops here with the
            // progress indicator still active.
            if (IsClosed) return;

            this.controlVariables = new Hashtable();
            StiRequestFromUserHelper.InitParameters(reportTemp, controlVariables, panelDialogs, new Viewer.StiRequestFromUserHelper.CheckLabelMethod(CheckLabel), null, null);

            panelDialogs.Visibility = Visibility.Visible;

            // Waits 20 ms before the progress indicator is switched off.
            await Task.Delay(20);

            this.progressControl.IsActive = false;

            Focus();
        }
        #endregion
    }
}
