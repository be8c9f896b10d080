using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Parameters.List;
using Stimulsoft.Report.Viewer.Avalonia.Parameters.Range;
using Stimulsoft.Report.Viewer.Avalonia.Parameters.Value;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    /// <summary>
    /// The parameters panel: an input for each variable of the report that is requested from the user (a value, a
    /// list or a range of its type), with Submit, which renders the report with the values, and Reset.
    /// </summary>
    public partial class StiViewerControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets whether the parameters panel is open (it opens by itself for a report with parameters).
        /// </summary>
        public bool IsParametersChecked { get; set; }
        #endregion

        #region Methods
        private void OnParametersSwitch()
        {
            panelDialogs.IsVisible = CurrentReport != null && IsParametersEnabled && IsParametersChecked;
        }

        private StiVariable[] GetRequestFromUserVariables()
        {
            return CurrentReport?.Dictionary.Variables.Cast<StiVariable>().Where(v => v.RequestFromUser).ToArray() ?? [];
        }

        private void RefreshDialogs()
        {
            IsParametersEnabled = GetRequestFromUserVariables().Length > 0;
            if (IsParametersEnabled)
            {
                ShowDialogRequestFromUserVariables();
                IsParametersChecked = true;
            }
            OnParametersSwitch();
        }

        /// <summary>
        /// Builds the inputs of the requested variables into the parameters panel.
        /// </summary>
        private void ShowDialogRequestFromUserVariables()
        {
            controlVariables.Clear();
            var report = CurrentReport;
            if (report == null)
                return;

            var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("Auto,Auto") };
            foreach (var variable in GetRequestFromUserVariables())
            {
                var input = CreateVariableInput(variable, report);
                if (input == null)
                    continue;

                grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
                var label = new TextBlock
                {
                    Text = string.IsNullOrEmpty(variable.Alias) ? variable.Name : variable.Alias,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(0, 2, 8, 2)
                };
                Grid.SetRow(label, grid.RowDefinitions.Count - 1);
                Grid.SetRow(input, grid.RowDefinitions.Count - 1);
                Grid.SetColumn(input, 1);
                input.Margin = new Thickness(0, 2);
                input.IsEnabled = !variable.ReadOnly;
                grid.Children.Add(label);
                grid.Children.Add(input);
                controlVariables[variable.Name] = input;
            }

            var buttonSubmit = new Button { Content = StiLocalization.Get("FormViewer", "Submit"), Margin = new Thickness(12, 2, 0, 2) };
            buttonSubmit.Click += ButtonSubmit_Click;
            var buttonReset = new Button { Content = StiLocalization.Get("FormViewer", "Reset"), Margin = new Thickness(6, 2, 0, 2) };
            buttonReset.Click += ButtonReset_Click;

            panelDialogs.Child = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Children = { grid, new StackPanel { VerticalAlignment = VerticalAlignment.Bottom, Orientation = Orientation.Horizontal, Children = { buttonSubmit, buttonReset } } }
            };
        }

        /// <summary>
        /// Returns the input of the variable's type: a range, a list or a value; null for a type that has none.
        /// </summary>
        private Control CreateVariableInput(StiVariable variable, StiReport report)
        {
            var type = variable.Type;
            if (type == null)
                return null;

            if (typeof(Stimulsoft.Report.Range).IsAssignableFrom(type))
            {
                return type.Name switch
                {
                    nameof(StringRange) => new StiRangeStringItemControl(variable),
                    nameof(CharRange) => new StiRangeCharItemControl(variable),
                    nameof(DateTimeRange) => new StiRangeDateTimeItemControl(variable, report),
                    nameof(TimeSpanRange) => new StiRangeTimeSpanItemControl(variable),
                    nameof(GuidRange) => new StiRangeGuidItemControl(variable),
                    nameof(DoubleRange) or nameof(FloatRange) or nameof(DecimalRange) => new StiRangeDoubleItemControl(variable),
                    _ => new StiRangeLongItemControl(variable)
                };
            }

            if (typeof(IStiList).IsAssignableFrom(type))
                return Enum.TryParse(type.Name, out StiListType listType) ? new StiListButtonXControl(listType, variable, report) : null;

            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
                return new StiValueStringItemControl(variable, report, variablesCurrentValues);
            if (type == typeof(bool))
                return new StiValueBoolItemControl(variable, report);
            if (type == typeof(char))
                return new StiValueCharItemControl(variable, report);
            if (type == typeof(DateTime) || type == typeof(DateTimeOffset))
                return new StiValueDateTimeItemControl(variable, report, variablesCurrentValues);
            if (type == typeof(TimeSpan))
                return new StiValueTimeSpanItemControl(variable, report);
            if (type == typeof(Guid))
                return new StiValueGuidItemControl(variable, report);
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
                return new StiValueDoubleItemControl(variable, report);
            if (type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong))
                return new StiValueLongItemControl(variable, report);
            if (typeof(System.Drawing.Image).IsAssignableFrom(type))
                return new StiValueImageItemControl(variable, report);
            return null;
        }
        #endregion
    }
}
