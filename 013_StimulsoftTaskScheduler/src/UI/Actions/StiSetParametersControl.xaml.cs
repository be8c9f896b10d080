/*
 * Loads and compiles a report from a path, gathers the variables marked for user request, and
 * builds input controls for them in a panel so the user can set report parameters. BuildAsync must
 * finish before GetReportParameters is called, because it fills both the variable map and the map
 * of input controls that GetReportParameters reads. Saved parameter values are matched to
 * variables by name and used as their starting values. Any failure while loading or building
 * replaces the control's content with the error message and sets IsError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Wpf.RequestFromUser.List;
using Stimulsoft.Report.Wpf.RequestFromUser.Range;
using Stimulsoft.Report.Wpf.RequestFromUser.Value;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;

namespace Stimulsoft.TaskScheduler.UI.Actions
{
    [DesignTimeVisible(false)]
    public sealed partial class StiSetParametersControl : UserControl
    {
        /// <summary>
        /// Checked once compilation finishes; when set, BuildAsync returns before creating input
        /// controls and also skips turning off the progress indicator.
        /// </summary>
        internal bool IsClosed;
        /// <summary>
        /// Filled by StiRequestFromUserHelper.InitParameters and read back by variable name in
        /// GetReportParameters.
        /// </summary>
        private Hashtable controlVariables;
        private Dictionary<string, StiVariable> variables;

        public StiSetParametersControl()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV3ThemeHelper.InitTheme(this);
        }

        public bool IsError { get; set; }

        public StiReportParameterCollection GetReportParameters()
        {
            var parameters = new StiReportParameterCollection();

            foreach (var varName in variables.Keys)
            {
                StiVariable variable = variables[varName];

                object value = null;
                // Variables whose type derives from Range read a range control; the others try a
                // list control, then a single-value control, and a name matching neither yields a
                // null value.
                if (variable.Type.BaseType == typeof(Range))
                {
                    value = ((IStiRangeItemControl)controlVariables[varName]).Value;
                }
                else
                {
                    var valueListControl = controlVariables[varName] as StiListButtonXControl;

                    if (valueListControl != null)
                    {
                        value = valueListControl.GetResult();
                    }
                    else
                    {
                        var valueItemControl = controlVariables[varName] as IStiValueItemControl;
                        if (valueItemControl != null)
                            value = valueItemControl.Value;
                    }
                }

                parameters.Add(new StiReportParameter(varName, value));
            }

            return parameters;
        }

        internal async Task BuildAsync(
            string reportPath,
            List<StiReportParameter> reportParameters)
        {
            progressControl.IsActive = true;

            try
            {
                var report = new StiReport();
                
                report.Load(reportPath);
                await report.CompileAsync();

                report.ParametersOrientation = StiOrientation.Horizontal;
                var compiledReport = report.CompiledReport;

                variables = new Dictionary<string, StiVariable>();

                // Variables come from the compiled report when there is one, otherwise from the
                // loaded report.
                foreach (StiVariable variable in (compiledReport ?? report).Dictionary.Variables)
                {
                    if (variable.RequestFromUser)
                    {
                        if (reportParameters != null && reportParameters.Count > 0)
                        {
                            // If several saved parameters share a name, the first one wins;
                            // variables with no match keep their current value.
                            StiReportParameter reportParameter = reportParameters.FirstOrDefault(a => a.Name == variable.Name);

                            if (reportParameter != null)
                                variable.ValueObject = reportParameter.Value;
                        }

                        // A duplicate variable name makes Add throw, which lands in the catch
                        // block below.
                        variables.Add(variable.Name, variable);
                    }
                }

                panelDialogs.Visibility = Visibility.Visible;

                if (IsClosed)
                    return;

                controlVariables = new Hashtable();
                StiRequestFromUserHelper.InitParameters(null, report, controlVariables, panelDialogs, null, null, null);

                panelDialogs.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // The control's whole content is swapped for a red, centered, wrapped message
                // text.
                IsError = true;

                var text = new TextBlock
                {
                    MaxWidth = 600,
                    Margin = new Thickness(12),
                    Foreground = System.Windows.Media.Brushes.Red,
                    TextWrapping = TextWrapping.WrapWithOverflow,
                    TextAlignment = TextAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Text = ex.Message
                };

                this.Content = text;
            }

            // Reached after success or a caught error; after a 20 ms pause, the progress indicator
            // is turned off and the control takes focus.
            await Task.Delay(20);

            progressControl.IsActive = false;
            this.Focus();
        }
    }
}
