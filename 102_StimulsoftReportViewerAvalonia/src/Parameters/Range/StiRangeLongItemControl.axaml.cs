/*
 * A user control for entering a ranged integer report parameter as a from/to pair, either typed
 * into two text boxes or picked from a drop-down of predefined ranges. The constructor records the
 * variable's type, loads the XAML and binds the named controls, applies theme colours and
 * localized labels, fills the drop-down from the variable's dialog info, and then presets the
 * boxes according to the selection mode. Picking a drop-down item copies its bounds into the text
 * boxes, and Value parses the boxes back into a range of the recorded type.
 */
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Range
{
    public class StiRangeLongItemControl : UserControl, IStiRangeItemControl
    {
        #region Fields

        internal global::Avalonia.Controls.TextBlock labelFrom;
        internal global::Avalonia.Controls.TextBox textBoxFrom;
        internal global::Avalonia.Controls.TextBlock labelTo;
        internal global::Avalonia.Controls.TextBox textBoxTo;
        internal StiDropDownButton dropDownButton;

        #endregion

        #region Properties

        /// <summary>
        /// Chosen in the constructor from variable.Type, this decides which range struct Value
        /// builds. Any type other than byte, short or int falls through to LongRange.
        /// </summary>
        private Type type;
        /// <summary>
        /// Gets a value to return a user value.
        /// </summary>
        public object Value
        {
            get
            {
                if (type == typeof(Report.ByteRange))
                {
                    // A failed parse leaves the bound at 0. For example, "300" overflows a byte,
                    // so that bound becomes 0, and an empty box also gives 0.
                    byte.TryParse(textBoxFrom.Text, out var fromByte);
                    byte.TryParse(textBoxTo.Text, out var toByte);
                    return new Report.ByteRange(fromByte, toByte);
                }

                if (type == typeof(Report.ShortRange))
                {
                    short.TryParse(textBoxFrom.Text, out var fromShort);
                    short.TryParse(textBoxTo.Text, out var toShort);
                    return new Report.ShortRange(fromShort, toShort);
                }

                if (type == typeof(Report.IntRange))
                {
                    int.TryParse(textBoxFrom.Text, out var fromInt);
                    int.TryParse(textBoxTo.Text, out var toInt);
                    return new Report.IntRange(fromInt, toInt);
                }

                // This is the fallback for every other type, LongRange included.
                long.TryParse(textBoxFrom.Text, out var fromLong);
                long.TryParse(textBoxTo.Text, out var toLong);
                return new Report.LongRange(fromLong, toLong);
            }
        }

        #endregion

        #region Methods

        private void DoTheming()
        {
            labelFrom.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelTo.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // Only StiDialogInfoRange values are handled. A null bound leaves its text box
            // unchanged.
            if (e.NewValue is StiDialogInfoRange newRange)
            {
                if (newRange.From != null)
                    textBoxFrom.Text = newRange.From.ToString();

                if (newRange.To != null)
                    textBoxTo.Text = newRange.To.ToString();
            }
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                labelFrom = nameScope.Find<global::Avalonia.Controls.TextBlock>("labelFrom");
                textBoxFrom = nameScope.Find<global::Avalonia.Controls.TextBox>("textBoxFrom");
                labelTo = nameScope.Find<global::Avalonia.Controls.TextBlock>("labelTo");
                textBoxTo = nameScope.Find<global::Avalonia.Controls.TextBox>("textBoxTo");
                dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// This delegates to the main constructor with a newly created StiVariable.
        /// </summary>
        public StiRangeLongItemControl()
            : this(new StiVariable())
        {
        }

        /// <summary>
        /// Create a new instance of the StiRangeLongItemControl class.
        /// </summary>
        public StiRangeLongItemControl(StiVariable variable)
        {
            type = variable.Type;
            // This must run before the following lines, because the control fields stay null until
            // InitializeComponent finds them in the name scope.
            InitializeComponent();
            DoTheming();
            // Drop-down selections flow back through ItemChanged into the text boxes. Later lines
            // read this same creator back from dropDownButton.Tag.
            StiRequestFromUserDropDownButtonCreator.Init(dropDownButton).ItemChanged += DropDownButton_ItemChanged;
            labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            // Items are always requested as LongRange, whatever the variable's type, and the loop
            // casts each one to StiLongRangeDialogInfoItem.
            var items = variable.DialogInfo.GetDialogInfoItems(typeof(LongRange), null, null);
            var ranges = new List<StiDialogInfoRange>();
            if (items != null && items.Count > 0)
            {
                foreach (StiLongRangeDialogInfoItem item in items)
                {
                    var range = new StiDialogInfoRange(item.From, item.To, item.Value);

                    ranges.Add(range);
                }
            }

            ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).SetListRanges(ranges);

            // The button is shown only when at least one predefined range exists.
            dropDownButton.IsVisible = dropDownButton.IsVisible = ranges.Count > 0;

            // With user values disallowed, the drop-down is the only way to change the boxes.
            if (!variable.DialogInfo.AllowUserValues)
            {
                textBoxFrom.IsReadOnly = true;
                textBoxTo.IsReadOnly = true;
            }

            // FromVariable copies the variable's current range, and First selects the first list
            // entry. Any other mode leaves the boxes empty, so Value yields 0 to 0.
            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    {
                        if (variable.ValueObject is Report.Range range)
                        {
                            textBoxFrom.Text = range.FromObject.ToString();
                            textBoxTo.Text = range.ToObject.ToString();
                        }
                        break;
                    }
                case StiSelectionMode.First:
                    {
                        if (ranges != null && ranges.Count > 0)
                            ((StiRequestFromUserDropDownButtonCreator)dropDownButton.Tag).ListBox.SelectedIndex = 0;
                        break;
                    }
            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// This loads XAML only when loadXaml is true. Unlike the private overload, it sets each
        /// field to null when no name scope is found.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            this.labelFrom = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelFrom");
            this.textBoxFrom = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBox>("textBoxFrom");
            this.labelTo = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("labelTo");
            this.textBoxTo = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBox>("textBoxTo");
            this.dropDownButton = this.FindNameScope()?.Find<Stimulsoft.Report.Viewer.Avalonia.Controls.StiDropDownButton>("dropDownButton");
        }

        #endregion
    }
}
