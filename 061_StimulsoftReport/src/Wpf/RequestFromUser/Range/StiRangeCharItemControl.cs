/*
 * Shows a character-range request as two text boxes for the start and end characters, plus a
 * drop-down of preset ranges. The constructor fills the presets either from rows in
 * DataColumnsVariables or from the variable's dialog items, and hands them to the drop-down button
 * creator. When the user picks a preset, DropDownButton_ItemChanged copies its bounds into the
 * boxes. Value then reads the boxes back as a CharRange.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Events;
using System.Collections.Generic;
using System;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Range
{
    [DesignTimeVisible(false)]
    public partial class StiRangeCharItemControl : UserControl, IStiRangeItemControl
    {
        #region IStiRangeItemControl
        public object Value
        {
            get
            {
                // Only the first character of each box counts, so "abc" yields 'a'. An empty box
                // becomes a space rather than failing.
                return new CharRange(
                    this.textBoxFrom.Text.Length == 0 ? ' ' : this.textBoxFrom.Text.ToCharArray()[0],
                    this.textBoxTo.Text.Length == 0 ? ' ' : this.textBoxTo.Text.ToCharArray()[0]);
            }
        }

        public StiRequestFromUserType RequestFromUserType
        {
            get
            {
                return StiRequestFromUserType.RangeChar;
            }
        }
        #endregion

        /// <summary>
        /// Runs when the drop-down selection changes. Only range presets fill the boxes; any other
        /// value is ignored.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (e.NewValue is StiDialogInfoRange value)
            {
                this.textBoxFrom.Text = value.From.ToString();
                this.textBoxTo.Text = value.To.ToString();
            }
        }

        public StiRangeCharItemControl(Dictionary<string, object> DataColumnsVariables, StiVariable variable, StiReport report)
        {
            this.InitializeComponent();

            // Any alignment other than these three keeps the text alignment set by
            // InitializeComponent.
            switch (report.ParameterAlignment)
            {
                case StiHorAlignment.Left:
                    this.textBoxFrom.TextAlignment = TextAlignment.Left;
                    this.textBoxTo.TextAlignment = TextAlignment.Left;
                    break;

                case StiHorAlignment.Center:
                    this.textBoxFrom.TextAlignment = TextAlignment.Center;
                    this.textBoxTo.TextAlignment = TextAlignment.Center;
                    break;

                case StiHorAlignment.Right:
                    this.textBoxFrom.TextAlignment = TextAlignment.Right;
                    this.textBoxTo.TextAlignment = TextAlignment.Right;
                    break;
            }

            // A ParameterWidth of zero or less falls back to 230 pixels.
            this.Width = report.ParameterWidth > 0 ? report.ParameterWidth : 230;
            this.Height = 28;

            // The creator is read back later from the button's Tag, so this call must come before
            // SetListRanges and the ListBox access.
            var buttonCreator = StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton);
            buttonCreator.ItemChanged += DropDownButton_ItemChanged;

            List<StiDialogInfoRange> listRanges = null;
            // If the key is present but maps to null or an empty row list, listRanges stays null
            // and the variable's dialog items are not used as a fallback.
            if (DataColumnsVariables != null && DataColumnsVariables.ContainsKey(variable.Name))
            {
                // Each row is read as from, label, to at indexes 0, 1 and 2.
                var valuesBD = DataColumnsVariables[variable.Name] as List<string[]>;
                if (valuesBD != null && valuesBD.Count > 0)
                {
                    listRanges = new List<StiDialogInfoRange>();
                    foreach (var itemBD in valuesBD)
                    {
                        // char.TryParse succeeds only for a one-character string, so "AB" or ""
                        // become a space.
                        if (!char.TryParse(itemBD[0], out var from))
                            from = ' ';

                        if (!char.TryParse(itemBD[2], out var to))
                            to = ' ';

                        var value = new StiDialogInfoRange(from, to, itemBD[1]);
                        listRanges.Add(value);
                    }
                }
            }
            else
            {
                // The loop casts every returned item to StiCharRangeDialogInfoItem.
                var items = variable.DialogInfo.GetDialogInfoItems(typeof(CharRange), null);
                if (items != null && items.Count > 0)
                {
                    listRanges = new List<StiDialogInfoRange>();
                    foreach (StiCharRangeDialogInfoItem item in items)
                    {
                        var value = new StiDialogInfoRange(item.From, item.To, item.Value);
                        listRanges.Add(value);
                    }
                }
            }

            (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).SetListRanges(listRanges);

            // With no presets the button is collapsed, leaving only the text boxes.
            this.dropDownButton.Visibility = dropDownButton.Visibility = (listRanges == null || listRanges.Count == 0) ? Visibility.Collapsed : Visibility.Visible;
            // When users may not type their own values, the boxes can only be filled from the
            // drop-down.
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.IsReadOnly = true;
                this.textBoxTo.IsReadOnly = true;
            }

            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    // The type is fully qualified because, inside this namespace, a bare Range
                    // would resolve to the namespace itself.
                    if (variable.ValueObject is Stimulsoft.Report.Range range)
                    {
                        this.textBoxFrom.Text = range.FromObject.ToString();
                        this.textBoxTo.Text = range.ToObject.ToString();
                    }
                    break;

                case StiSelectionMode.First:
                    // Selecting index 0 goes through the creator's list box, so the first preset
                    // is chosen just as if the user had picked it.
                    if (listRanges != null && listRanges.Count > 0)
                        (this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator).ListBox.SelectedIndex = 0;
                    break;
            }

            // Global handlers get the chosen width and may change it; the result is applied last
            // so it overrides the default set above.
            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, this.Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.Width = args.Width;
        }
    }
}
