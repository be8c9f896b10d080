/*
 * Turns dialog forms defined in a report into WPF windows, shows each one modally, and copies what
 * the user entered back into the report's controls. Render walks the report's pages and calls
 * RenderForm for each form whose start mode matches. RenderForm resets the lookup tables through
 * PrepareForm, builds the window through LoadForm, ConvertReportControlToForm and
 * ConvertDialogsToControls, and after ShowDialog returns it lets CloseForm copy values back
 * through FormToReportControl. Two hashtables link every report control to its WPF element and
 * back. WPF event handlers use them to find the report control to notify, and
 * OnReportControlUpdate uses them to push report-side property changes into the element. The
 * lockReportControlUpdate flag stops those pushes while values flow the other way.
 */
namespace Stimulsoft.Report.Dialogs
{
	public class StiWpfDialogsProvider : Stimulsoft.Report.Dialogs.StiDialogsProvider
	{
		#region Fields
		/// <summary>
		/// Maps each WPF element, and the window itself, to the report control or form it was built
		/// from, so every handler can look up its sender here. PrepareForm replaces it and
		/// DisposeForm clears it and sets it to null, which is why the handlers test it for null
		/// before any lookup.
		/// </summary>
		private System.Collections.Hashtable ControlToReport;

		/// <summary>
		/// Reverse of ControlToReport, keyed by report control. ConvertControlsToDialogs uses it to
		/// find the element whose state is copied back, and OnReportControlUpdate uses it to find
		/// the element that receives a property change.
		/// </summary>
		private System.Collections.Hashtable ReportToControl;

		/// <summary>
		/// Looked up by OnPositionChanged with the event sender as key. It is created, cleared and
		/// nulled together with the other two tables.
		/// </summary>
		private System.Collections.Hashtable ManagerToGridControl;

		/// <summary>
		/// The form currently being shown. LoadForm and RenderForm set it, and the change and focus
		/// handlers pass it to FormToReportControl. When DisposeForm has set it to null, those
		/// copy-back calls do nothing.
		/// </summary>
		private Stimulsoft.Report.Dialogs.StiForm formControl;

		/// <summary>
		/// While true, OnReportControlUpdate ignores every property change. The change and focus
		/// handlers set it around FormToReportControl, so values written into report controls are
		/// not pushed straight back into the elements they were read from.
		/// </summary>
		private bool lockReportControlUpdate;
		
		/// <summary>
		/// The window built by ConvertReportControlToForm. After ShowDialog, RenderForm reads its
		/// DialogResultValue to decide whether the remaining forms are shown.
		/// </summary>
		private Stimulsoft.Report.Dialogs.StiDialogWindow form;

		/// <summary>
		/// Report whose dictionary resolves every binding during conversion. Render sets it on
		/// entry and sets it back to null in its finally block, so a report passed to the
		/// constructor or to the Report property is dropped after one Render call.
		/// </summary>
		private Stimulsoft.Report.StiReport report;
		#endregion

		#region Methods.Events
		/// <summary>
		/// Forwards the event to the grid control mapped to the sender, if there is one, and then
		/// raises the provider-level EventFired whether or not a grid was found.
		/// </summary>
		private void OnPositionChanged(object sender, System.EventArgs e)
		{
			Stimulsoft.Report.Dialogs.StiGridControl gridControl = ManagerToGridControl[sender] as Stimulsoft.Report.Dialogs.StiGridControl;
			if (gridControl != null) gridControl.InvokePositionChanged(e);
            base.InvokeEventFired(sender, e);
		}

        /// <summary>
        /// Reached directly from Button.Click, and from OnMouseClick for every other element and
        /// for the window. The single table entry for the sender is tried both as a report control
        /// and as a form, and whichever cast succeeds receives the click.
        /// </summary>
        private void OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiReportControl reportControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiReportControl;
                Stimulsoft.Report.Dialogs.StiForm formControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiForm;

                if (reportControl != null)
                {
                    reportControl.InvokeClick(reportControl, e);
                    // Only real Button elements raise the provider-level button click. Other
                    // elements reach OnClick through OnMouseClick.
                    bool isButton = (sender is System.Windows.Controls.Button);
                    if (isButton) this.InvokeButtonClick(sender, e);
                }

                // This local hides the formControl field. It holds the form mapped to the sender,
                // which is set only when the sender is the window.
                if (formControl != null)
                {
                    formControl.InvokeClick(reportControl, e);
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as OnClick: the sender's entry is tried as a report control and as
        /// a form, and each match is told about the double click.
        /// </summary>
        private void OnDoubleClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiReportControl reportControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiReportControl;
                if (reportControl != null) reportControl.InvokeDoubleClick(reportControl, e);

                Stimulsoft.Report.Dialogs.StiForm formControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiForm;
                if (formControl != null) formControl.InvokeDoubleClick(reportControl, e);
            }
        }

        /// <summary>
        /// Attached to MouseDown. WPF counts presses in a quick sequence, so ClickCount is 2 only
        /// on the second press. A single press (1) or a triple press (3) raises nothing. The report
        /// receives fresh RoutedEventArgs, with no mouse data.
        /// </summary>
        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
                OnDoubleClick(sender, new System.Windows.RoutedEventArgs());
        }

        /// <summary>
        /// For non-button elements a mouse press counts as a click, and it is reported as a
        /// click.
        /// </summary>
        private void OnMouseClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            OnClick(sender, e);
        }

        /// <summary>
        /// Maps the WPF GotFocus of a converted element to the report control's Enter event.
        /// Senders that are not in the table are ignored.
        /// </summary>
        private void OnGotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiReportControl reportControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiReportControl;
                if (reportControl != null) reportControl.InvokeEnter(e);
            }
        }

        /// <summary>
        /// Before the report control's Leave event is raised, the whole form's current values are
        /// copied back, so a Leave handler sees what the user just typed. This copy runs even when
        /// the tables are gone; FormToReportControl itself skips a null form.
        /// </summary>
        private void OnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            lockReportControlUpdate = true;
            FormToReportControl(formControl);
            lockReportControlUpdate = false;

            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiReportControl reportControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiReportControl;
                if (reportControl != null) reportControl.InvokeLeave(e);
            }
        }

        /// <summary>
        /// WPF mouse data is not translated. The report always receives Windows Forms
        /// MouseEventArgs with no button, a click count of 1, position (0,0) and zero wheel delta,
        /// so its handlers cannot tell which button was pressed or where.
        /// </summary>
        private void OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiReportControl reportControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiReportControl;
                if (reportControl != null)
                {
                    System.Windows.Forms.MouseEventArgs em = new System.Windows.Forms.MouseEventArgs(
                        System.Windows.Forms.MouseButtons.None, 1, 0, 0, 0);
                    reportControl.InvokeMouseDown(em);
                }
            }
        }

        /// <summary>
        /// Same translation as OnMouseDown: the report control gets fixed MouseEventArgs with no
        /// button and position (0,0).
        /// </summary>
        private void OnMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiReportControl reportControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiReportControl;
                if (reportControl != null)
                {
                    System.Windows.Forms.MouseEventArgs em = new System.Windows.Forms.MouseEventArgs(
                        System.Windows.Forms.MouseButtons.None, 1, 0, 0, 0);
                    reportControl.InvokeMouseUp(em);
                }
            }
        }

        /// <summary>
        /// Raised for every mouse movement over the element. It forwards the same fixed,
        /// position-less MouseEventArgs, so the report is told only that the mouse moved.
        /// </summary>
        private void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {         
            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiReportControl reportControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiReportControl;
                if (reportControl != null)
                {
                    System.Windows.Forms.MouseEventArgs em = new System.Windows.Forms.MouseEventArgs(
                        System.Windows.Forms.MouseButtons.None, 1, 0, 0, 0);
                    reportControl.InvokeMouseMove(em);
                }
            }
        }

        /// <summary>
        /// Relays the window's Closed event to the form mapped to the window.
        /// </summary>
        private void OnClosedForm(object sender, System.EventArgs e)
        {
            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiForm formControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiForm;
                if (formControl != null) formControl.InvokeClosedForm(e);
            }
        }

        /// <summary>
        /// Passes the same CancelEventArgs through, so a report handler that sets Cancel to true
        /// keeps the WPF window open.
        /// </summary>
        private void OnClosingForm(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiForm formControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiForm;
                if (formControl != null) formControl.InvokeClosingForm(e);
            }
        }

        /// <summary>
        /// Relays a load event to the form mapped to the sender. LoadForm raises the form's load
        /// event directly rather than through this handler.
        /// </summary>
        private void OnLoadForm(object sender, System.EventArgs e)
        {
            if (ControlToReport != null)
            {
                Stimulsoft.Report.Dialogs.StiForm formControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiForm;
                if (formControl != null) formControl.InvokeLoadForm(e);
            }
        }

        /// <summary>
        /// Attached to both Checked and Unchecked, so it runs on every toggle. Checking one radio
        /// button can also raise Unchecked on another in its group, which gives a second
        /// notification. Values are copied back first, so the report handler reads the new state.
        /// </summary>
        private void OnCheckedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ControlToReport != null)
            {
                lockReportControlUpdate = true;
                FormToReportControl(formControl);
                lockReportControlUpdate = false;

                Stimulsoft.Report.Dialogs.StiCheckBoxControl checkBoxControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiCheckBoxControl;
                if (checkBoxControl != null) checkBoxControl.InvokeCheckedChanged(e);

                Stimulsoft.Report.Dialogs.StiRadioButtonControl radioButtonControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiRadioButtonControl;
                if (radioButtonControl != null) radioButtonControl.InvokeCheckedChanged(e);
                this.InvokeEventFired(sender, e);
            }
        }

        /// <summary>
        /// Shared by list boxes and combo boxes. The sender's single table entry is tested against
        /// each list-like type in turn, so only the matching report control is notified, and then
        /// EventFired is raised for the provider.
        /// </summary>
        private void OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (ControlToReport != null)
            {
                lockReportControlUpdate = true;
                FormToReportControl(formControl);
                lockReportControlUpdate = false;

                Stimulsoft.Report.Dialogs.StiListBoxControl listBoxControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiListBoxControl;
                if (listBoxControl != null) listBoxControl.InvokeSelectedIndexChanged(e);

                Stimulsoft.Report.Dialogs.StiCheckedListBoxControl checkedListBoxControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiCheckedListBoxControl;
                if (checkedListBoxControl != null) checkedListBoxControl.InvokeSelectedIndexChanged(e);

                Stimulsoft.Report.Dialogs.StiListViewControl listViewControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiListViewControl;
                if (listViewControl != null) listViewControl.InvokeSelectedIndexChanged(e);
				
				Stimulsoft.Report.Dialogs.StiComboBoxControl comboBoxControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiComboBoxControl;
                if (comboBoxControl != null) comboBoxControl.InvokeSelectedIndexChanged(e);

                this.InvokeEventFired(sender, e);
            }

        }

        /// <summary>
        /// Shared by the numeric up-down and the date picker, and also reached through
        /// OnSelectedDateChanged. The form is copied back before the report's ValueChanged fires,
        /// so the handler reads the new value from the report control.
        /// </summary>
        private void OnValueChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ControlToReport != null)
            {
                lockReportControlUpdate = true;
                FormToReportControl(formControl);
                lockReportControlUpdate = false;

                Stimulsoft.Report.Dialogs.StiDateTimePickerControl dateTimePickerControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiDateTimePickerControl;
                if (dateTimePickerControl != null) dateTimePickerControl.InvokeValueChanged(e);

                Stimulsoft.Report.Dialogs.StiNumericUpDownControl numericUpDownControl = ControlToReport[sender] as Stimulsoft.Report.Dialogs.StiNumericUpDownControl;
                if (numericUpDownControl != null) numericUpDownControl.InvokeValueChanged(e);

                this.InvokeEventFired(sender, e);
            }
        }

        /// <summary>
        /// The picker's own date arguments are replaced by plain RoutedEventArgs. Report handlers
        /// therefore get no date in the event and read it from the report control, which
        /// OnValueChanged has already updated.
        /// </summary>
        private void OnSelectedDateChanged(object sender, Stimulsoft.Report.Wpf.ControlsV2.DateSelectedChangedRoutedEventArgs e)
        {
            OnValueChanged(sender, new System.Windows.RoutedEventArgs());
        }



		#endregion

		#region Methods.Convert Report -> Window
		/// <summary>
		/// Setup shared by every converted element. A TagValueBinding is resolved first, so the
		/// element's Tag receives the bound value. Location and Size are copied one to one into WPF
		/// units, so a control designed at (10,20) with size 100x25 becomes Canvas.Left 10,
		/// Canvas.Top 20, Width 100, Height 25. The focus and mouse handlers are attached last,
		/// after InvokeEvents has run.
		/// </summary>
		protected virtual void ConvertReportControlToControl(System.Windows.FrameworkElement control, StiReportControl reportControl)
		{
			if (reportControl.TagValueBinding.Length > 0)
			{
                reportControl.TagValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, reportControl.TagValueBinding);
			}
			// Canvas attached properties are used because every container built here holds its
			// children in a Canvas. The integer coordinates are widened to double.
			control.SetValue(System.Windows.Controls.Canvas.LeftProperty, (double)reportControl.Location.X);
			control.SetValue(System.Windows.Controls.Canvas.TopProperty, (double)reportControl.Location.Y);
			control.Width = reportControl.Size.Width;
			control.Height = reportControl.Size.Height;
			control.Tag = reportControl.TagValue;
			control.IsEnabled = reportControl.Enabled;
            // Hidden controls become Collapsed. Inside a Canvas this only hides the element,
            // because siblings are placed by coordinates, not by flow.
            control.Visibility = reportControl.Visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            reportControl.InvokeEvents();
            // ToolTipValue is read after InvokeEvents, so the tooltip reflects any value present
            // on the report control at that point.
            control.ToolTip = reportControl.ToolTipValue;
            control.GotFocus += new System.Windows.RoutedEventHandler(OnGotFocus);
            control.LostFocus += new System.Windows.RoutedEventHandler(OnLostFocus);
            control.MouseDown += new System.Windows.Input.MouseButtonEventHandler(OnMouseDown);
            control.MouseUp += new System.Windows.Input.MouseButtonEventHandler(OnMouseUp);
            control.MouseMove += new System.Windows.Input.MouseEventHandler(OnMouseMove);
            if (control is System.Windows.Controls.Button)
            {
                (control as System.Windows.Controls.Button).Click += new System.Windows.RoutedEventHandler(OnClick);
            }
            else
            {
                // Non-button elements get OnMouseClick, which reports a click. Buttons
                // instead use Click, which fires after the mouse is released.
                control.MouseDown += new System.Windows.Input.MouseButtonEventHandler(OnMouseClick);
            }
            // Every element, buttons included, also gets the double-click check on each mouse
            // press.
            control.MouseDown += new System.Windows.Input.MouseButtonEventHandler(OnMouseDoubleClick);
		}

		/// <summary>
		/// The DockingPanel's content must stay a Canvas, because ConvertDialogsToControls casts
		/// DockingPanel.Content to Canvas when it adds the panel's children. ControlWpf is assigned
		/// before the common setup, so the report control already points at its element.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToPanel(StiPanelControl panelControl)
		{
			Stimulsoft.Report.Wpf.DockingPanel panel = new Stimulsoft.Report.Wpf.DockingPanel();
			panelControl.ControlWpf = panel;
			panel.Content = new System.Windows.Controls.Canvas();
		    this.ConvertReportControlToControl(panel, panelControl);
			return panel;
		}

		/// <summary>
		/// The text binding is resolved after the common setup and written into the report control
		/// first, so the report and the box hold the same text. A null result keeps the designed
		/// text. Any other result goes through ToString, so the number 42 shows as "42".
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToTextBox(StiTextBoxControl textBoxControl)
		{
			System.Windows.Controls.TextBox textBox = new System.Windows.Controls.TextBox();
            textBoxControl.ControlWpf = textBox;
            this.ConvertReportControlToControl(textBox, textBoxControl);
			if (textBoxControl.TextBinding.Length > 0)
			{
                var value = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, textBoxControl.TextBinding);
                if (value != null) textBoxControl.Text = value.ToString();
			}			
			
			textBox.MaxLength = textBoxControl.MaxLength;
			textBox.Text = textBoxControl.Text;
			textBox.AcceptsReturn = textBoxControl.AcceptsReturn;
			textBox.AcceptsTab = textBoxControl.AcceptsTab;
		    return textBox;
		}

        /// <summary>
        /// RTF is loaded from the report control through the helper, and no data binding is
        /// applied. ConvertRichTextBoxToReportControl reads it back with the matching GetRtf.
        /// </summary>
        protected virtual System.Windows.FrameworkElement ConvertReportControlToRichTextBox(StiRichTextBoxControl textBoxControl)
        {
            System.Windows.Controls.RichTextBox richTextBox = new System.Windows.Controls.RichTextBox();
            textBoxControl.ControlWpf = richTextBox;
            this.ConvertReportControlToControl(richTextBox, textBoxControl);
            Stimulsoft.Report.Wpf.StiRtfHelper.SetRtf(richTextBox, textBoxControl.RtfText); 
            return richTextBox;
        }

		/// <summary>
		/// The Tag that the common setup filled with TagValue is replaced by the button's
		/// DialogResult. ConvertButtonToReportControl later unboxes it back, and the shared
		/// copy-back step also stores that DialogResult in the report control's TagValue.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToButton(StiButtonControl buttonControl)
		{
			System.Windows.Controls.Button button = new System.Windows.Controls.Button();
            buttonControl.ControlWpf = button;
            this.ConvertReportControlToControl(button, buttonControl);
			button.Tag = buttonControl.DialogResult;
			// Only OK buttons set DialogResultValue to true. Other results leave it unchanged.
			// RenderForm reads this value after ShowDialog, and false stops the remaining forms.
			if (buttonControl.DialogResult == System.Windows.Forms.DialogResult.OK) 
                button.Click += (p, e) => { form.DialogResultValue = true; };
			button.IsDefault = buttonControl.Default;
			button.IsCancel = buttonControl.Cancel;

			#region FormatImage
			// With an image, the button shows the bitmap followed by the caption in a horizontal
			// row. Without one, it shows the caption alone.
			if (buttonControl.Image != null)
			{
				System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
				panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
				if (buttonControl.Image != null) panel.Children.Add(Stimulsoft.Report.Wpf.StiImageHelper.GetPixelBitmapFromImage(buttonControl.Image));
				System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
				textBlock.Text = buttonControl.Text;
				panel.Children.Add(textBlock);
				button.Content = panel;
			}
			else
			{
				System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
				textBlock.Text = buttonControl.Text;
				button.Content = textBlock;
			}
			#endregion

			return button;
		}

		/// <summary>
		/// A bound Checked value is used only when the binding yields a real bool. A null result,
		/// or a string such as "true", leaves the designed state. The handlers are attached after
		/// IsChecked is assigned, so this initial state raises no OnCheckedChanged.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToCheckBox(StiCheckBoxControl checkBoxControl)
		{
			System.Windows.Controls.CheckBox checkBox = new System.Windows.Controls.CheckBox();
            checkBoxControl.ControlWpf = checkBox;
			this.ConvertReportControlToControl(checkBox, checkBoxControl);
			if (checkBoxControl.CheckedBinding.Length > 0)
			{
                var boolValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, checkBoxControl.CheckedBinding);
                if (boolValue is bool) checkBoxControl.Checked = (bool)boolValue;
			}
			if (checkBoxControl.TextBinding.Length > 0)
			{
                var textValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, checkBoxControl.TextBinding);
                if (textValue != null) checkBoxControl.Text = textValue.ToString();
			}

			checkBox.IsChecked = checkBoxControl.Checked;
			checkBox.Content = checkBoxControl.Text;
			checkBox.Unchecked += new System.Windows.RoutedEventHandler(OnCheckedChanged);
			checkBox.Checked += new System.Windows.RoutedEventHandler(OnCheckedChanged);

			return checkBox;
		}

		/// <summary>
		/// Follows the check box conversion exactly: bool-only Checked binding, ToString text
		/// binding, and handlers attached after the initial state.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToRadioButton(StiRadioButtonControl radioButtonControl)
		{
			System.Windows.Controls.RadioButton radioButton = new System.Windows.Controls.RadioButton();
            radioButtonControl.ControlWpf = radioButton;
			this.ConvertReportControlToControl(radioButton, radioButtonControl);
			if (radioButtonControl.CheckedBinding.Length > 0)
			{
                var boolValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, radioButtonControl.CheckedBinding);
                if (boolValue is bool) radioButtonControl.Checked = (bool)boolValue;
			}
			if (radioButtonControl.TextBinding.Length > 0)
			{
                var textValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, radioButtonControl.TextBinding);
                if (textValue != null) radioButtonControl.Text = textValue.ToString();
			}

			radioButton.IsChecked = radioButtonControl.Checked;
			radioButton.Content = radioButtonControl.Text;
			radioButton.Unchecked += new System.Windows.RoutedEventHandler(OnCheckedChanged);
			radioButton.Checked += new System.Windows.RoutedEventHandler(OnCheckedChanged);

			return radioButton;
		}

		/// <summary>
		/// Margin and padding are set to zero, so the text starts at the label's designed edge
		/// instead of being inset by the WPF default padding.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToLabel(StiLabelControl labelControl)
		{
			System.Windows.Controls.Label label = new System.Windows.Controls.Label();
		    label.Margin = new System.Windows.Thickness(0);
            label.Padding = new System.Windows.Thickness(0);
            labelControl.ControlWpf = label;
			this.ConvertReportControlToControl(label, labelControl);
			if (labelControl.TextBinding.Length > 0)
			{
                var textValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, labelControl.TextBinding);
                if (textValue != null) labelControl.Text = textValue.ToString();
			}

			// Each of the nine ContentAlignment values splits into a horizontal and a vertical WPF
			// alignment. For example, BottomCenter becomes Center and Bottom. Any other value
			// keeps the label's default alignment.
			switch (labelControl.TextAlign)
			{
				case System.Drawing.ContentAlignment.TopLeft:
					label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
					label.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
					break;

				case System.Drawing.ContentAlignment.TopCenter:
					label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
					label.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
					break;

				case System.Drawing.ContentAlignment.TopRight:
					label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
					label.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
					break;

				case System.Drawing.ContentAlignment.MiddleLeft:
					label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
					label.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
					break;

				case System.Drawing.ContentAlignment.MiddleCenter:
					label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
					label.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
					break;

				case System.Drawing.ContentAlignment.MiddleRight:
					label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
					label.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
					break;

				case System.Drawing.ContentAlignment.BottomLeft:
					label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
					label.VerticalContentAlignment = System.Windows.VerticalAlignment.Bottom;
					break;

				case System.Drawing.ContentAlignment.BottomCenter:
					label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
					label.VerticalContentAlignment = System.Windows.VerticalAlignment.Bottom;
					break;

				case System.Drawing.ContentAlignment.BottomRight:
					label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
					label.VerticalContentAlignment = System.Windows.VerticalAlignment.Bottom;
					break;
			}

			label.Content = labelControl.Text;

			return label;
		}

		/// <summary>
		/// Returns null. ConvertDialogsToControls throws NotSupportedException for grid controls
		/// instead of calling this.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToGrid(StiGridControl gridControl)
		{
            return null;
		}

		/// <summary>
		/// The picture is wrapped in a Grid. The Grid receives the position, size and handlers,
		/// while ControlWpf points to the inner Image. Stretch.None shows the bitmap at its natural
		/// size instead of scaling it to the box. A missing picture yields an empty Image.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToPictureBox(StiPictureBoxControl pictureBoxControl)
		{
            System.Windows.Controls.Image image = null;

			if (pictureBoxControl.Image != null)
			{
			    image = Stimulsoft.Report.Wpf.StiImageHelper.GetPixelBitmapFromImage(pictureBoxControl.Image);
			}
			else
			{
                image = new System.Windows.Controls.Image();
			}

		    image.Stretch = System.Windows.Media.Stretch.None;
		    System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
		    grid.Children.Add(image);
		    pictureBoxControl.ControlWpf = image;
            this.ConvertReportControlToControl(grid, pictureBoxControl);
            return grid;
		}

		/// <summary>
		/// The caption comes from the text binding when it resolves to a non-null value. Children
		/// are placed in the inner Canvas, whose negative margin moves its origin 5 units left and
		/// 16 up. A child at (5,16) therefore lands at the top-left corner of the content area.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToGroupBox(StiGroupBoxControl groupBoxControl)
		{
			System.Windows.Controls.GroupBox groupBox = new System.Windows.Controls.GroupBox();
            groupBoxControl.ControlWpf = groupBox;
            this.ConvertReportControlToControl(groupBox, groupBoxControl);
			if (groupBoxControl.TextBinding.Length > 0)
			{
                var textValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, groupBoxControl.TextBinding);
                if (textValue != null) groupBoxControl.Text = textValue.ToString();
			}
			groupBox.Header = groupBoxControl.Text;
		    System.Windows.Controls.Canvas panel = new System.Windows.Controls.Canvas();
		    panel.Margin = new System.Windows.Thickness(-5, -16, 0, 0);
		    groupBox.Content = panel;
		    return groupBox;
		}

		/// <summary>
		/// Items are set in this order: designed or bound items, then the first item as the default
		/// selection, then the SelectedItem binding, then the SelectedValue binding. Each later
		/// step overrides the earlier ones. SelectionChanged is attached only at the end, so none
		/// of these preselections raises OnSelectionChanged.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToListBox(StiListBoxControl listBoxControl)
		{
			System.Windows.Controls.ListBox listBox = new System.Windows.Controls.ListBox();
            listBoxControl.ControlWpf = listBox;
			this.ConvertReportControlToControl(listBox, listBoxControl);
			if (listBoxControl.ItemsBinding.Length > 0)
            {
                object[] objects = Stimulsoft.Report.Dictionary.StiDataColumn.GetDatasFromDataColumn(report.Dictionary, listBoxControl.ItemsBinding);
			    // Array.Sort uses the default comparer. Items that cannot be compared with each
			    // other, such as a mix of numbers and strings, make it throw
			    // InvalidOperationException.
			    if (listBoxControl.Sorted) System.Array.Sort(objects);
			    // Bound items replace the designed items in the report control, so the report and
			    // the list box hold the same objects.
			    listBoxControl.Items.ClearCore();
			    listBoxControl.Items.AddRangeCore(objects);
			}
			foreach (object obj in listBoxControl.Items) listBox.Items.Add(obj);
            // The chained assignment selects the first item in both the element and the report
            // control. An empty list leaves both selections untouched.
            if (listBox.Items.Count > 0) listBox.SelectedItem = listBoxControl.SelectedItem = listBox.Items[0];

			if (listBoxControl.SelectedItemBinding.Length > 0)
			{
                object selectedItem = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, listBoxControl.SelectedItemBinding);
                // A bound SelectedItem replaces the first-item default, even when the binding
                // returns null.
                listBox.SelectedItem = listBoxControl.SelectedItem = selectedItem;
			}
			if (listBoxControl.SelectedValueBinding.Length > 0)
			{
                object value = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, listBoxControl.SelectedValueBinding);
                listBox.SelectedValue = listBoxControl.SelectedValue = value;
			}

			// MultiExtended maps to Extended. MultiSimple, One and None all map to Single.
			switch (listBoxControl.SelectionMode)
			{
				case System.Windows.Forms.SelectionMode.MultiExtended:
                    listBox.SelectionMode = System.Windows.Controls.SelectionMode.Extended;
					break;

				case System.Windows.Forms.SelectionMode.MultiSimple:
                    listBox.SelectionMode = System.Windows.Controls.SelectionMode.Single;
					break;

				default:
                    listBox.SelectionMode = System.Windows.Controls.SelectionMode.Single;
					break;
			}
            listBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnSelectionChanged);
		    return listBox;
		}
		
		/// <summary>
		/// Builds a bare tree view with only the common setup. ConvertDialogsToControls throws
		/// NotSupportedException for tree views instead of calling this.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToTreeView(StiTreeViewControl treeViewControl)
		{
			System.Windows.Controls.TreeView treeView = new System.Windows.Controls.TreeView();
            treeViewControl.ControlWpf = treeView;
            this.ConvertReportControlToControl(treeView, treeViewControl);
            return treeView;
		}

		/// <summary>
		/// Builds a bare list view with only the common setup. ConvertDialogsToControls throws
		/// NotSupportedException for list views instead of calling this.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToListView(StiListViewControl listViewControl)
		{
            System.Windows.Controls.ListView listView = new System.Windows.Controls.ListView();
			listViewControl.ControlWpf = listView;
			this.ConvertReportControlToControl(listView, listViewControl);
			return listView;
		}

		/// <summary>
		/// Builds a plain list box from the checked-list-box definition, with the same binding
		/// order as ConvertReportControlToListBox. ConvertDialogsToControls throws
		/// NotSupportedException for this type instead of calling it.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToCheckedListBox(StiCheckedListBoxControl checkedListBoxControl)
		{            
            
            System.Windows.Controls.ListBox listBox = new System.Windows.Controls.ListBox();
			checkedListBoxControl.ControlWpf = listBox;
			this.ConvertReportControlToControl(listBox, checkedListBoxControl);
            switch (checkedListBoxControl.SelectionMode)
			{
				case System.Windows.Forms.SelectionMode.MultiExtended:
                    listBox.SelectionMode = System.Windows.Controls.SelectionMode.Extended;
					break;

				case System.Windows.Forms.SelectionMode.MultiSimple:
                    listBox.SelectionMode = System.Windows.Controls.SelectionMode.Single;
					break;

				default:
                    listBox.SelectionMode = System.Windows.Controls.SelectionMode.Single;
					break;
			}
			if (checkedListBoxControl.ItemsBinding.Length > 0)
            {
                object[] objects = Stimulsoft.Report.Dictionary.StiDataColumn.GetDatasFromDataColumn(report.Dictionary, checkedListBoxControl.ItemsBinding);
			    if (checkedListBoxControl.Sorted) System.Array.Sort(objects);
			    checkedListBoxControl.Items.ClearCore();
			    checkedListBoxControl.Items.AddRangeCore(objects);
			}
            int index = 0;
			foreach (object obj in checkedListBoxControl.Items)
			{
                System.Windows.Controls.CheckBox cb = new System.Windows.Controls.CheckBox();
                cb.IsChecked = true;
                cb.Content = obj.ToString();
                cb.Tag = obj;
                listBox.Items.Add(obj);
                index++;
			}
            if (listBox.Items.Count > 0) listBox.SelectedItem = checkedListBoxControl.SelectedItem = listBox.Items[0];

			if (checkedListBoxControl.SelectedItemBinding.Length > 0)
			{
                object selectedItem = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, checkedListBoxControl.SelectedItemBinding);
                listBox.SelectedItem = checkedListBoxControl.SelectedItem = selectedItem;
            }
			if (checkedListBoxControl.SelectedValueBinding.Length > 0)
			{
                object value = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, checkedListBoxControl.SelectedValueBinding);
                listBox.SelectedValue = checkedListBoxControl.SelectedValue = value;
			}

            return listBox;
		}

		/// <summary>
		/// Items, the first-item default, TextBinding, the SelectedItem binding and the
		/// SelectedValue binding are applied in that order, each overriding the one before. Text is
		/// written to the box only at the end, after the selection, and only when it is non-empty.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToComboBox(StiComboBoxControl comboBoxControl)
		{
			System.Windows.Controls.ComboBox comboBox = new System.Windows.Controls.ComboBox();
            comboBoxControl.ControlWpf = comboBox;
			this.ConvertReportControlToControl(comboBox, comboBoxControl);
			if (comboBoxControl.ItemsBinding.Length > 0)
            {
                object[] objects = Stimulsoft.Report.Dictionary.StiDataColumn.GetDatasFromDataColumn(report.Dictionary, comboBoxControl.ItemsBinding);
			    if (comboBoxControl.Sorted) System.Array.Sort(objects);
			    comboBoxControl.Items.ClearCore();
			    comboBoxControl.Items.AddRangeCore(objects);
			}
			foreach (object obj in comboBoxControl.Items) comboBox.Items.Add(obj);
            if (comboBox.Items.Count > 0) comboBox.SelectedItem = comboBoxControl.SelectedItem = comboBox.Items[0];

			if (comboBoxControl.TextBinding.Length > 0)
			{
                object textValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, comboBoxControl.TextBinding);
                if (textValue != null) comboBoxControl.Text = textValue.ToString();
			}
			if (comboBoxControl.SelectedItemBinding.Length > 0)
            {
                object selectedItem = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, comboBoxControl.SelectedItemBinding);
                comboBox.SelectedItem = comboBoxControl.SelectedItem = selectedItem;
            }
			if (comboBoxControl.SelectedValueBinding.Length > 0)
			{
                object value = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, comboBoxControl.SelectedValueBinding);
                comboBox.SelectedValue = comboBoxControl.SelectedValue = value;
			}

            // Simple and DropDown both become an editable box that accepts typed text.
            // DropDownList allows picking only. Any other value keeps the WPF default.
            switch (comboBoxControl.DropDownStyle)
            {
                case System.Windows.Forms.ComboBoxStyle.Simple:
                case System.Windows.Forms.ComboBoxStyle.DropDown:
                    comboBox.IsEditable = true;
                    break;
                case System.Windows.Forms.ComboBoxStyle.DropDownList:
                    comboBox.IsEditable = false;
                    break;
            }
            // An empty report text is not written, so the box keeps the text of the item selected
            // above.
            if (!string.IsNullOrEmpty(comboBoxControl.Text)) comboBox.Text = comboBoxControl.Text;
			comboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnSelectionChanged);

		    return comboBox;
		}

		/// <summary>
		/// Returns null. ConvertDialogsToControls throws NotSupportedException for look-up boxes
		/// instead of calling this.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToLookUpBox(StiLookUpBoxControl lookUpBoxControl)
		{
            return null; 
		}

		/// <summary>
		/// Each binding applies only when it yields a boxed int, so a long or decimal result leaves
		/// the designed value. If the report control's properties are not int, the casts truncate
		/// toward zero: 2.7 becomes 2.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToNumericUpDown(StiNumericUpDownControl numericUpDownControl)
		{
			Stimulsoft.Report.Wpf.ControlsV2.IntUpDown numericUpDown = new Stimulsoft.Report.Wpf.ControlsV2.IntUpDown();
            numericUpDownControl.ControlWpf = numericUpDown;
            this.ConvertReportControlToControl(numericUpDown, numericUpDownControl);
			if (numericUpDownControl.ValueBinding.Length > 0)
			{
                var intValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, numericUpDownControl.ValueBinding);
                if (intValue is int) numericUpDownControl.Value = (int)intValue;
			}
			if (numericUpDownControl.MaximumBinding.Length > 0)
			{
                var intValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, numericUpDownControl.MaximumBinding);
                if (intValue is int) numericUpDownControl.Maximum = (int)intValue;
			}
			if (numericUpDownControl.MinimumBinding.Length > 0)
			{
                var intValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, numericUpDownControl.MinimumBinding);
                if (intValue is int) numericUpDownControl.Minimum = (int)intValue;
			}

			numericUpDown.Minimum = (int)numericUpDownControl.Minimum;
			numericUpDown.Maximum = (int)numericUpDownControl.Maximum;
			numericUpDown.Value = (int)numericUpDownControl.Value;
			// ValueChanged is attached after Minimum, Maximum and Value are set, so this initial
			// assignment does not run OnValueChanged.
			numericUpDown.ValueChanged += new System.Windows.RoutedEventHandler(OnValueChanged); 
		    return numericUpDown;
		}

		/// <summary>
		/// The value comes from TagValueBinding, the same binding the common setup has already
		/// resolved into TagValue. Only DateTime results are accepted. When Today is set, the
		/// current local time replaces any bound or designed value. The limits and the value are
		/// copied into the picker before its change handler is attached.
		/// </summary>
		protected virtual System.Windows.FrameworkElement ConvertReportControlToDateTimePicker(StiDateTimePickerControl dateTimePickerControl)
		{
			Stimulsoft.Report.Wpf.RequestFromUser.DatePicker dateTimePicker = new Stimulsoft.Report.Wpf.RequestFromUser.DatePicker();
            dateTimePickerControl.ControlWpf = dateTimePicker;
            this.ConvertReportControlToControl(dateTimePicker, dateTimePickerControl);
			if (dateTimePickerControl.TagValueBinding.Length > 0)
			{
                var dateValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, dateTimePickerControl.TagValueBinding);
                if (dateValue is System.DateTime) dateTimePickerControl.Value = (System.DateTime)dateValue;
			}
			if (dateTimePickerControl.MaxDateBinding.Length > 0)
			{
                var dateValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, dateTimePickerControl.MaxDateBinding);
                if (dateValue is System.DateTime) dateTimePickerControl.MaxDate = (System.DateTime)dateValue;
			}
			if (dateTimePickerControl.MinDateBinding.Length > 0)
			{
                var dateValue = Stimulsoft.Report.Dictionary.StiDataColumn.GetDataFromDataColumn(report.Dictionary, dateTimePickerControl.MinDateBinding);
                if (dateValue is System.DateTime) dateTimePickerControl.MinDate = (System.DateTime)dateValue;
			}
			if (dateTimePickerControl.Today)
			{
				dateTimePickerControl.Value = System.DateTime.Now;
			}
			
			dateTimePicker.MaxDate = dateTimePickerControl.MaxDate;
			dateTimePicker.MinDate = dateTimePickerControl.MinDate;
			dateTimePicker.CurrentlySelectedDate = dateTimePickerControl.Value;
            dateTimePicker.SelectedDateChanged += new Stimulsoft.Report.Wpf.ControlsV2.DateSelectedChangedEventHandler(OnSelectedDateChanged);
		    return dateTimePicker;
		}
		
		/// <summary>
		/// Builds the element for one report control, adds it to the parent's Canvas, records it in
		/// both tables and then recurses into the control's children. The type tests are separate
		/// ifs, not an else chain, so a type that passed two tests would have the last matching
		/// converter decide the element. Unsupported types throw NotSupportedException, which
		/// RenderForm catches and shows before returning false.
		/// </summary>
		protected virtual void ConvertDialogsToControls(System.Windows.FrameworkElement parentControl, Stimulsoft.Report.Dialogs.StiReportControl control, int tabIndex)
		{
	        System.Windows.FrameworkElement ctrl = null;
			if (control is Stimulsoft.Report.Dialogs.StiPanelControl)
			{
			    ctrl = ConvertReportControlToPanel(control as Stimulsoft.Report.Dialogs.StiPanelControl);
            }
			if (control is Stimulsoft.Report.Dialogs.StiTextBoxControl) 
			{
			    ctrl = ConvertReportControlToTextBox(control as Stimulsoft.Report.Dialogs.StiTextBoxControl);
			}
			if (control is Stimulsoft.Report.Dialogs.StiRichTextBoxControl) 
			{
			    ctrl = ConvertReportControlToRichTextBox(control as Stimulsoft.Report.Dialogs.StiRichTextBoxControl);
			}
			if (control is Stimulsoft.Report.Dialogs.StiButtonControl) 
			{
			    ctrl = ConvertReportControlToButton(control as Stimulsoft.Report.Dialogs.StiButtonControl);
			}
			if (control is Stimulsoft.Report.Dialogs.StiCheckBoxControl)
			{
                ctrl = ConvertReportControlToCheckBox(control as Stimulsoft.Report.Dialogs.StiCheckBoxControl);
            }
			if (control is Stimulsoft.Report.Dialogs.StiRadioButtonControl)
			{
                ctrl = ConvertReportControlToRadioButton(control as Stimulsoft.Report.Dialogs.StiRadioButtonControl);
            }
			if (control is Stimulsoft.Report.Dialogs.StiLabelControl)
			{
                ctrl = ConvertReportControlToLabel(control as Stimulsoft.Report.Dialogs.StiLabelControl);
			}
			if (control is Stimulsoft.Report.Dialogs.StiGridControl)
			{
                throw new System.NotSupportedException("Control 'StiGridControl' is not supported in WPF forms!");
			}
			if (control is Stimulsoft.Report.Dialogs.StiPictureBoxControl) 
			{
                ctrl = ConvertReportControlToPictureBox(control as Stimulsoft.Report.Dialogs.StiPictureBoxControl);
			}
			if (control is Stimulsoft.Report.Dialogs.StiGroupBoxControl) 
			{
                ctrl = ConvertReportControlToGroupBox(control as Stimulsoft.Report.Dialogs.StiGroupBoxControl);
			}
			if (control is Stimulsoft.Report.Dialogs.StiListBoxControl)
			{
                ctrl = ConvertReportControlToListBox(control as Stimulsoft.Report.Dialogs.StiListBoxControl);
			}
			if (control is Stimulsoft.Report.Dialogs.StiTreeViewControl) 
			{
                throw new System.NotSupportedException("Control 'StiTreeViewControl' is not supported in WPF forms!");
			}
			if (control is Stimulsoft.Report.Dialogs.StiListViewControl) 
			{
                throw new System.NotSupportedException("Control 'StiListViewControl' is not supported in WPF forms!");
			}
			if (control is Stimulsoft.Report.Dialogs.StiCheckedListBoxControl)
			{
                throw new System.NotSupportedException("Control 'StiCheckedListBoxControl' is not supported in WPF forms!");
			}
			if (control is Stimulsoft.Report.Dialogs.StiLookUpBoxControl)
			{
                throw new System.NotSupportedException("Control 'StiLookUpBoxControl' is not supported in WPF forms!");
			}
			if (control is Stimulsoft.Report.Dialogs.StiComboBoxControl)
			{
                ctrl = ConvertReportControlToComboBox(control as Stimulsoft.Report.Dialogs.StiComboBoxControl);
			}
			if (control is Stimulsoft.Report.Dialogs.StiNumericUpDownControl)
			{
                ctrl = ConvertReportControlToNumericUpDown(control as Stimulsoft.Report.Dialogs.StiNumericUpDownControl);
			}
			if (control is Stimulsoft.Report.Dialogs.StiDateTimePickerControl)
			{
                ctrl = ConvertReportControlToDateTimePicker(control as Stimulsoft.Report.Dialogs.StiDateTimePickerControl);
            }

            // Each container type stores a Canvas as its content, and the matching converter
            // created it. A parent of any other type, such as the Grid built for a picture box,
            // receives nothing.
            if (parentControl is System.Windows.Window)
			{
                ((System.Windows.Controls.Canvas)(((System.Windows.Window)parentControl).Content)).Children.Add(ctrl);
			}
			else if (parentControl is Stimulsoft.Report.Wpf.DockingPanel)
			{
                ((System.Windows.Controls.Canvas)(((Stimulsoft.Report.Wpf.DockingPanel)parentControl).Content)).Children.Add(ctrl);
			}
			else if (parentControl is System.Windows.Controls.GroupBox)
			{
                ((System.Windows.Controls.Canvas)(((System.Windows.Controls.GroupBox)parentControl).Content)).Children.Add(ctrl);
			}

			// Both directions are recorded before the children are converted, so a child's
			// handlers and ConvertControlsToDialogs can find the parent.
			ReportToControl[control] = ctrl;
			ControlToReport[ctrl] = control;


			// Children are added from the last index to the first. A Canvas draws later children
			// over earlier ones, so component 0 ends up on top. For example, components A, B, C
			// are added as C, B, A, and A is drawn over the others.
			if (control.IsReportContainer)
			{
				for (int i = control.Components.Count - 1; i >= 0; i--)
				{
                    Stimulsoft.Report.Dialogs.StiReportControl rctrl = control.Components[i] as Stimulsoft.Report.Dialogs.StiReportControl;
                    ConvertDialogsToControls(ctrl, rctrl, i);
				}
			}
		}

		/// <summary>
		/// Creates the window, copies its geometry, state and start position, attaches the close
		/// and mouse handlers, gives it a root Canvas and converts every top-level component into
		/// it. The form's own Location is used only when the start position falls back to Manual.
		/// </summary>
		protected virtual void ConvertReportControlToForm(Stimulsoft.Report.Dialogs.StiForm formControl)
		{
			this.form = new Stimulsoft.Report.Dialogs.StiDialogWindow();
			formControl.ControlWpf = form;

			form.ShowInTaskbar = false;
			form.Left = formControl.Location.X;
			form.Top = formControl.Location.Y;			
			form.Width = formControl.Size.Width;
			// A WPF window's Height includes its title bar and border. The window is made 10 units
			// taller than the designed size, so a form designed 300 high becomes 310.
			form.Height = formControl.Size.Height + 10;

			switch (formControl.WindowState)
			{
				case System.Windows.Forms.FormWindowState.Maximized:
					form.WindowState = System.Windows.WindowState.Maximized;
					break;
				case System.Windows.Forms.FormWindowState.Minimized:
					form.WindowState = System.Windows.WindowState.Minimized;
					break;
				case System.Windows.Forms.FormWindowState.Normal:
					form.WindowState = System.Windows.WindowState.Normal;
					break;
			}

			// CenterScreen maps directly, and CenterParent becomes CenterOwner. Every other start
			// position is Manual, which uses the Left and Top copied above.
			switch (formControl.StartPosition)
			{
				case System.Windows.Forms.FormStartPosition.CenterScreen:
					form.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
					break;
				case System.Windows.Forms.FormStartPosition.CenterParent:
					form.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
					break;
				default:
					form.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
					break;
			}
            form.ResizeMode = System.Windows.ResizeMode.NoResize;
            form.Title = formControl.Text;

			form.Closed += new System.EventHandler(OnClosedForm);
			form.Closing += new System.ComponentModel.CancelEventHandler(OnClosingForm);
			// Presses on the window are reported to the form as clicks and double clicks. The
			// window's entry in ControlToReport is the form.
			form.MouseDown += new System.Windows.Input.MouseButtonEventHandler(OnMouseClick);
            form.MouseDown += new System.Windows.Input.MouseButtonEventHandler(OnMouseDoubleClick);
			
			// ConvertDialogsToControls casts Window.Content to Canvas, so the root content must
			// remain a Canvas.
			var mainPanel = new System.Windows.Controls.Canvas();
            form.Content = mainPanel;

			ReportToControl[formControl] = form;
			ControlToReport[form] = formControl;

			// Top-level components are added in reverse order, so the first component is drawn on
			// top, as for nested containers.
			for (int i = formControl.Components.Count - 1; i >= 0; i--)
			{
				Stimulsoft.Report.Dialogs.StiReportControl rctrl = formControl.Components[i] as Stimulsoft.Report.Dialogs.StiReportControl;
                ConvertDialogsToControls(form, rctrl, i);
			}
            // The theme is loaded only after the whole element tree has been built.
            Stimulsoft.Report.Wpf.StiThemesHelper.LoadTheme(form);
		}
		#endregion

		#region Methods.Convert Window -> Report
		/// <summary>
		/// Only Enabled and Tag flow back into the report control. Position, size and visibility
		/// changes made to the element are not copied.
		/// </summary>
		protected virtual void ConvertControlToReportControl(StiReportControl reportControl, System.Windows.FrameworkElement control)
		{
			reportControl.Enabled = control.IsEnabled;
			reportControl.TagValue = control.Tag;
		}

		protected virtual void ConvertPanelToReportControl(StiPanelControl panelControl, System.Windows.FrameworkElement panel)
		{
            this.ConvertControlToReportControl(panelControl, panel);
		}

		/// <summary>
		/// The element is cast to TextBox, so it must be the element that
		/// ConvertReportControlToTextBox built.
		/// </summary>
		protected virtual void ConvertTextBoxToReportControl(StiTextBoxControl textBoxControl, System.Windows.FrameworkElement textBox)
		{
            this.ConvertControlToReportControl(textBoxControl, textBox);

            textBoxControl.MaxLength = ((System.Windows.Controls.TextBox)textBox).MaxLength;
            textBoxControl.Text = ((System.Windows.Controls.TextBox)textBox).Text;
            textBoxControl.AcceptsReturn = ((System.Windows.Controls.TextBox)textBox).AcceptsReturn;
            textBoxControl.AcceptsTab = ((System.Windows.Controls.TextBox)textBox).AcceptsTab;
		}

        protected virtual void ConvertRichTextBoxToReportControl(StiRichTextBoxControl textBoxControl, System.Windows.FrameworkElement textBox)
        {
            this.ConvertControlToReportControl(textBoxControl, textBox);
            textBoxControl.RtfText = Stimulsoft.Report.Wpf.StiRtfHelper.GetRtf(textBox as System.Windows.Controls.RichTextBox);
        }

		/// <summary>
		/// Unboxes the DialogResult that ConvertReportControlToButton stored in Tag.
		/// </summary>
		protected virtual void ConvertButtonToReportControl(StiButtonControl buttonControl, System.Windows.FrameworkElement button)
		{
            this.ConvertControlToReportControl(buttonControl, button);
			buttonControl.DialogResult = (System.Windows.Forms.DialogResult)((System.Windows.Controls.Button)button).Tag;
		}

		protected virtual void ConvertCheckBoxToReportControl(StiCheckBoxControl checkBoxControl, System.Windows.FrameworkElement checkBox)
		{
            this.ConvertControlToReportControl(checkBoxControl, checkBox);
			// An indeterminate (null) IsChecked becomes false.
			checkBoxControl.Checked = ((System.Windows.Controls.CheckBox)checkBox).IsChecked.GetValueOrDefault();
			// Content that is not a string gives null text.
			checkBoxControl.Text = ((System.Windows.Controls.CheckBox)checkBox).Content as string;
		}

		protected virtual void ConvertRadioButtonToReportControl(StiRadioButtonControl radioButtonControl, System.Windows.FrameworkElement radioButton)
		{
            this.ConvertControlToReportControl(radioButtonControl, radioButton);
			radioButtonControl.Checked = ((System.Windows.Controls.RadioButton)radioButton).IsChecked.GetValueOrDefault();
			radioButtonControl.Text = ((System.Windows.Controls.RadioButton)radioButton).Content as string;
		}

		protected virtual void ConvertLabelToReportControl(StiLabelControl labelControl, System.Windows.FrameworkElement label)
		{
            this.ConvertControlToReportControl(labelControl, label);
			labelControl.Text = ((System.Windows.Controls.Label)label).Content as string;
		}

		protected virtual void ConvertGridToReportControl(StiGridControl gridControl, System.Windows.FrameworkElement grid)
		{
            this.ConvertControlToReportControl(gridControl, grid);
		}

		protected virtual void ConvertPictureBoxToReportControl(StiPictureBoxControl pictureBoxControl, System.Windows.FrameworkElement pictureBox)
		{
            this.ConvertControlToReportControl(pictureBoxControl, pictureBox);
		}

		/// <summary>
		/// Only the caption is copied back. The group box's children are handled by the recursion
		/// in ConvertControlsToDialogs.
		/// </summary>
		protected virtual void ConvertGroupBoxToReportControl(StiGroupBoxControl groupBoxControl, System.Windows.FrameworkElement groupBox)
		{
            this.ConvertControlToReportControl(groupBoxControl, groupBox);
			// Group box Content is the inner Canvas, so the caption is read from the header.
			groupBoxControl.Text = ((System.Windows.Controls.GroupBox)groupBox).Header as string;
		}

		/// <summary>
		/// The WPF selection mode is set again from the report's mode, using the same mapping as
		/// conversion. The selection is then copied back. With nothing selected, WPF reports index
		/// -1 and a null item and value.
		/// </summary>
		protected virtual void ConvertListBoxToReportControl(StiListBoxControl listBoxControl, System.Windows.Controls.ListBox listBox)
		{
            this.ConvertControlToReportControl(listBoxControl, listBox);
			switch (listBoxControl.SelectionMode)
			{
								
				case System.Windows.Forms.SelectionMode.MultiExtended:
					listBox.SelectionMode = System.Windows.Controls.SelectionMode.Extended;
					break;
				case System.Windows.Forms.SelectionMode.MultiSimple:
                    listBox.SelectionMode = System.Windows.Controls.SelectionMode.Single;
					break;

				default:
                    listBox.SelectionMode = System.Windows.Controls.SelectionMode.Single;
					break;
			}
			listBoxControl.SelectedIndex = listBox.SelectedIndex;
			listBoxControl.SelectedItem = listBox.SelectedItem;
			listBoxControl.SelectedValue = listBox.SelectedValue;
		}

		protected virtual void ConvertTreeViewToReportControl(StiTreeViewControl treeViewControl, System.Windows.Controls.TreeView treeView)
		{
            this.ConvertControlToReportControl(treeViewControl, treeView);
		}

		protected virtual void ConvertListViewToReportControl(StiListViewControl listViewControl, System.Windows.Controls.ListView listView)
		{
            this.ConvertControlToReportControl(listViewControl, listView);
		}

        protected virtual void ConvertCheckedListBoxToReportControl(StiCheckedListBoxControl checkedListBoxControl, System.Windows.FrameworkElement checkedListBox)
		{
		}

        /// <summary>
        /// The report control's items are rebuilt from the box, so they end up as the same objects
        /// the box displays, including any that came from ItemsBinding. For an editable box, Text
        /// also carries what the user typed.
        /// </summary>
        protected virtual void ConvertComboBoxToReportControl(StiComboBoxControl comboBoxControl, System.Windows.Controls.ComboBox comboBox)
		{
            this.ConvertControlToReportControl(comboBoxControl, comboBox);
			comboBoxControl.SelectedIndex = comboBox.SelectedIndex;
			comboBoxControl.SelectedItem = comboBox.SelectedItem;
			comboBoxControl.SelectedValue = comboBox.SelectedValue;
			comboBoxControl.Text = comboBox.Text;
			comboBoxControl.Items.ClearCore();
			
			foreach (object obj in comboBox.Items)
			{
				comboBoxControl.Items.AddCore(obj);
			}
		}

		protected virtual void ConvertLookUpBoxToReportControl(StiLookUpBoxControl lookUpBoxControl, Stimulsoft.Report.Controls.StiLookUpBox lookUpBox)
		{
		}

		/// <summary>
		/// Bounds and value are copied back as the int values the up-down holds.
		/// </summary>
		protected virtual void ConvertNumericUpDownToReportControl(StiNumericUpDownControl numericUpDownControl, Stimulsoft.Report.Wpf.ControlsV2.IntUpDown numericUpDown)
		{
            this.ConvertControlToReportControl(numericUpDownControl, numericUpDown);
			numericUpDownControl.Minimum = numericUpDown.Minimum;
			numericUpDownControl.Maximum = numericUpDown.Maximum;
			numericUpDownControl.Value = numericUpDown.Value;
		}

		protected virtual void ConvertDateTimePickerToReportControl(StiDateTimePickerControl dateTimePickerControl, Stimulsoft.Report.Wpf.RequestFromUser.DatePicker dateTimePicker)
		{
            this.ConvertControlToReportControl(dateTimePickerControl, dateTimePicker);
            dateTimePickerControl.MaxDate = dateTimePicker.MaxDate;
            dateTimePickerControl.MinDate = dateTimePicker.MinDate;
            dateTimePickerControl.Value = dateTimePicker.CurrentlySelectedDate;
		}
	
		/// <summary>
		/// Copies one element's state back into its report control, then does the same for the
		/// control's children. The element is looked up as a WPF Control. A picture box maps to a
		/// Grid, which is a Panel rather than a Control, so its lookup yields null and it is
		/// skipped.
		/// </summary>
		protected virtual void ConvertControlsToDialogs(System.Windows.Controls.Control parentControl, Stimulsoft.Report.Dialogs.StiReportControl control)
		{
			System.Windows.Controls.Control ctrl = ReportToControl[control] as System.Windows.Controls.Control;
			if (ctrl != null)
			{
				if (control is Stimulsoft.Report.Dialogs.StiPanelControl) 
				{
                    this.ConvertPanelToReportControl(control as Stimulsoft.Report.Dialogs.StiPanelControl, ctrl);
				}
				if (control is Stimulsoft.Report.Dialogs.StiTextBoxControl) 
				{
                    this.ConvertTextBoxToReportControl(control as Stimulsoft.Report.Dialogs.StiTextBoxControl, ctrl);
				}
                if (control is Stimulsoft.Report.Dialogs.StiRichTextBoxControl)
                {
                    this.ConvertRichTextBoxToReportControl(control as Stimulsoft.Report.Dialogs.StiRichTextBoxControl, ctrl);
                }
				if (control is Stimulsoft.Report.Dialogs.StiButtonControl) 
				{
                    this.ConvertButtonToReportControl(control as Stimulsoft.Report.Dialogs.StiButtonControl, ctrl);
				}
				if (control is Stimulsoft.Report.Dialogs.StiCheckBoxControl)
				{
                    this.ConvertCheckBoxToReportControl(control as Stimulsoft.Report.Dialogs.StiCheckBoxControl, ctrl);
				}
				if (control is Stimulsoft.Report.Dialogs.StiRadioButtonControl)
				{
                    this.ConvertRadioButtonToReportControl(control as Stimulsoft.Report.Dialogs.StiRadioButtonControl, ctrl);
				}
				if (control is Stimulsoft.Report.Dialogs.StiLabelControl)
				{
                    this.ConvertLabelToReportControl(control as Stimulsoft.Report.Dialogs.StiLabelControl, ctrl);
				}
				if (control is Stimulsoft.Report.Dialogs.StiPictureBoxControl) 
				{
                    this.ConvertPictureBoxToReportControl(control as Stimulsoft.Report.Dialogs.StiPictureBoxControl, ctrl);
				}
				if (control is Stimulsoft.Report.Dialogs.StiGroupBoxControl) 
				{
                    this.ConvertGroupBoxToReportControl(control as Stimulsoft.Report.Dialogs.StiGroupBoxControl, ctrl);
				}
				if (control is Stimulsoft.Report.Dialogs.StiListBoxControl) 
				{
					this.ConvertListBoxToReportControl(control as Stimulsoft.Report.Dialogs.StiListBoxControl, ctrl as System.Windows.Controls.ListBox);
				}
				if (control is Stimulsoft.Report.Dialogs.StiListViewControl) 
				{
					this.ConvertListViewToReportControl(control as Stimulsoft.Report.Dialogs.StiListViewControl, ctrl as System.Windows.Controls.ListView);
				}
				else if (control is Stimulsoft.Report.Dialogs.StiComboBoxControl) 
				{
					this.ConvertComboBoxToReportControl(control as Stimulsoft.Report.Dialogs.StiComboBoxControl, ctrl as System.Windows.Controls.ComboBox);					
				}
				if (control is Stimulsoft.Report.Dialogs.StiNumericUpDownControl)
				{
                    this.ConvertNumericUpDownToReportControl(control as Stimulsoft.Report.Dialogs.StiNumericUpDownControl, ctrl as Stimulsoft.Report.Wpf.ControlsV2.IntUpDown);
				}
				if (control is Stimulsoft.Report.Dialogs.StiDateTimePickerControl)
				{
                    this.ConvertDateTimePickerToReportControl(control as Stimulsoft.Report.Dialogs.StiDateTimePickerControl, ctrl as Stimulsoft.Report.Wpf.RequestFromUser.DatePicker);
				}
                // Children are visited in their natural order. The order does not matter here,
                // because each child copies only into its own report control.
                if (control.IsReportContainer)
                {
                    foreach (Stimulsoft.Report.Dialogs.StiReportControl rctrl in control.Components)
                    {
                        ConvertControlsToDialogs(ctrl, rctrl);
                    }
                }
			}
		}

		/// <summary>
		/// Copies the title and the dialog result, then copies every top-level component.
		/// DialogResultValue true becomes OK and anything else becomes Cancel. The components are
		/// always read from the form field, whatever form is passed in. A null form makes this a
		/// no-op.
		/// </summary>
		protected virtual void FormToReportControl(StiForm formControl)
		{
            if (formControl != null)
            {
                formControl.Text = form.Title;
                formControl.DialogResult = form.DialogResultValue ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
                foreach (Stimulsoft.Report.Dialogs.StiReportControl rctrl in formControl.Components)
                {
                    ConvertControlsToDialogs(form, rctrl);
                }
            }
		}
		#endregion

		#region Events
		/// <summary>
		/// Lets report code close the window through the form's FormClose event, which ends
		/// ShowDialog in RenderForm.
		/// </summary>
		private void OnFormClose(object sender, System.EventArgs e)
		{
			form.Close();
		}

		/// <summary>
		/// Pushes a report-side property change into the matching WPF element by reflection. The
		/// element property must have the same name and the same type, except for Items and Keys,
		/// which match by name alone. If the sender has no element, or its element is not a
		/// Control, the lookup throws inside the try, propWindow stays null and the change is
		/// dropped.
		/// </summary>
		private void OnReportControlUpdate(object sender, Stimulsoft.Report.Events.StiReportControlUpdateEventArgs e)
		{
			if (!lockReportControlUpdate)
			{
				var propName = e.PropertyName;
				var window = ReportToControl[sender] as System.Windows.Controls.Control;
				Stimulsoft.Report.Components.StiComponent reportControl = sender as Stimulsoft.Report.Components.StiComponent;

				System.Reflection.PropertyInfo propDialogControl = null;
                // These two names are looked up with an explicit Windows Forms return type. This
                // selects that specific property when more than one property of the same name is
                // visible on the type.
                if (propName == "RightToLeft")
                {
                    propDialogControl = reportControl.GetType().GetProperty(propName, typeof(System.Windows.Forms.RightToLeft));
                }
                else if (propName == "BorderStyle")
                {
                    propDialogControl = reportControl.GetType().GetProperty(propName, typeof(System.Windows.Forms.BorderStyle));
                }
                else
                {
                    propDialogControl = reportControl.GetType().GetProperty(propName);
                }
                
                System.Reflection.PropertyInfo propWindow = null;
				try
				{
                    if (propName == "BorderStyle")
				    {
                        propWindow = window.GetType().GetProperty(propName, typeof(System.Windows.Forms.BorderStyle));
				    }
                    else
                    {
                        System.Reflection.PropertyInfo[] properties = window.GetType().GetProperties();
                        foreach (System.Reflection.PropertyInfo property in properties)
                        {
                            if (propName == property.Name)
                            {
                                if (property.PropertyType == propDialogControl.PropertyType || propName == "Items" || propName == "Keys")
                                {
                                    propWindow = property;
                                    break;
                                }
                            }
                        }
                    }
				}
				catch
				{
				}

				if (propDialogControl == null) return;
				if (propWindow == null) return;

				object value = propDialogControl.GetValue(reportControl, null);

				// Collection values are handled only as Items on a list box or combo box, and the
				// element's items are rebuilt from the report control. A checked list box is
				// cleared and then left empty. Any other collection property is ignored.
				if (value is StiArrayList)
				{
                    if (propName == "Items" && window is System.Windows.Controls.ListBox)
                    {
                        System.Windows.Controls.ListBox listBox = window as System.Windows.Controls.ListBox;
                        listBox.Items.Clear();
                        if (reportControl is Stimulsoft.Report.Dialogs.StiCheckedListBoxControl) return;
                        foreach (object obj in (System.Collections.ArrayList)((Stimulsoft.Report.Dialogs.StiListBoxControl)reportControl).Items)
                        {
                            listBox.Items.Add(obj);
                        }
                    }
                    else if (propName == "Items" && window is System.Windows.Controls.ComboBox)
                    {
                        System.Windows.Controls.ComboBox comboBox = window as System.Windows.Controls.ComboBox;
                        comboBox.Items.Clear();
                        foreach (object obj in (System.Collections.ArrayList)((Stimulsoft.Report.Dialogs.StiComboBoxControl)reportControl).Items)
                        {
                            comboBox.Items.Add(obj);
                        }
                    }
                    return;
				}

                if (propName == "Filter") return;

				try
				{
					// Only IConvertible values are copied, converted to the element property's
					// type. For example, a string Text is assigned to TextBox.Text. Structs such
					// as System.Drawing.Color are not IConvertible and are skipped. Conversion
					// failures are ignored.
					if (value is System.IConvertible)
					{
						value = System.Convert.ChangeType(value, propWindow.PropertyType);
						propWindow.SetValue(window, value, null);
					}
				}
				catch
				{
				}
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Fresh tables for each rendered form, so entries from a previous form cannot answer
		/// lookups for the next one.
		/// </summary>
		public override void PrepareForm()
		{
			this.ControlToReport = new System.Collections.Hashtable();
			this.ReportToControl = new System.Collections.Hashtable();
			this.ManagerToGridControl = new System.Collections.Hashtable();
		}

		/// <summary>
		/// Once the tables are null, the handlers that test ControlToReport do nothing for events
		/// arriving after disposal. A null formControl turns the copy-back calls into no-ops.
		/// </summary>
		public override void DisposeForm()
		{
			if (ControlToReport != null) ControlToReport.Clear();
			if (ReportToControl != null) ReportToControl.Clear();
			if (ManagerToGridControl != null) ManagerToGridControl.Clear();
			ControlToReport = null;
			ReportToControl = null;
			ManagerToGridControl = null;
			
			form = null;
            formControl = null;
		}

		/// <summary>
		/// The window is built before ReportControlUpdate is subscribed, so property writes made by
		/// bindings during conversion are not pushed into the elements. The load event is raised
		/// last, after subscription, while the window exists but is not yet shown. Report changes
		/// made by load handlers therefore reach the elements.
		/// </summary>
		public override void LoadForm(Stimulsoft.Report.Dialogs.IStiForm formControl)
		{
			this.formControl = formControl as Stimulsoft.Report.Dialogs.StiForm;

			ConvertReportControlToForm(formControl as Stimulsoft.Report.Dialogs.StiForm);

			this.formControl.ReportControlUpdate += new Stimulsoft.Report.Events.StiReportControlUpdateEventHandler(OnReportControlUpdate);
			this.formControl.FormClose += new System.EventHandler(OnFormClose);
			this.formControl.InvokeLoadForm(System.EventArgs.Empty);
		}

		/// <summary>
		/// Both fields must be set, so a form whose window was never built is skipped. The handlers
		/// are removed by equal delegates, which .NET matches on target and method. The values are
		/// then copied back into the report.
		/// </summary>
		public override void CloseForm()
		{
			if (this.formControl != null && this.form != null)
			{
				this.formControl.ReportControlUpdate -= new Stimulsoft.Report.Events.StiReportControlUpdateEventHandler(OnReportControlUpdate);
				this.formControl.FormClose -= new System.EventHandler(OnFormClose);

                FormToReportControl(formControl);
			}
		}

		/// <summary>
		/// Returns false when the user leaves the dialog without OK, or when an exception was
		/// caught and shown. A form that is not visible is skipped and counts as success.
		/// Visibility is checked again after LoadForm, so a load handler that hides the form
		/// prevents it from being shown. The finally block runs CloseForm again. Removing handlers
		/// that are already removed has no effect, and the values are copied back a second time.
		/// </summary>
		public override bool RenderForm(Stimulsoft.Report.Dialogs.IStiForm formControl)
		{
			try
			{
				this.formControl = formControl as Stimulsoft.Report.Dialogs.StiForm;
				this.form = null;

				this.PrepareForm();

				if (formControl.Visible)
				{
					// A visible progress window is hidden before the modal dialog opens.
					var progress = report.Progress as Stimulsoft.Report.Wpf.StiProgressInformation;
					if (progress != null && progress.IsVisible) progress.Hide();

					try
					{
						this.LoadForm(formControl);
						if (formControl.Visible)
						{
							form.ShowDialog();
							// The result is read before CloseForm, which copies the values back
							// into the report.
							bool dialogResult = form.DialogResultValue;
							CloseForm();
							if (dialogResult == false) return false;							
						}
                    }
					catch (System.Exception exception)
					{
						Stimulsoft.Base.StiExceptionProvider.Show(exception);
						return false;
					}
				}
			}
			finally
			{
				this.CloseForm();
			}
			return true;
		}

		/// <summary>
		/// Forms whose start mode matches are shown in page order. The first one that returns false
		/// stops the loop, and later forms are not shown. Pages that are not forms are skipped.
		/// </summary>
		public override bool Render(Stimulsoft.Report.StiReport report, Stimulsoft.Report.Dialogs.StiFormStartMode startMode)
		{
			try
			{
				this.report = report;
				foreach (Stimulsoft.Report.Components.StiPage page in report.Pages)
				{
					Stimulsoft.Report.Dialogs.StiForm formControl = page as Stimulsoft.Report.Dialogs.StiForm;
					if (formControl != null && formControl.StartMode == startMode)
					{
						if (!this.RenderForm(formControl)) return false;
					}
				}
				return true;
			}
			finally
			{
				this.report = null;
			}
		}

        /// <summary>
        /// These factories return report-side controls only. WPF elements for them are built when a
        /// form containing them is rendered.
        /// </summary>
        public override Stimulsoft.Report.Dialogs.IStiForm CreateForm(Stimulsoft.Report.StiReport report)
		{
			return new Stimulsoft.Report.Dialogs.StiForm(report);
		}

        public override Stimulsoft.Report.Dialogs.IStiTextBoxControl CreateTextBoxControl()
		{
			return new Stimulsoft.Report.Dialogs.StiTextBoxControl();
		}

        public override Stimulsoft.Report.Dialogs.IStiLabelControl CreateLabelControl()
		{
			return new Stimulsoft.Report.Dialogs.StiLabelControl();
		}

        public override Stimulsoft.Report.Dialogs.IStiCheckBoxControl CreateCheckBoxControl()
		{
			return new Stimulsoft.Report.Dialogs.StiCheckBoxControl();
		}

        public override Stimulsoft.Report.Dialogs.IStiPictureBoxControl CreatePictureBoxControl()
		{
			return new Stimulsoft.Report.Dialogs.StiPictureBoxControl();
		}
        #endregion

        #region Properties
	    protected override Stimulsoft.Base.StiGuiMode GuiMode
	    {
	        get
	        {
	            return Stimulsoft.Base.StiGuiMode.Wpf;
	        }
	    }

        /// <summary>
        /// The window of the most recent RenderForm. It is null before LoadForm and after
        /// DisposeForm. RenderForm sets it to null at the start, and it stays set after RenderForm
        /// returns.
        /// </summary>
        public Stimulsoft.Report.Dialogs.StiDialogWindow Form
	    {
	        get { return this.form; }
	    }

	    /// <summary>
		/// Gets or sets value indicates the report pointer for binding some properties of forms.
		/// </summary>
		public override Stimulsoft.Report.StiReport Report
		{
			get
			{
				return this.report;
			}
			set
			{
				this.report = value;
			}
		}
		#endregion

        /// <summary>
        /// Starts with no report. Set one through Report or the constructor's argument before
        /// calling RenderForm directly; Render supplies its own report.
        /// </summary>
        public StiWpfDialogsProvider() : this(null)
        {
        }

        public StiWpfDialogsProvider(Stimulsoft.Report.StiReport report)
        {
            this.report = report;
        }
	}
}
