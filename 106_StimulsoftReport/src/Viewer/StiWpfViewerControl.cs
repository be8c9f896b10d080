/*
 * Builds the viewer's parameters panel and feeds what the user enters back into the report.
 * ShowDialogRequestFromUserVariables walks the report dictionary, makes one input control for each
 * variable marked RequestFromUser according to its type, lays the controls out in one or two
 * columns, and adds Submit and Reset buttons. The controlVariables field maps each variable name
 * to its control; on Submit, CheckVariables reads every control's value into the report before it
 * is rendered again. RefreshDialogs clears the panel and switches the parameters view on when a
 * requested variable has a matching field on the report type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.RequestFromUser;
using Stimulsoft.Report.Wpf.RequestFromUser.List;

namespace Stimulsoft.Report.Viewer
{
	public partial class StiWpfViewerControl : System.Windows.Controls.UserControl, IStiViewerControl, Stimulsoft.Report.Wpf.IStiThemeCustom, Stimulsoft.Report.Xbap.IStiParentPopup
    {
        #region Methods.Event
		private void btRefresh_Click(object sender, RoutedEventArgs e)
		{
			if (CurrentReport != null)
			{
				// Values must be copied from the controls before rendering, or the render would
				// use the previous parameter values.
				CheckVariables();

				// The flag is set only for the duration of this render and cleared again right
				// after.
				CurrentReport.IsPreviewDialogs = true;
                CurrentReport.Render(false);
				CurrentReport.IsPreviewDialogs = false;
			}
		}

		private void btReset_Click(object sender, RoutedEventArgs e)
		{
            // Reset rebuilds the whole panel with new controls made from each variable, so
            // whatever was typed into the old controls is dropped and controlVariables is
            // replaced.
            ShowDialogRequestFromUserVariables();
		}
        #endregion

        #region Methods
		/// <summary>
		/// The label shows the alias unless the alias is empty or equals the name. For example,
		/// Name "x" with Alias "" gives "x", and Name "x" with Alias "Customer" gives "Customer".
		/// </summary>
		private TextBlock GetNameVariable(StiVariable variable)
		{
			TextBlock label = new TextBlock();
			label.Margin = new Thickness(4, 4, 10, 4);			
			if (variable.Name == variable.Alias)
			{
				label.Text = variable.Name;
			}
			else
			{
				if (!string.IsNullOrEmpty(variable.Alias))
				{
					label.Text = variable.Alias;
				}
				else
				{
					label.Text = variable.Name;
				}
			}

			// A tooltip is added only when there is a description, prefixed with the localized
			// word for "Description".
			if (!string.IsNullOrEmpty(variable.Description))
			{
                label.ToolTip = string.Format("{0}: {1}", StiLocalization.GetValue("PropertyMain", "Description"), variable.Description);
			}

			return label;
		}

        /// <summary>
        /// Any existing content is cleared first, so calling this again replaces the panel rather
        /// than adding a second copy.
        /// </summary>
        private void ShowDialogRequestFromUserVariables()
        {
            panelDialogs.Children.Clear();

            // Three collections are filled together: sortVariables maps each variable to its
            // control for layout, sortedVariables keeps dictionary order, and controlVariables
            // maps names to controls for CheckVariables. Hashtable.Add throws if the same variable
            // or name is added twice.
            controlVariables = new Hashtable();
			Hashtable sortVariables = new Hashtable();

            List<StiVariable> sortedVariables = new List<StiVariable>();

            foreach (StiVariable variable in report.Dictionary.Variables)
            {
				// Variables typed as object or byte[] get no control and are left out of the
				// panel.
				if (variable.RequestFromUser && variable.Type != typeof(object) && variable.Type != typeof(byte[]))
				{
					UserControl resultControl = null;
					
					// Range types are matched by their direct base type. A Range subtype that none
					// of the tests below matches leaves resultControl null, so the variable is
					// skipped at the null check further down.
					if (variable.Type.BaseType == typeof(Stimulsoft.Report.Range))
					{
						if (variable.Type == typeof(Stimulsoft.Report.DateTimeRange)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Range.StiRangeDateTimeItemControl(variable);
                        if (variable.Type == typeof(Stimulsoft.Report.TimeSpanRange)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Range.StiRangeTimeSpanItemControl(variable);
                        else if (variable.Type == typeof(Stimulsoft.Report.CharRange)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Range.StiRangeCharItemControl(variable);
                        else if (variable.Type == typeof(Stimulsoft.Report.FloatRange) || 
							variable.Type == typeof(Stimulsoft.Report.DoubleRange) || 
							variable.Type == typeof(Stimulsoft.Report.DecimalRange)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Range.StiRangeDoubleItemControl(variable);
                        else if (variable.Type == typeof(Stimulsoft.Report.GuidRange)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Range.StiRangeGuidItemControl(variable);
                        else if (variable.Type == typeof(Stimulsoft.Report.StringRange)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Range.StiRangeStringItemControl(variable);
                        else if (variable.Type == typeof(Stimulsoft.Report.ByteRange) ||
							variable.Type == typeof(Stimulsoft.Report.ShortRange) ||
							variable.Type == typeof(Stimulsoft.Report.IntRange) ||
							variable.Type == typeof(Stimulsoft.Report.LongRange)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Range.StiRangeLongItemControl(variable);
					}
					else
					{
						// isList starts true and is cleared only by the final else, so listType's
						// initial value matters only when the type really is DateTimeList.
						bool isList = true;
                        StiListType listType = StiListType.DateTimeList;

                        if (variable.Type == typeof(DateTimeList)) listType = StiListType.DateTimeList;
                        else if (variable.Type == typeof(TimeSpanList)) listType = StiListType.TimeSpanList;
                        else if (variable.Type == typeof(CharList)) listType = StiListType.CharList;
                        else if (variable.Type == typeof(ByteList)) listType = StiListType.ByteList;
                        else if (variable.Type == typeof(FloatList)) listType = StiListType.FloatList;
                        else if (variable.Type == typeof(DoubleList)) listType = StiListType.DoubleList;
                        else if (variable.Type == typeof(DecimalList)) listType = StiListType.DecimalList;
                        else if (variable.Type == typeof(GuidList)) listType = StiListType.GuidList;
                        else if (variable.Type == typeof(StringList)) listType = StiListType.StringList;
                        else if (variable.Type == typeof(ShortList)) listType = StiListType.ShortList;
                        else if (variable.Type == typeof(IntList)) listType = StiListType.IntList;
                        else if (variable.Type == typeof(LongList)) listType = StiListType.LongList;
                        else if (variable.Type == typeof(BoolList)) listType = StiListType.BoolList;
                        else isList = false;

						if (isList)
						{
                            resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.List.StiListButtonXControl(listType, variable);
						}
						else
						{
							// Plain values are matched by type with their nullable forms. float,
							// double and decimal share one control, and any type not listed falls
							// through to the long control.
							if (variable.Type == typeof(bool) || variable.Type == typeof(bool?)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Value.StiValueBoolItemControl(variable);
							else if (variable.Type == typeof(char) || variable.Type == typeof(char?)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Value.StiValueCharItemControl(variable);
							else if (variable.Type == typeof(TimeSpan) || variable.Type == typeof(TimeSpan?)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Value.StiValueTimeSpanItemControl(variable);
							else if (variable.Type == typeof(DateTime) || variable.Type == typeof(DateTime?)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Value.StiValueDateTimeItemControl(variable);
							else if (variable.Type == typeof(float) || variable.Type == typeof(double) || variable.Type == typeof(decimal) ||
							variable.Type == typeof(float?) || variable.Type == typeof(double?) || variable.Type == typeof(decimal?)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Value.StiValueDoubleItemControl(variable);
							else if (variable.Type == typeof(Guid) || variable.Type == typeof(Guid?)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Value.StiValueGuidItemControl(variable);
							else if (variable.Type == typeof(System.Drawing.Image) || variable.Type == typeof(System.Drawing.Bitmap)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Value.StiValueImageItemControl(variable, report);
							else if (variable.Type == typeof(string)) resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Value.StiValueStringItemControl(variable);
							else resultControl = new Stimulsoft.Report.Wpf.RequestFromUser.Value.StiValueLongItemControl(variable);
						}
					}

					// Only variables that received a control reach the layout and CheckVariables.
					if (resultControl != null)
					{
						sortVariables.Add(variable, resultControl);
                        sortedVariables.Add(variable);
						controlVariables.Add(variable.Name, resultControl);
					}
				}
			}
            
			// The first row takes the remaining height for the scrolling inputs; the second row is
			// fixed at 32 pixels for the two buttons.
			Grid grid = new Grid();
			RowDefinition row1 = new RowDefinition();
			RowDefinition row2 = new RowDefinition();
			row2.Height = new GridLength(32);			
			grid.RowDefinitions.Add(row1);
			grid.RowDefinitions.Add(row2);

            ScrollViewer scroll = new ScrollViewer();
            scroll.Focusable = false;

			Button btRefresh = new Button();
			btRefresh.SetValue(Grid.RowProperty, 1);
			btRefresh.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            btRefresh.MinWidth = 75;
			btRefresh.Height = 23;
			// IsDefault lets the Enter key trigger Submit.
			btRefresh.IsDefault = true;
            btRefresh.Padding = new Thickness(2, 0, 2, 0);
            btRefresh.Margin = new Thickness(4, 0, 4, 0);
			btRefresh.Content = StiLocalization.Get("Buttons", "Submit");
			btRefresh.Click += new RoutedEventHandler(btRefresh_Click);

			Button btReset = new Button();
			btReset.SetValue(Grid.RowProperty, 1);
			btReset.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            btReset.MinWidth = 75;
			btReset.Height = 23;
            btReset.Padding = new Thickness(2, 0, 2, 0);
			// Replace removes any '&' characters from the localized text before it is shown on the
			// button.
			btReset.Content = StiLocalization.Get("Wizards", "Reset").Replace("&", "");
			btReset.Click += new RoutedEventHandler(btReset_Click);

			grid.Children.Add(btReset);
			grid.Children.Add(btRefresh);
			// The ScrollViewer sets no row, so it stays in row 0 above the buttons.
			grid.Children.Add(scroll);

			panelDialogs.Children.Add(grid);

			// Horizontal orientation docks the panel at the top and uses two columns once there
			// are more than five inputs; any other orientation docks it on the left in a single
			// column.
			if (report.ParametersOrientation == StiOrientation.Horizontal)
			{
				if (sortVariables.Count > 5)
				{
					scroll.Content = PlaceComponentsOfTwoColumn(sortedVariables, sortVariables);
					panelDialogs.SetValue(DockPanel.DockProperty, Dock.Top);
				}
				else
				{
					scroll.Content = PlaceComponentsOfOneColumn(sortedVariables, sortVariables);
					panelDialogs.SetValue(DockPanel.DockProperty, Dock.Top);
				}
			}
			else
			{
				scroll.Content = PlaceComponentsOfOneColumn(sortedVariables, sortVariables);
				panelDialogs.SetValue(DockPanel.DockProperty, Dock.Left);
			}
		}

		/// <summary>
		/// Returns early when the panel has never been built. Each control is read through the
		/// interface that matches its kind, and a control that fits none of them leaves its
		/// variable unchanged.
		/// </summary>
		private void CheckVariables()
		{
			if (controlVariables == null) return;

			StiReport report = CurrentReport;
			foreach (string variableName in controlVariables.Keys)
			{
				// The variable is looked up by name in CurrentReport's dictionary, which can
				// differ from the report field used to build the controls.
				StiVariable variable = report.Dictionary.Variables[variableName];
				// Fields are looked up on the runtime report type, where parameter values are held
				// as fields; a report without such a field takes the value as the variable's value
				// while it runs.
				FieldInfo fi  = report.GetType().GetField(variableName);
			    // The same base-type test used when the controls were built decides which
			    // interface to try, so range controls are read through IStiRangeItemControl.
			    if (variable.Type.BaseType == typeof(Stimulsoft.Report.Range))
				{
                    Stimulsoft.Report.Wpf.RequestFromUser.Range.IStiRangeItemControl userControl = controlVariables[variableName] as Stimulsoft.Report.Wpf.RequestFromUser.Range.IStiRangeItemControl;
					if (userControl != null) 
						SetVariableValue(report, fi, variableName, userControl.Value);
				}
				else
				{
					Stimulsoft.Report.Wpf.RequestFromUser.List.StiListButtonXControl userControl = controlVariables[variableName] as Stimulsoft.Report.Wpf.RequestFromUser.List.StiListButtonXControl;
					if (userControl != null) 
						SetVariableValue(report, fi, variableName, userControl.GetResult());
					else
					{
						Stimulsoft.Report.Wpf.RequestFromUser.Value.IStiValueItemControl userControlV = controlVariables[variableName] as Stimulsoft.Report.Wpf.RequestFromUser.Value.IStiValueItemControl;
						if (userControlV != null)
							SetVariableValue(report, fi, variableName, userControlV.Value);
					}
				}
			}
		}

		/// <summary>
		/// A public field found by reflection receives the value directly; when there is none, the
		/// value goes through the report indexer under the variable name.
		/// </summary>
		private static void SetVariableValue(StiReport report, FieldInfo fi, string variableName, object value)
		{
			if (fi != null) fi.SetValue(report, value);
			else report[variableName] = value;
		}

		/// <summary>
		/// The panel is cleared before anything else, so IsParametersChecked stays false when no
		/// requested variable has a matching field.
		/// </summary>
		private void RefreshDialogs()
		{
			ClearDialogs();

			if (CurrentReport == null) return;

			foreach (StiVariable variable in report.Dictionary.Variables)
			{
				if (variable.RequestFromUser)
				{
				    // Fields are looked up on the compiled report when one exists, otherwise on
				    // the report itself.
				    StiReport compiledReport = this.report.CompiledReport != null ? this.report.CompiledReport : this.report;
					FieldInfo fi  = compiledReport.GetType().GetField(variable.Name);
					// The first match turns parameters on, makes the icon fully opaque, raises the
					// switch and returns, so this happens at most once per call.
					if (fi != null)
					{
						IsParametersEnabled = true;
						imageParameters.Opacity = 1;
						IsParametersChecked = true;
						OnParametersSwitch();
						return;
					}
				}
			}
		}

		private void ClearDialogs()
		{
			IsParametersChecked = false;
			panelDialogs.Children.Clear();
		}

        /// <summary>
        /// The grid has two auto-sized columns, with the label in column 0 and the control in
        /// column 1, and one auto-height row for each variable in list order.
        /// </summary>
        private Grid PlaceComponentsOfOneColumn(List<StiVariable> labels, Hashtable controls)
		{
            Grid panelControls = new Grid();

            ColumnDefinition col1 = new ColumnDefinition();
            ColumnDefinition col2 = new ColumnDefinition();
		    col1.Width = new GridLength(1, GridUnitType.Auto);
            col2.Width = new GridLength(1, GridUnitType.Auto);
            panelControls.ColumnDefinitions.Add(col1);
            panelControls.ColumnDefinitions.Add(col2);

            for (int index = 0; index < labels.Count; index++)
            {
                RowDefinition row = new RowDefinition();        
                row.Height = new GridLength(1, GridUnitType.Auto);                
                panelControls.RowDefinitions.Add(row);
            }

		    int rowNum = 0;
			foreach (StiVariable label in labels)
			{
				// The control is fetched with the variable object as key, so labels must hold the
				// same StiVariable instances used as keys in controls.
				UserControl d = controls[label] as UserControl;
			
				TextBlock d1 = GetNameVariable(label);
                d1.SetValue(Grid.RowProperty, rowNum);
				d.SetValue(Grid.RowProperty, rowNum);
				d.SetValue(Grid.ColumnProperty, 1);

			    panelControls.Children.Add(d1);
                panelControls.Children.Add(d);

				rowNum++;
			}		    
			
            // The right margin keeps the inputs off the edge of the scroll area.
            panelControls.Margin = new Thickness(0, 0, 5, 0);
            return panelControls;
		}

        private StackPanel PlaceComponentsOfTwoColumn(List<StiVariable> variables, Hashtable controls)
		{
			StackPanel mainpanel = new StackPanel();
			mainpanel.Orientation = Orientation.Horizontal;

			// The left column gets the larger half. For 7 inputs: 7 / 2 = 3, the remainder 1 adds
			// one, so rows 0-3 go left and the other 3 go right. controls.Count equals
			// variables.Count because both are filled together.
			int countMiddle = controls.Count / 2;
			if (controls.Count % 2 != 0) countMiddle++;

			Grid panelControls1 = new Grid();

            ColumnDefinition col11 = new ColumnDefinition();
            ColumnDefinition col12 = new ColumnDefinition();
            col11.Width = new GridLength(1, GridUnitType.Auto);
            col12.Width = new GridLength(1, GridUnitType.Auto);
            panelControls1.ColumnDefinitions.Add(col11);
            panelControls1.ColumnDefinitions.Add(col12);

			for (int index = 0; index < countMiddle; index++)
            {
                RowDefinition row = new RowDefinition();                
                row.Height = new GridLength(1, GridUnitType.Auto);
                panelControls1.RowDefinitions.Add(row);
            }

			int yLoc = 0;
			for (int index = 0; index < countMiddle; index++)
			{
				StiVariable label = variables[index];
				UserControl d = controls[label] as UserControl;

				TextBlock d1 = GetNameVariable(label);
				d1.SetValue(Grid.RowProperty, yLoc);
				d.SetValue(Grid.RowProperty, yLoc);
				d.SetValue(Grid.ColumnProperty, 1);

				panelControls1.Children.Add(d1);
				panelControls1.Children.Add(d);

				yLoc ++;
			}
			
			mainpanel.Children.Add(panelControls1);

            Grid panelControls2 = new Grid();

            ColumnDefinition col21 = new ColumnDefinition();
            ColumnDefinition col22 = new ColumnDefinition();
            col21.Width = new GridLength(1, GridUnitType.Auto);
            col22.Width = new GridLength(1, GridUnitType.Auto);
            panelControls2.ColumnDefinitions.Add(col21);
            panelControls2.ColumnDefinitions.Add(col22);
            // The 20-pixel left margin separates the second column of inputs from the first.
            panelControls2.Margin = new Thickness(20, 0, 0, 0);
            // The right grid numbers its rows from 0 again, taking variables from countMiddle to
            // the end.
            for (int index = countMiddle; index < variables.Count; index++)
            {
                RowDefinition row = new RowDefinition();                
                row.Height = new GridLength(1, GridUnitType.Auto);
                panelControls2.RowDefinitions.Add(row);
            }

			yLoc = 0;
			for (int index = countMiddle; index < variables.Count; index++)
			{
				StiVariable label = variables[index];
				UserControl d = controls[label] as UserControl;

				TextBlock d1 = GetNameVariable(label);
				d1.SetValue(Grid.RowProperty, yLoc);
				d.SetValue(Grid.RowProperty, yLoc);
				d.SetValue(Grid.ColumnProperty, 1);

				panelControls2.Children.Add(d1);
				panelControls2.Children.Add(d);

				yLoc ++;
			}

			mainpanel.Children.Add(panelControls2);

			return mainpanel;
		}

        /// <summary>
        /// Each call returns a new collection holding a single KeyGesture for the key; the overload
        /// below adds modifier keys.
        /// </summary>
        public static InputGestureCollection GetKeys(Key key)
        {
            return new InputGestureCollection() { new KeyGesture(key) };            
        }

        public static InputGestureCollection GetKeys(Key key, ModifierKeys modifierKeys)
        {
            return new InputGestureCollection() { new KeyGesture(key, modifierKeys) };
        }

        #endregion
    }
}
