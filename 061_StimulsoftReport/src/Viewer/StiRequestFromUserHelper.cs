using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.RequestFromUser.List;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Builds the inputs of a report's request-from-user variables into a panel (written from its callers,
    /// the scheduler's parameters of a run-report action): one input a variable, made as the viewer's
    /// parameters panel makes it (a range, list or value input of its type), kept in the given table by the
    /// variable's name, and laid out under their labels in one column, or in two for more than five
    /// variables when the report's parameters are horizontal. Submit and reset buttons are added under
    /// them when their handlers are given.
    /// </summary>
    public static class StiRequestFromUserHelper
    {
        /// <summary>
        /// Lets the caller style the label of a variable.
        /// </summary>
        public delegate void CheckLabelMethod(TextBlock label, StiVariable variable);

        #region Methods
        /// <summary>
        /// The input of a variable, or null for a type that has none (object, byte[], a range of another type).
        /// </summary>
        public static UserControl CreateControl(StiVariable variable, StiReport report)
        {
            var type = variable.Type;
            if (type == null || type == typeof(object) || type == typeof(byte[]))
                return null;

            if (type.BaseType == typeof(Range))
            {
                if (type == typeof(DateTimeRange)) return new Wpf.RequestFromUser.Range.StiRangeDateTimeItemControl(variable);
                if (type == typeof(TimeSpanRange)) return new Wpf.RequestFromUser.Range.StiRangeTimeSpanItemControl(variable);
                if (type == typeof(CharRange)) return new Wpf.RequestFromUser.Range.StiRangeCharItemControl(variable);
                if (type == typeof(FloatRange) || type == typeof(DoubleRange) || type == typeof(DecimalRange))
                    return new Wpf.RequestFromUser.Range.StiRangeDoubleItemControl(variable);
                if (type == typeof(GuidRange)) return new Wpf.RequestFromUser.Range.StiRangeGuidItemControl(variable);
                if (type == typeof(StringRange)) return new Wpf.RequestFromUser.Range.StiRangeStringItemControl(variable);
                if (type == typeof(ByteRange) || type == typeof(ShortRange) || type == typeof(IntRange) || type == typeof(LongRange))
                    return new Wpf.RequestFromUser.Range.StiRangeLongItemControl(variable);
                return null;
            }

            StiListType listType;
            if (type == typeof(DateTimeList)) listType = StiListType.DateTimeList;
            else if (type == typeof(TimeSpanList)) listType = StiListType.TimeSpanList;
            else if (type == typeof(CharList)) listType = StiListType.CharList;
            else if (type == typeof(ByteList)) listType = StiListType.ByteList;
            else if (type == typeof(FloatList)) listType = StiListType.FloatList;
            else if (type == typeof(DoubleList)) listType = StiListType.DoubleList;
            else if (type == typeof(DecimalList)) listType = StiListType.DecimalList;
            else if (type == typeof(GuidList)) listType = StiListType.GuidList;
            else if (type == typeof(StringList)) listType = StiListType.StringList;
            else if (type == typeof(ShortList)) listType = StiListType.ShortList;
            else if (type == typeof(IntList)) listType = StiListType.IntList;
            else if (type == typeof(LongList)) listType = StiListType.LongList;
            else if (type == typeof(BoolList)) listType = StiListType.BoolList;
            else
            {
                if (type == typeof(bool) || type == typeof(bool?)) return new Wpf.RequestFromUser.Value.StiValueBoolItemControl(variable);
                if (type == typeof(char) || type == typeof(char?)) return new Wpf.RequestFromUser.Value.StiValueCharItemControl(variable);
                if (type == typeof(TimeSpan) || type == typeof(TimeSpan?)) return new Wpf.RequestFromUser.Value.StiValueTimeSpanItemControl(variable);
                if (type == typeof(DateTime) || type == typeof(DateTime?)) return new Wpf.RequestFromUser.Value.StiValueDateTimeItemControl(variable);
                if (type == typeof(float) || type == typeof(double) || type == typeof(decimal) ||
                    type == typeof(float?) || type == typeof(double?) || type == typeof(decimal?))
                    return new Wpf.RequestFromUser.Value.StiValueDoubleItemControl(variable);
                if (type == typeof(Guid) || type == typeof(Guid?)) return new Wpf.RequestFromUser.Value.StiValueGuidItemControl(variable);
                if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap))
                    return new Wpf.RequestFromUser.Value.StiValueImageItemControl(variable, report);
                if (type == typeof(string)) return new Wpf.RequestFromUser.Value.StiValueStringItemControl(variable);
                return new Wpf.RequestFromUser.Value.StiValueLongItemControl(variable);
            }

            return new StiListButtonXControl(listType, variable);
        }

        /// <summary>
        /// Builds the inputs of the report's request-from-user variables (of its compiled report, when it has
        /// one) into the panel; each input goes into controlVariables under its variable's name.
        /// </summary>
        /// <param name="viewer">The viewer whose panel it is; null where no viewer hosts it (the scheduler).</param>
        public static void InitParameters(IStiViewerControl viewer, StiReport report, Hashtable controlVariables, UserControl panelDialogs,
            CheckLabelMethod checkLabel, RoutedEventHandler submitClick, RoutedEventHandler resetClick)
        {
            var variables = new List<StiVariable>();
            var controls = new List<UserControl>();
            var dictionary = (report.CompiledReport ?? report).Dictionary;

            foreach (StiVariable variable in dictionary.Variables)
            {
                if (!variable.RequestFromUser) continue;

                var control = CreateControl(variable, report);
                if (control == null) continue;

                variables.Add(variable);
                controls.Add(control);
                controlVariables[variable.Name] = control;
            }

            var columns = report.ParametersOrientation == StiOrientation.Horizontal && variables.Count > 5 ? 2 : 1;
            var perColumn = (variables.Count + columns - 1) / columns;

            var panelColumns = new StackPanel { Orientation = Orientation.Horizontal };
            for (int column = 0; column < columns; column++)
            {
                var grid = new Grid { Margin = new Thickness(column == 0 ? 0 : 20, 0, 5, 0) };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                int row = 0;
                for (int index = column * perColumn; index < Math.Min(variables.Count, (column + 1) * perColumn); index++)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                    var label = GetLabel(variables[index]);
                    checkLabel?.Invoke(label, variables[index]);
                    Grid.SetRow(label, row);
                    grid.Children.Add(label);

                    var control = controls[index];
                    Grid.SetRow(control, row);
                    Grid.SetColumn(control, 1);
                    grid.Children.Add(control);
                    row++;
                }
                panelColumns.Children.Add(grid);
            }

            if (submitClick == null && resetClick == null)
            {
                panelDialogs.Content = panelColumns;
                return;
            }

            var panel = new DockPanel();
            var buttons = new Grid { Height = 32 };
            DockPanel.SetDock(buttons, Dock.Bottom);
            if (resetClick != null)
            {
                var buttonReset = new Button
                {
                    HorizontalAlignment = HorizontalAlignment.Left, MinWidth = 75, Height = 23, Padding = new Thickness(2, 0, 2, 0),
                    Content = StiLocalization.Get("Wizards", "Reset").Replace("&", "")
                };
                buttonReset.Click += resetClick;
                buttons.Children.Add(buttonReset);
            }
            if (submitClick != null)
            {
                var buttonSubmit = new Button
                {
                    HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 75, Height = 23, IsDefault = true,
                    Padding = new Thickness(2, 0, 2, 0), Margin = new Thickness(4, 0, 4, 0),
                    Content = StiLocalization.Get("Buttons", "Submit")
                };
                buttonSubmit.Click += submitClick;
                buttons.Children.Add(buttonSubmit);
            }
            panel.Children.Add(buttons);
            panel.Children.Add(new ScrollViewer { Focusable = false, Content = panelColumns });
            panelDialogs.Content = panel;
        }

        /// <summary>
        /// The variable's alias (its name when the alias is empty), with its description as the tool tip.
        /// </summary>
        private static TextBlock GetLabel(StiVariable variable)
        {
            var label = new TextBlock
            {
                Margin = new Thickness(4, 4, 10, 4),
                VerticalAlignment = VerticalAlignment.Center,
                Text = string.IsNullOrEmpty(variable.Alias) ? variable.Name : variable.Alias
            };

            if (!string.IsNullOrEmpty(variable.Description))
                label.ToolTip = string.Format("{0}: {1}", StiLocalization.GetValue("PropertyMain", "Description"), variable.Description);

            return label;
        }
        #endregion
    }
}
