/*
 * Lets a viewer user supply a TimeSpan value for a report variable, either by typing into a time
 * picker or by choosing from a drop-down list built from the variable's dialog items. The
 * constructor loads the XAML, attaches a creator object to the drop-down button, fills the list,
 * and may add a null-state check box. It then sets the starting time from the variable's selection
 * mode. Picking a list item copies its key into the picker and raises SelectedValue, and
 * FilterValues rebuilds the list when another value is selected.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    public class StiValueTimeSpanItemControl : UserControl, IStiValueItemControl
    {
        #region Fields
        /// <summary>
        /// Created only in the constructor, for nullable TimeSpan variables that allow user values;
        /// otherwise it stays null, which is why every use checks it first.
        /// </summary>
        private CheckBox checkBoxNullState;
        internal Grid panelData;
        internal StiTimePicker dateTimeInput1;
        internal Image iconTime;
        internal StiDropDownButton dropDownButton;
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                // A checked null state overrides whatever time the disabled picker still holds.
                if (this.checkBoxNullState != null && 
                    this.checkBoxNullState.IsChecked == true)
                    return null;

                return this.dateTimeInput1.SelectedTime;
            }
        }

        public StiVariable Variable { get; private set; }
        #endregion

        /// <summary>
        /// Keeps only dialog items with a bound value that equals selectedObject after
        /// ChangeTypeValueBinding. The hash set lists each key once: an item keyed 01:00 with
        /// bindings [A, A] and selectedObject A yields one entry, not two.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            var dataInfo = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);
            var dateTimeHashSet = new HashSet<TimeSpan>();

            var items = new List<StiDialogInfoValue>();
            // Each item must be a StiTimeSpanDialogInfoItem and its ValueBinding a List<object>,
            // as both are cast directly.
            foreach (StiTimeSpanDialogInfoItem item in dataInfo)
            {
                foreach (object value in (List<object>)item.ValueBinding)
                {
                    if (StiHelpValueBinding.ChangeTypeValueBinding(value).Equals(selectedObject) &&
                        !dateTimeHashSet.Contains(item.Key))
                    {
                        dateTimeHashSet.Add(item.Key);
                        items.Add(new StiDialogInfoValue(item.Key, item.Value, value, Variable.DialogInfo.AllowUserValues));
                    }
                }
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(items);
            // A non-empty filtered list always starts with its first entry selected.
            if (items.Count > 0)
                 ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
        }

        #region Event
        public event EventHandler SelectedValue;

        private void InvokeSelectedValue(object sender)
        {
            if (this.SelectedValue != null)
                this.SelectedValue(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the creator for the current value and raises the event with that value as sender,
        /// but only when it is not null.
        /// </summary>
        public void InvokeSelectedValue()
        {
            var value = ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).GetActualValue();
            if (value != null)
                InvokeSelectedValue(value);
        }
        #endregion

        #region Method

        /// <summary>
        /// A null new value means nothing is selected, so the null state is set and no event is
        /// raised.
        /// </summary>
        void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (e.NewValue == null)
            {
                if (this.checkBoxNullState != null)
                    this.checkBoxNullState.IsChecked = true;

                return;
            }

            // List entries carry the TimeSpan in Key; any other value must itself be a TimeSpan.
            if (e.NewValue is StiDialogInfoValue)
                this.dateTimeInput1.SelectedTime = ((TimeSpan)((StiDialogInfoValue)e.NewValue).Key);
            else
                this.dateTimeInput1.SelectedTime = (TimeSpan)e.NewValue;

            // The sender passed on is the chosen value, not this control.
            InvokeSelectedValue(e.NewValue);
        }

        private void CheckBoxNullState_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            if (this.checkBoxNullState == null)
                return;

            // Both false and an indeterminate null state re-enable the picker; only true disables
            // it.
            this.dateTimeInput1.IsEnabled = this.checkBoxNullState.IsChecked != true;
        }

        /// <summary>
        /// Attached only when the null-state check box is added to panelData; moves the hour text
        /// 28 units to the right.
        /// </summary>
        private void DateTimeInput1_TemplateApplied(object sender, global::Avalonia.Controls.Primitives.TemplateAppliedEventArgs e)
        {
            var hourTextBlock = e.NameScope.Find<TextBlock>("PART_HourTextBlock");

            if (hourTextBlock != null)
                hourTextBlock.Margin = new global::Avalonia.Thickness(28, 0, 0, 0);
        }
        #endregion

        #region Components
        /// <summary>
        /// Uses a new empty variable and report, so no dialog items or selection data are supplied.
        /// </summary>
        public StiValueTimeSpanItemControl()
            : this(new StiVariable(), new StiReport())
        {
            
        }

        public StiValueTimeSpanItemControl(StiVariable variable, StiReport report)
        {
            this.InitializeComponent();

            // Init stores the creator in the button's Tag, so this must run before any later cast
            // of Tag.
            StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton).ItemChanged += new StiRequestFromUserInfoValueEventHandlers(this.DropDownButton_ItemChanged);

            StiScaleImagesHelper.InitImage(StiReportViewerImages.SystemParts.Time(), this.iconTime, StiScaleImageMode.FitSize, true);
            
            // The tooltip is the localized label followed by the format mask.
            ToolTip.SetTip(this.iconTime, Loc.Get("FormFormatEditor", "FormatMask") + " ddd.hh:mm:ss.fff");

            Variable = variable;

            bool alowUserValues = variable.DialogInfo.AllowUserValues;
            var itms = new List<StiDialogInfoValue>();
            foreach (StiTimeSpanDialogInfoItem item in variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpan)))
            {
                var valueItm = new StiDialogInfoValue(item.Key, item.Value) { AllowUserValues = alowUserValues };
                itms.Add(valueItm);
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListValues(itms);
            // With no dialog items the drop-down is hidden and only the picker remains.
            if (itms.Count == 0)
                this.dropDownButton.IsVisible = false;

            if (alowUserValues && variable.Type == typeof(TimeSpan?))
            {
                checkBoxNullState = new CheckBox();
                checkBoxNullState.Margin = new global::Avalonia.Thickness(5, 0, 0, 0);
                checkBoxNullState.VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center;
                checkBoxNullState.HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Left;

                panelData.Children.Add(this.checkBoxNullState);

                if (this.dateTimeInput1 != null)
                {
                    this.dateTimeInput1.TemplateApplied += DateTimeInput1_TemplateApplied;
                }

                this.checkBoxNullState.IsCheckedChanged += new EventHandler<RoutedEventArgs>(this.CheckBoxNullState_CheckedUnchecked);
            }

            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    {
                        // A null ValueObject leaves the picker at zero; a TimeSpan value is copied
                        // as is.
                        if (variable.ValueObject == null)
                            this.dateTimeInput1.SelectedTime = default(TimeSpan);

                        else if (variable.ValueObject is TimeSpan)
                            this.dateTimeInput1.SelectedTime = (TimeSpan?)variable.ValueObject;

                        // Expression-initialized variables are re-evaluated by wrapping
                        // variable.Value in braces and parsing it against a temporary text on the
                        // first page. A result that prints as "01:30:00" sets 1 h 30 min; an
                        // unparsable result leaves the earlier time.
                        if (variable.InitBy == StiVariableInitBy.Expression)
                        {
                            try
                            {
                                var text = new StiText { Name = "**VariableRequestFromUser**", Page = report.Pages[0] };
                                object value = StiParser.ParseTextValue("{" + variable.Value + "}", text);

                                var newValue = TimeSpan.Zero;
                                if (value != null && TimeSpan.TryParse(value.ToString(), out newValue))
                                    this.dateTimeInput1.SelectedTime = newValue;
                            }
                            catch
                            {
                                // If parsing throws, the report's current value for the variable
                                // is used, but only when it is a TimeSpan.
                                if (report[variable.Name] is TimeSpan)
                                    this.dateTimeInput1.SelectedTime = (TimeSpan)report[variable.Name];
                            }
                        }
                        else
                        {
                            // A non-expression variable with no value starts in the null state.
                            if (this.checkBoxNullState != null && variable.ValueObject == null)
                                this.checkBoxNullState.IsChecked = true;
                        }
                    }
                    break;

                case StiSelectionMode.First:
                    {
                        // Selects the first list entry; with an empty list the null state is used
                        // instead.
                        if (itms.Count > 0)
                            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
                        else
                        {
                            if (this.checkBoxNullState != null)
                                this.checkBoxNullState.IsChecked = true;
                        }
                    }
                    break;

                case StiSelectionMode.Nothing:
                    {
                        // Without a check box the picker keeps whatever time it already holds.
                        if (this.checkBoxNullState != null)
                            this.checkBoxNullState.IsChecked = true;
                    }
                    break;
            }
        }
        #endregion

        #region IStiInitializeComponent
        /// <summary>
        /// Passing false skips loading XAML; the four fields are then looked up by name, and the
        /// null-conditional calls leave them null when no name scope is found.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            this.panelData = this.FindNameScope()?.Find<Grid>(nameof(this.panelData));
            this.dateTimeInput1 = this.FindNameScope()?.Find<StiTimePicker>(nameof(this.dateTimeInput1));
            this.iconTime = this.FindNameScope()?.Find<Image>(nameof(this.iconTime));
            this.dropDownButton = this.FindNameScope()?.Find<StiDropDownButton>(nameof(this.dropDownButton));
        }
        #endregion
    }
}
