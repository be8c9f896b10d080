/*
 * Lets the user enter a string range in two text boxes, "from" and "to", and reads them back as a
 * StringRange. The constructor loads the XAML layout, looks up the named controls, themes and
 * localizes the labels, then fills a drop-down with predefined ranges from the variable's dialog
 * info. Choosing one of those ranges copies its bounds into the text boxes. The boxes become
 * read-only when the dialog info disallows user values. Initial text comes either from the
 * variable's current range or from selecting the first list entry.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Range
{
    public class StiRangeStringItemControl : UserControl, IStiRangeItemControl
    {
        #region Fields
        internal TextBlock labelFrom;
        internal TextBox textBoxFrom;
        internal TextBlock labelTo;
        internal TextBox textBoxTo;
        internal StiDropDownButton dropDownButton;
        #endregion

        #region Properties
        /// <summary>
        /// Builds a new StringRange from the current box texts on every read, so edits are picked
        /// up without change events.
        /// </summary>
        public object Value
        {
            get
            {
                var from = textBoxFrom.Text;
                var to = textBoxTo.Text;
                
                return new StringRange(from, to);
            }
        }
        #endregion

        #region Methods
        private void DoTheming()
        {
            this.labelFrom.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelTo.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Only non-null bounds are copied, so a chosen range with a null bound leaves that box's
        /// existing text in place.
        /// </summary>
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            var range = e.NewValue as StiDialogInfoRange;
            if (range != null)
            {
                if (range.From != null)
                    textBoxFrom.Text = range.From.ToString();
                if (range.To != null)
                    textBoxTo.Text = range.To.ToString();
            }
        }

        /// <summary>
        /// Fields are resolved by name from the loaded XAML, so these names must match the markup.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                labelFrom = nameScope.Find<TextBlock>("labelFrom");
                textBoxFrom = nameScope.Find<TextBox>("textBoxFrom");

                labelTo = nameScope.Find<TextBlock>("labelTo");
                textBoxTo = nameScope.Find<TextBox>("textBoxTo");

                dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");
            }
        }
        #endregion

        #region IStiRangeControl
        public StiRangeStringItemControl() : this(new StiVariable())
        {
        }

        public StiRangeStringItemControl(StiVariable variable)
        {
            this.InitializeComponent();
            DoTheming();

            // The cast of dropDownButton.Tag below expects this Init call to have run first.
            StiRequestFromUserDropDownButtonCreator.Init(dropDownButton).ItemChanged += DropDownButton_ItemChanged;

            labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            var ranges = new List<StiDialogInfoRange>();
            var items = variable.DialogInfo.GetDialogInfoItems(typeof(StringRange), null);
            if (items != null && items.Count > 0)
            {
                // Each dialog item is wrapped as a StiDialogInfoRange carrying its from, to and
                // display value for the drop-down list.
                foreach (StiStringRangeDialogInfoItem item in items)
                {
                    var range = new StiDialogInfoRange(item.From, item.To, item.Value);
                    ranges.Add(range);
                }
            }

            ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).SetListRanges(ranges);

            // The drop-down is shown only when at least one predefined range exists.
            dropDownButton.IsVisible = dropDownButton.IsVisible = ranges.Count > 0;

            if (!variable.DialogInfo.AllowUserValues)
            {
                textBoxFrom.IsReadOnly = true;
                textBoxTo.IsReadOnly = true;
            }

            // FromVariable with a Range value fills both boxes and returns, while a non-range
            // value leaves them empty. First selects index 0 of the drop-down list when ranges
            // exist.
            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    var range = variable.ValueObject as Stimulsoft.Report.Range;
                    if (range == null) 
                        break;

                    textBoxFrom.Text = range.FromObject.ToString();
                    textBoxTo.Text = range.ToObject.ToString();
                    return;

                case StiSelectionMode.First:
                    if (ranges != null && ranges.Count > 0)
                        ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).ListBox.SelectedIndex = 0;

                    break;
            }
        }
        #endregion
    }
}
