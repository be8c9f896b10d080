/*
 * A parameter editor for a range of GUIDs. The user can type both ends as text, fill either end
 * with a newly generated GUID, or pick a predefined range from a drop-down. The constructor loads
 * the markup and wires the drop-down's change handler. It then builds the predefined list from the
 * variable's dialog info and applies read-only mode and the initial selection. Value parses both
 * text boxes into a new GuidRange each time it is read.
 */
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Range
{
    public class StiRangeGuidItemControl : UserControl, IStiRangeItemControl
    {
        #region Fields
        internal TextBlock labelFrom;
        internal TextBox textBoxFrom;
        internal Button buttonNewGuidFrom;
        internal TextBlock labelTo;
        internal TextBox textBoxTo;
        internal Button buttonNewGuidTo;
        internal StiDropDownButton dropDownButton;
        #endregion

        #region IStiRangeItemControl.Properties
        public object Value
        {
            get
            {
                var guidFrom = Guid.Empty;
                // Text that does not parse, including empty text, gives Guid.Empty for that end,
                // so reading Value does not throw; for example "abc" and "" give a range from
                // Guid.Empty to Guid.Empty.
                if (!Guid.TryParse(this.textBoxFrom.Text, out guidFrom))
                    guidFrom = Guid.Empty;

                var guidTo = Guid.Empty;
                if (!Guid.TryParse(this.textBoxTo.Text, out guidTo))
                    guidTo = Guid.Empty;

                return new GuidRange(guidFrom, guidTo);
            }
        }
        #endregion

        #region Methods
        private void DoTheming()
        {
            labelFrom.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelTo.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }
        #endregion //Methods

        #region Handlers
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // Only StiDialogInfoRange values are handled. A null end leaves its text box
            // unchanged, so a range with only From set keeps the current To text.
            if (e.NewValue is StiDialogInfoRange dialogInfo)
            {
                if (dialogInfo.From != null)
                    this.textBoxFrom.Text = dialogInfo.From.ToString();

                if (dialogInfo.To != null)
                    this.textBoxTo.Text = dialogInfo.To.ToString();
            }
        }

        private void ButtonNewGuidFrom_Click(object sender, RoutedEventArgs e)
        {
            // Replaces whatever was typed at this end and leaves the To box as it is.
            this.textBoxFrom.Text = Guid.NewGuid().ToString();
        }

        private void ButtonNewGuidTo_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxTo.Text = Guid.NewGuid().ToString();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each field is found by its markup name after loading, and the constructor uses all of
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            var nameScope = this.FindNameScope();
            this.labelFrom = nameScope?.Find<TextBlock>("labelFrom");
            this.textBoxFrom = nameScope?.Find<TextBox>("textBoxFrom");
            this.buttonNewGuidFrom = nameScope?.Find<Button>("buttonNewGuidFrom");
            this.labelTo = nameScope?.Find<TextBlock>("labelTo");
            this.textBoxTo = nameScope?.Find<TextBox>("textBoxTo");
            this.buttonNewGuidTo = nameScope?.Find<Button>("buttonNewGuidTo");
            this.dropDownButton = nameScope?.Find<StiDropDownButton>("dropDownButton");
        }
        #endregion Methods

        #region Constructors
        /// <summary>
        /// Delegates to the main constructor with a new StiVariable, so the drop-down list comes
        /// from that variable's dialog info.
        /// </summary>
        public StiRangeGuidItemControl() : this(new StiVariable())
        {
        }

        public StiRangeGuidItemControl(StiVariable variable)
        {
            this.InitializeComponent();

            this.DoTheming();

            // This runs before the code below that casts dropDownButton.Tag to
            // StiRequestFromUserDropDownButtonCreator.
            var objHelper = StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton);
            objHelper.ItemChanged += this.DropDownButton_ItemChanged;

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            this.buttonNewGuidFrom.Content = StiScaleImagesHelper.ToImage(StiReportViewerImages.SystemParts.SmallRefresh());
            this.buttonNewGuidTo.Content = StiScaleImagesHelper.ToImage(StiReportViewerImages.SystemParts.SmallRefresh());

            var listRanges = new List<StiDialogInfoRange>();
            var items = variable.DialogInfo.GetDialogInfoItems(typeof(Report.GuidRange), null, null);
            if (items != null && items.Count > 0)
            {
                // The foreach casts each item to StiGuidRangeDialogInfoItem, so an item of any
                // other type throws InvalidCastException.
                foreach (StiGuidRangeDialogInfoItem item in items)
                {
                    var range = new StiDialogInfoRange(item.From, item.To, item.Value);
                    listRanges.Add(range);
                }
            }

            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListRanges(listRanges);
            // The drop-down is shown only when at least one predefined range exists.
            this.dropDownButton.IsVisible = this.dropDownButton.IsVisible = listRanges.Count > 0;

            // When user values are not allowed, both ends can only be set by the drop-down or by
            // the variable's initial value.
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.IsReadOnly = true;
                this.textBoxTo.IsReadOnly = true;
                this.buttonNewGuidFrom.IsVisible = false;
                this.buttonNewGuidTo.IsVisible = false;
            }

            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    // Only a Report.Range value is copied. Its ends are shown as strings through
                    // ToString.
                    if (variable.ValueObject is Report.Range valueObject)
                    {
                        this.textBoxFrom.Text = valueObject.FromObject.ToString();
                        this.textBoxTo.Text = valueObject.ToObject.ToString();
                    }
                    break;

                case StiSelectionMode.First:
                    if (listRanges != null && listRanges.Count > 0)
                    {
                        var dropDownButtonCreator = (StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag;
                        // Preselects entry 0 of the list built above. When there are no predefined
                        // ranges, nothing is selected.
                        dropDownButtonCreator.ListBox.SelectedIndex = 0;
                    }
                    break;
            }
        }
        #endregion	//Constructors
    }
}
