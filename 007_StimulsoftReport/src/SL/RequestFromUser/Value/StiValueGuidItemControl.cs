/*
 * Shows an input for a Guid report variable in the request-from-user panel, made of a text box, a
 * drop-down list of predefined values, a new-Guid button and a not-assigned check box. The
 * constructor fills the text from the variable's value or expression, loads the list and sets
 * which controls the dialog options allow. Picking a list item stores it in _oldValue, copies its
 * text into the box and raises SelectedValue. Value then reads the check box, _oldValue and the
 * text to return either a Guid or null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using static Stimulsoft.Base.SL.Extensions;
using static Stimulsoft.Controls.Wpf.Extensions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Viewer;
using System.Collections.Generic;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SL.Helpers;

namespace Stimulsoft.Report.SL.RequestFromUser.Value
{
    public sealed partial class StiValueGuidItemControl : UserControl, IStiValueItemControl
    {

        #region Fields
        private readonly StiRequestFromUserDropDownButton dropDownButton;

        private StiVariable variable;

        /// <summary>
        /// Last item reported by the drop-down. It stays null until something is picked, so Value
        /// falls back to the typed text.
        /// </summary>
        private StiDialogInfoValue _oldValue;
        #endregion

        #region Properties
        /// <summary>
        /// Returns null when a visible not-assigned box is checked or when the chosen item has a
        /// null key; either condition takes priority over any text.
        /// </summary>
        public object Value
        {
            get
            {
                if (checkBoxNotAssigned.Visibility == Visibility.Visible && checkBoxNotAssigned.IsChecked)
                    return null;

                if (_oldValue != null && _oldValue.Key == null)
                    return null;

                var oldValue = _oldValue?.Key;

                // With user values allowed, the typed text is parsed and the last list key is the
                // fallback. Otherwise the result comes from the list selection, or from the
                // text while nothing has been picked.
                return variable.DialogInfo.AllowUserValues
                    ? StiGuidHelper.Parse(textBox.Text)
                    : (_oldValue != null ? (Guid)_oldValue.Key : StiGuidHelper.Parse(textBox.Text));
            }
        }

        /// <summary>
        /// Any variable type other than exactly Guid, such as Guid?, is reported as nullable.
        /// </summary>
        public StiRequestFromUserType RequestFromUserType =>
            (variable.Type != typeof(Guid)) ? StiRequestFromUserType.GuidNullable : StiRequestFromUserType.Guid;

        public StiVariable Variable => variable;
        #endregion


        #region Events
        public event EventHandler SelectedValue;

        private void InvokeSelectedValue(object sender)
        {
            if (SelectedValue != null) SelectedValue(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds the drop-down from the variable's items, keeping only those whose converted
        /// ValueBinding equals valueSelected. Each item must be a StiGuidDialogInfoItem, or the
        /// foreach cast throws. When anything matches, the first entry becomes the selected one.
        /// </summary>
        public void FilterValues(object valueSelected)
        {
            var items = variable.DialogInfo.GetDialogInfoItems(variable.Type);
            var dialogInfoValues = new List<StiDialogInfoValue>();

            foreach (StiGuidDialogInfoItem item in items)
            {
                if (StiHelpValueBinding.ChangeTypeValueBinding(item.ValueBinding).Equals(valueSelected))
                {
                    var valueForAdd = new StiDialogInfoValue(item.Key, item.Value, item.ValueBinding);
                    dialogInfoValues.Add(valueForAdd);
                }
            }

            dropDownButton.SetListValues(dialogInfoValues);

            if (dialogInfoValues.Count > 0)
                dropDownButton.listBox.SelectedIndex = 0;
        }
        #endregion

        #region Methods.Events
        /// <summary>
        /// Only attached when the check box is visible. While it is checked, neither typing nor
        /// generating a Guid is possible.
        /// </summary>
        private void CheckBoxNotAssignedCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            textBox.IsEnabled = !checkBoxNotAssigned.IsChecked;
            buttonNewGuid.IsEnabled = !checkBoxNotAssigned.IsChecked;
        }

        /// <summary>
        /// Writes a fresh random Guid as text. Value parses it back when user values are allowed.
        /// </summary>
        private void ButtonNewGuidClick(object sender, RoutedEventArgs e)
        {
            textBox.Text = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// A null item or an item with a null key clears the choice. The event is not raised and
        /// the text is left unchanged.
        /// </summary>
        private void DropDownButtonItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            _oldValue = e.NewValue as StiDialogInfoValue;

            if (_oldValue == null || _oldValue.Key == null)
            {
                if (checkBoxNotAssigned.Visibility == Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = true;

                return;
            }

            if (checkBoxNotAssigned.Visibility == Visibility.Visible)
                checkBoxNotAssigned.IsChecked = false;

            // The box shows the item's display text, while the key itself is passed as the sender
            // of SelectedValue.
            textBox.Text = _oldValue.Value;
            InvokeSelectedValue(_oldValue.Key);
        }
        #endregion



        #region Methods
        internal StiValueGuidItemControl(StiSLViewerControl viewerControl, StiVariable variable, StiReport report)
        {
            InitializeComponent();

            this.variable = variable;

            string value = variable.Value;
            viewerControl.tooltipService.SetSimpleToolTip(
                checkBoxNotAssigned, StiLocalization.Get("Report", "NotAssigned"), PlacementMode.Bottom);

            // Global handlers may change the width before it is applied to the text box and used
            // for the popup offset.
            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, (int)textBox.Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            textBox.Width = args.Width;

            if (variable.InitBy == StiVariableInitBy.Expression)
            {
                try
                {
                    // The temporary text component on the first page provides the context the
                    // parser needs. With the value wrapped in braces, an expression such as
                    // Guid.NewGuid() is parsed as "{Guid.NewGuid()}".
                    var text = new StiText { Name = "**VariableRequestFromUser**", Page = report.Pages[0] };
                    value = StiParser.ParseTextValue($"{{{variable.Value}}}", text).ToString();
                }
                catch
                {
                    // If parsing fails, including when the report has no pages, the report's
                    // current value for the variable is used instead, if it has one.
                    if (report[variable.Name] != null)
                        value = report[variable.Name].ToString();
                }
            }

            dropDownButton = new StiRequestFromUserDropDownButton();

            var dropHowButton = dropDownButton.DropDownButton;
            // Shifts the popup left by the text box width less the 26-pixel button. For example, a
            // width of 150 gives -124.
            dropHowButton.AdditionalHorizontalOffset = -args.Width + 26;
            dropHowButton.AdditionalVerticalOffset = 2;
            dropHowButton.Height = 20;
            dropHowButton.Width = 26;
            dropHowButton.Margin = new Thickness(-1);

            dropDownBorder.Child = dropHowButton;
            dropDownButton.ItemChanged += DropDownButtonItemChanged;

            var listValues = new List<StiDialogInfoValue>();

            // List values from data columns take precedence over the dialog items. In each row,
            // element 0 must be valid Guid text, otherwise the Guid constructor throws, and
            // element 2 is the display text.
            if (StiSLViewerControl.dataColumnsVariables != null &&
                StiSLViewerControl.dataColumnsVariables.ContainsKey(variable.Name))
            {
                var varValues = StiSLViewerControl.dataColumnsVariables[variable.Name] as List<string[]>;

                if (varValues != null)
                    foreach (var str in varValues)
                    {
                        var key = new Guid(str[0]);
                        var item = new StiDialogInfoValue(key, str[2]);
                        listValues.Add(item);
                    }
            }
            else
            {
                var items = variable.DialogInfo.GetDialogInfoItems(typeof(Guid));

                foreach (StiGuidDialogInfoItem item in items)
                {
                    var valueForAdd = new StiDialogInfoValue(item.Key, item.Value, item.ValueBinding);
                    listValues.Add(valueForAdd);
                }
            }            


            if (!string.IsNullOrEmpty(value))
                textBox.Text = value;

            else if (checkBoxNotAssigned.Visibility == Visibility.Visible)
                checkBoxNotAssigned.IsChecked = true;

            dropDownButton.SetListValues(listValues);
            
            // With no list values there is nothing to drop down, so the button is hidden.
            if (listValues.Count == 0)
            {
                dropDownBorder.Visibility = Visibility.Collapsed;
            }

            // Without user values, only list items can set the value.
            if (!variable.DialogInfo.AllowUserValues)
            {
                textBox.IsReadOnly = true;
                buttonNewGuid.Visibility = Visibility.Collapsed;
            }

            // The not-assigned option appears only for a Guid? variable whose dialog allows user
            // values.
            checkBoxNotAssigned.Visibility =
                (variable.DialogInfo.AllowUserValues && variable.Type == typeof(Guid?)).ToVisibility();

            if (checkBoxNotAssigned.Visibility == Visibility.Visible)
            {
                checkBoxNotAssigned.CheckedChanged += CheckBoxNotAssignedCheckedChanged;
            }
        }
        #endregion
    }
}
