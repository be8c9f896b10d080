/*
 * Lets the user enter a string range in two text boxes and offers preset ranges in a drop-down.
 * The constructor sets up the whole control: it localizes the labels, turns the variable's
 * string-range dialog items into StiDialogInfoRange presets, hides the drop-down when there are no
 * presets, locks the boxes when user values are not allowed, and loads the variable's current
 * range. Picking a preset overwrites both boxes, and Value reads the boxes back.
 */
#region Using
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.RequestFromUser;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Range
{
    /// <summary>
    /// Interaction logic for StiRangeStringItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiRangeStringItemControl : UserControl, IStiRangeItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                // A new StringRange is built from the current text on every read, so later typing
                // and preset picks are always reflected.
                return new StringRange(textBoxFrom.Text, textBoxTo.Text);
            }
        }
        #endregion

        #region Events
        void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            var info = e.NewValue as StiDialogInfoRange;
            if (info != null)
            {
                // Both ends are replaced even if the boxes are read-only, because IsReadOnly only
                // blocks typing and not assignment from code.
                this.textBoxFrom.Text = info.From.ToString();
                this.textBoxTo.Text = info.To.ToString();
            }
        }
        #endregion

        public StiRangeStringItemControl(StiVariable variable)
        {
            InitializeComponent();

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            var dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(StringRange));
            var valuesList = new List<StiDialogInfoRange>();

            // The foreach casts each item to StiStringRangeDialogInfoItem, so an item of any other
            // type throws InvalidCastException.
            foreach (StiStringRangeDialogInfoItem item in dialogInfoItems)
            {
                var values = new StiDialogInfoRange(item.From, item.To, item.Value);
                valuesList.Add(values);
            }
            this.dropDownButton.SetListRanges(valuesList);

            // With no presets the button is collapsed, so the two text boxes are the only way to
            // give a value.
            this.dropDownButton.Visibility = valuesList.Count == 0 ? Visibility.Collapsed : Visibility.Visible;

            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.IsReadOnly = true;
                this.textBoxTo.IsReadOnly = true;
            }

            {
                // Only a Range value fills the boxes; a null or non-range ValueObject leaves them
                // at their markup defaults.
                var range = variable.ValueObject as Stimulsoft.Report.Range;
                if (range != null)
                {
                    this.textBoxFrom.Text = range.FromObject.ToString();
                    this.textBoxTo.Text = range.ToObject.ToString();
                }
            }
        }
    }
}
