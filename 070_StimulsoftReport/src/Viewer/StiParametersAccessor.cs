using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Viewer;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Parameters;
using Stimulsoft.Report.Win.Parameters.List;
using Stimulsoft.Report.Win.Parameters.Range;
using Stimulsoft.Report.Win.Parameters.Value;
using Stimulsoft.Report.Win.RequestFromUser.Value;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The parameters panel of a viewer: the request-from-user variables of the report with an input
    /// of Win/Parameters (the older Win/RequestFromUser for numbers and characters) for each; Submit gives the variables the values entered and renders the
    /// report again, Reset renders it with the values of the variables themselves.
    /// </summary>
    public class StiParametersAccessor : IStiParametersAccessor
    {
        #region Fields
        private readonly IStiViewerAccessor viewer;
        private readonly List<Control> controls = new List<Control>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the panel is not filled when the parameters button is checked.
        /// </summary>
        public bool LockRequestFromUser { get; set; }

        public bool ParametersDialogModePassed { get; set; }

        /// <summary>
        /// Gets the inputs of the panel.
        /// </summary>
        public IEnumerable<Control> Controls => controls;

        private StiReport Report => viewer.GetReport() as StiReport;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the variables of the report that are requested from the user and have an input.
        /// </summary>
        internal StiVariable[] GetVariables()
        {
            var report = Report;
            if (report?.Dictionary?.Variables == null) return new StiVariable[0];

            return report.Dictionary.Variables.ToList()
                .Where(v => v.RequestFromUser && HasInput(v.Type))
                .ToArray();
        }

        /// <summary>
        /// Returns whether Win/Parameters has an input for the type: the ranges, the lists, the strings,
        /// the images, the dates, the times and the numbers and characters have.
        /// </summary>
        private static bool HasInput(Type type)
        {
            return type == typeof(LongRange) || type == typeof(IntRange) || type == typeof(ShortRange) || type == typeof(ByteRange) ||
                type == typeof(DoubleRange) || type == typeof(FloatRange) || type == typeof(DecimalRange) ||
                type == typeof(StringRange) || type == typeof(CharRange) || type == typeof(GuidRange) ||
                type == typeof(DateTimeRange) || type == typeof(TimeSpanRange) ||
                type == typeof(string) || type == typeof(TextValue) || type == typeof(Image) || type == typeof(Bitmap) ||
                IsNumber(type) || type == typeof(char) || type == typeof(char?) || IsDateTime(type) ||
                type == typeof(TimeSpan) || type == typeof(TimeSpan?) || GetListType(type) != null;
        }

        /// <summary>
        /// Returns the list type of the list input for the type of a list variable (StringList is a
        /// StringList), or null.
        /// </summary>
        private static StiListType? GetListType(Type type)
        {
            if (type == null || !typeof(IStiList).IsAssignableFrom(type)) return null;

            StiListType listType;
            return Enum.TryParse(type.Name, out listType) ? listType : null;
        }

        private static bool IsNumber(Type type)
        {
            return type == typeof(double) || type == typeof(double?) || type == typeof(float) || type == typeof(float?) ||
                type == typeof(decimal) || type == typeof(decimal?);
        }

        private static bool IsDateTime(Type type)
        {
            return type == typeof(DateTime) || type == typeof(DateTime?);
        }

        /// <summary>
        /// Returns the variable and the value entered of an input.
        /// </summary>
        private static object GetValue(Control control, out StiVariable variable)
        {
            if (control is IStiVariableControl variableControl)
            {
                variable = variableControl.Variable;
                return variableControl.Value;
            }

            var valueControl = (IStiValueItemControl)control;
            variable = valueControl.Variable;
            return valueControl.Value;
        }

        /// <summary>
        /// Creates the input of Win/Parameters for the type of the variable.
        /// </summary>
        private static Control CreateControl(StiVariable variable, StiReport report)
        {
            var type = variable.Type;
            var listType = GetListType(type);
            if (listType != null)
                return new StiListButtonXControl(listType.Value, variable, report);

            if (type == typeof(string) || type == typeof(TextValue))
                return new StiValueStringItemControl(variable, report, report.Variables);

            if (type == typeof(Image) || type == typeof(Bitmap))
                return new StiValueImageItemControl(variable, report, report.Variables);

            if (IsNumber(type))
                return new StiValueDoubleItemControl(variable, report, report.Variables);

            if (type == typeof(char) || type == typeof(char?))
                return new StiValueCharItemControl(variable, report, report.Variables);

            if (IsDateTime(type))
                return new StiValueDateTimeItemControl(variable, report, report.Variables);

            if (type == typeof(TimeSpan) || type == typeof(TimeSpan?))
                return new StiValueTimeSpanItemControl(variable, report, report.Variables);

            if (type == typeof(DoubleRange) || type == typeof(FloatRange) || type == typeof(DecimalRange))
                return new StiRangeDoubleItemControl(variable, report);

            if (type == typeof(StringRange))
                return new StiRangeStringItemControl(variable, report);

            if (type == typeof(CharRange))
                return new StiRangeCharItemControl(variable, report);

            if (type == typeof(GuidRange))
                return new StiRangeGuidItemControl(variable, report);

            if (type == typeof(DateTimeRange))
                return new StiRangeDateTimeItemControl(variable, report);

            if (type == typeof(TimeSpanRange))
                return new StiRangeTimeSpanItemControl(variable, report);

            return new StiRangeLongItemControl(variable, report);
        }

        public int GetParametersCount()
        {
            return GetVariables().Length;
        }

        public void CleanAllVariableStates()
        {
            controls.Clear();
        }

        /// <summary>
        /// Checks the parameters button of the viewer when the report has parameters, which shows the panel.
        /// </summary>
        public void RefreshDialogs()
        {
            if (LockRequestFromUser) return;

            controls.Clear();
            var panel = viewer.GetPanelDialogs() as Control;
            panel?.Controls.Clear();

            if (GetParametersCount() == 0)
            {
                viewer.UncheckParametersButton();
                return;
            }

            viewer.EnableParametersButton();
            viewer.CheckParametersButton();
            ShowDialogRequestFromUserVariables();
        }

        public void CheckVariables()
        {
        }

        public bool ValidateParameters()
        {
            return controls.All(c => GetValue(c, out var variable) != null);
        }

        /// <summary>
        /// Fills the parameters panel with a label and an input for each variable, and the Submit and
        /// Reset buttons.
        /// </summary>
        public void ShowDialogRequestFromUserVariables()
        {
            var report = Report;
            var panel = viewer.GetPanelDialogs() as Control;
            if (report == null || panel == null) return;

            panel.SuspendLayout();
            try
            {
                panel.Controls.Clear();
                controls.Clear();

                var parametersPanel = new StiParametersPanel { Dock = DockStyle.Fill, AutoScroll = true };
                var y = StiScaleUI.I(8);
                var x = StiScaleUI.I(8);
                foreach (var variable in GetVariables())
                {
                    var label = StiParameterHelper.CreateLabel(string.IsNullOrEmpty(variable.Alias) ? variable.Name : variable.Alias);
                    label.Location = new Point(x, y);
                    parametersPanel.Controls.Add(label);
                    y += label.Height + StiScaleUI.I(2);

                    var control = CreateControl(variable, report);
                    control.Location = new Point(x, y);
                    parametersPanel.Controls.Add(control);
                    controls.Add(control);
                    y += control.Height + StiScaleUI.I(8);
                }

                var submit = new Stimulsoft.Controls.StiButton
                {
                    Text = StiLocalization.Get("FormViewer", "Submit"),
                    Location = new Point(x, y),
                    Size = new Size(StiScaleUI.I(90), StiScaleUI.I(24))
                };
                submit.Click += (sender, e) => Submit();
                parametersPanel.Controls.Add(submit);

                var reset = new Stimulsoft.Controls.StiButton
                {
                    Text = StiLocalization.Get("FormViewer", "Reset"),
                    Location = new Point(x + submit.Width + StiScaleUI.I(8), y),
                    Size = submit.Size
                };
                reset.Click += (sender, e) => Reset();
                parametersPanel.Controls.Add(reset);

                panel.Controls.Add(parametersPanel);
            }
            finally
            {
                panel.ResumeLayout();
            }
        }

        /// <summary>
        /// Gives the variables the values entered and renders the report again.
        /// </summary>
        public void Submit()
        {
            var report = Report;
            if (report == null) return;

            foreach (var control in controls)
            {
                var value = GetValue(control, out var variable);
                StiVariableHelper.ApplyVariableValue(report, variable, value);
            }

            LockRequestFromUser = true;
            try
            {
                viewer.OnSubmit();
            }
            finally
            {
                LockRequestFromUser = false;
            }
        }

        /// <summary>
        /// Renders the report again with the values of the variables themselves.
        /// </summary>
        public void Reset()
        {
            var report = Report;
            if (report == null) return;

            foreach (var control in controls)
            {
                GetValue(control, out var variable);
                report.Variables.Remove(variable.Name);
            }

            viewer.OnReset();
        }
        #endregion

        public StiParametersAccessor(IStiViewerAccessor viewer)
        {
            this.viewer = viewer;
        }
    }
}
