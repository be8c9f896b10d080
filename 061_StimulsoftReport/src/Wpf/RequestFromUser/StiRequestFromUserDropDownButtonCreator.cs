/*
 * Turns a drop-down button into a picker for a variable's allowed values or ranges and reports the
 * user's choice through ItemChanged. Init builds the creator, stores it in the button's Tag and
 * puts a Grid into the drop-down, with an auto-height row for an optional filter box and a star
 * row for the list box. SetListValues fills the list either with image rows (StackPanels tagged
 * with their value) or with StiDialogInfoValueTemp wrappers, adding a filter box when there are
 * more than ten text values. Picking an item raises ItemChanged with the value and its first
 * label, then closes the popup; GetActualValue reads the key of whatever is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Wpf.RequestFromUser
{
    internal sealed class StiRequestFromUserDropDownButtonCreator
    {
        #region Fields
        private StiDropDownButtonV2 button;
        private Grid panelRoot;
        private StiTextBox textBoxFilter;
        #endregion

        #region Properties
        public StiListBox ListBox { get; private set; }

        public StiVariable Variable { get; set; }

        public bool IsBoolean { get; set; }

        public void SetListValues(List<StiDialogInfoValue> listValues)
        {
            // ItemsSource is cleared first because WPF forbids changing Items while an ItemsSource
            // is bound, so Items.Clear would throw after an earlier text fill.
            this.ListBox.ItemsSource = null;
            this.ListBox.Items.Clear();

            // The filter box from an earlier fill is taken out, so a refill with ten or fewer
            // values, or with images, shows no filter.
            if (this.textBoxFilter != null && this.panelRoot.Children.Contains(this.textBoxFilter))
            {
                this.panelRoot.Children.Remove(this.textBoxFilter);
            }

            // Only when the filter box is shown does the list keep its border and its 6-pixel
            // margin; otherwise both are reduced below.
            var useVSM = false;

            // A null or empty list hides the button entirely.
            if (listValues != null && listValues.Count > 0)
            {
                this.button.Visibility = Visibility.Visible;

                if (this.IsImageValue)
                {
                    // Each image row draws the key as a 30×13 image when the key is a
                    // System.Drawing.Image and shows text built without the variable; the Tag
                    // keeps the value so selection and GetActualValue can recover it.
                    for (int index = 0; index < listValues.Count; index++)
                    {
                        var dialogInfoValue = listValues[index];
                        StackPanel panel = new StackPanel() { Orientation = Orientation.Horizontal };
                        Image panelImage = new Image() { Width = 30.0, Height = 13.0 };
                        if (dialogInfoValue.Key is System.Drawing.Image key)
                            panelImage.Source = StiWpfControlsImageHelper.GetBitmapImageFromImage(key);

                        TextBlock panelText = new TextBlock() { Margin = new Thickness(6, 0, 2, 0), Text = dialogInfoValue.GetString(null, false) };
                        panel.Children.Add(panelImage);
                        panel.Children.Add(panelText);
                        panel.Tag = dialogInfoValue;

                        this.ListBox.Items.Add(panel);
                    }
                }
                else
                {
                    // The text is computed once with the variable and kept in the wrapper, where
                    // it serves both for display through ToString and for Filter.
                    var list = new List<StiDialogInfoValueTemp>();
                    foreach (var dialogInfoValue in listValues)
                    {
                        list.Add(new StiDialogInfoValueTemp(dialogInfoValue, dialogInfoValue.GetString(this.Variable, false)));
                    }

                    this.ListBox.ItemsSource = list;

                    // With 11 values a filter box is added; with exactly 10 it is not.
                    if (listValues.Count > 10)
                    {
                        useVSM = true;

                        this.textBoxFilter = new StiTextBoxWithWatermark
                        {
                            IsReadOnly = false,
                            Watermark = StiLocalization.Get("FormViewer", "Find"),
                            Margin = new Thickness(6, 6, 6, 0),
                        };

                        // Each change of the filter text refreshes the default view, which reruns
                        // Filter over every wrapper.
                        this.textBoxFilter.TextChanged += (sender, e) =>
                        {
                            CollectionViewSource.GetDefaultView(ListBox.ItemsSource).Refresh();
                        };

                        this.panelRoot.Children.Add(this.textBoxFilter);

                        // The predicate is set on the same default view the list box displays, so
                        // filtering hides rows without touching the list itself.
                        var viewSource = CollectionViewSource.GetDefaultView(ListBox.ItemsSource) as CollectionView;
                        viewSource.Filter = new Predicate<object>(Filter);
                    }
                }
            }
            else
            {
                this.button.Visibility = Visibility.Collapsed;
            }

            if (!useVSM)
            {
                this.ListBox.BorderThickness = new Thickness(0);
                this.ListBox.Margin = new Thickness(2, 2, 2, 2);
            }
        }

        /// <summary>
        /// Ranges are appended as items without clearing anything first; a null or empty list adds
        /// nothing.
        /// </summary>
        public void SetListRanges(List<StiDialogInfoRange> listRanges)
        {
            if (listRanges != null && listRanges.Count > 0)
            {
                foreach (var dialogInfoRange in listRanges)
                {
                    this.ListBox.Items.Add(dialogInfoRange);
                }
            }
        }

        /// <summary>
        /// The selection is tried as a list-box item, a wrapper, an image row, then a bare
        /// StiDialogInfoValue; the value's Key is returned, or an empty string when nothing is
        /// selected or no shape yields a value.
        /// </summary>
        public object GetActualValue()
        {
            StiDialogInfoValue value;
            if (this.ListBox.SelectedItem is StiListBoxItem)
            {
                value = (StiDialogInfoValue)(this.ListBox.SelectedItem as StiListBoxItem).Tag;
            }
            else if (this.ListBox.SelectedItem is StiDialogInfoValueTemp)
            {
                var stiDialogInfoValueTemp = (StiDialogInfoValueTemp)(this.ListBox.SelectedItem);
                value = stiDialogInfoValueTemp.Value;
            }
            else if (this.ListBox.SelectedItem is StackPanel)
            {
                value = (this.ListBox.SelectedItem as StackPanel).Tag as StiDialogInfoValue;
            }
            else
            {
                value = this.ListBox.SelectedItem as StiDialogInfoValue;
            }

            if (value != null)
            {
                return value.Key;
            }

            return string.Empty;
        }

        private bool Filter(object item)
        {
            // An empty filter text lets every item through.
            if (string.IsNullOrEmpty(this.textBoxFilter.Text))
                return true;

            // Matching uses the text shown; the test is a case-insensitive substring, so "mar"
            // matches "March".
            var itemText = (item as StiDialogInfoValueTemp).Text;
            return itemText.IndexOf(this.textBoxFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public bool IsImageValue { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Construction goes through Init; the constructor wires the popup content and the events.
        /// </summary>
        private StiRequestFromUserDropDownButtonCreator(StiDropDownButtonV2 button)
        {
            this.button = button;
            button.Tag = this;
            button.AllowCustomPlacement = true;

            this.panelRoot = new Grid();
            // Row 0 (auto height) is where the filter box lands, since it gets no Grid.Row; row 1
            // takes the list box and all remaining space.
            this.panelRoot.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            this.panelRoot.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            this.ListBox = new StiListBox { Margin = new Thickness(6), Width = 260, Height = 200 };
            this.ListBox.SetValue(Grid.RowProperty, 1);
            this.ListBox.SelectionChanged += ListBox_SelectionChanged;
            this.panelRoot.Children.Add(this.ListBox);

            button.DropDownContent = this.panelRoot;
            // Each opening of the popup resets the filter text, which fires TextChanged and shows
            // the full list again.
            button.Opened += This_Opened;
        }

        private void This_Opened(object sender, RoutedEventArgs e)
        {
            if (this.textBoxFilter != null)
                this.textBoxFilter.Text = "";
        }

        public static StiRequestFromUserDropDownButtonCreator Init(StiDropDownButtonV2 button)
        {
            var creator = new StiRequestFromUserDropDownButtonCreator(button);
            button.Tag = creator;

            return creator;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the routed event handled keeps this selection change from bubbling up to
            // parent controls.
            e.Handled = true;

            if (this.ListBox.SelectedItem is StiDialogInfoValueTemp)
            {
                var dialogInfoValueTemp = ((StiDialogInfoValueTemp)this.ListBox.SelectedItem);
                var dialogInfoValue = dialogInfoValueTemp.Value;

                var firstLabel = StiVariableLabelsHelper.GetFirstLabel(dialogInfoValue.Value);
                // For boolean variables the event carries only the key; for others it carries the
                // whole value object.
                this.InvokeItemChanged(this.IsBoolean ? dialogInfoValue.Key : dialogInfoValue, firstLabel);
                this.button.ClosePopup();
            }
            else if (this.ListBox.SelectedItem is StiListBoxItem)
            {
                var dialogInfoValue = (StiDialogInfoValue)(this.ListBox.SelectedItem as StiListBoxItem).Tag;
                var firstLabel = StiVariableLabelsHelper.GetFirstLabel(dialogInfoValue.Value);
                this.InvokeItemChanged(dialogInfoValue, firstLabel);
                this.button.ClosePopup();
            }
            else if (this.ListBox.SelectedItem is StiDialogInfoRange)
            {
                var dialogInfoRange = this.ListBox.SelectedItem as StiDialogInfoRange;
                var firstLabel = StiVariableLabelsHelper.GetFirstLabel(dialogInfoRange.Value);
                // A range is passed on as the range object itself, labelled from its Value.
                this.InvokeItemChanged(this.ListBox.SelectedItem, firstLabel);
                this.button.ClosePopup();
            }
            else if (this.ListBox.SelectedItem is StackPanel)
            {
                // Image rows are reported with their tagged value and an empty label.
                this.InvokeItemChanged((this.ListBox.SelectedItem as StackPanel).Tag, "");
                this.button.ClosePopup();
            }
            else if (this.ListBox.SelectedItem is StiDialogInfoValue)
            {
                var dialogInfoValue = this.ListBox.SelectedItem as StiDialogInfoValue;
                var firstLabel = StiVariableLabelsHelper.GetFirstLabel(dialogInfoValue.Value);
                this.InvokeItemChanged(dialogInfoValue, firstLabel);
                this.button.ClosePopup();
            }
        }

        #endregion

        #region ItemChanged
        public event StiRequestFromUserInfoValueEventHandlers ItemChanged;

        /// <summary>
        /// The event is raised only when at least one handler is attached.
        /// </summary>
        private void InvokeItemChanged(object value, string label)
        {
            if (ItemChanged != null)
                ItemChanged(this, new StiRequestFromUserInfoValueEventArgs(value, label));
        }
        #endregion

        /// <summary>
        /// Pairs a value with its display text; ToString returns that text, so the list box shows
        /// it without an item template.
        /// </summary>
        public class StiDialogInfoValueTemp
        {
            #region Properties
            public StiDialogInfoValue Value { get; }

            public string Text { get; set; }
            #endregion

            #region Methods
            public StiDialogInfoValueTemp(StiDialogInfoValue value, string text)
            {
                this.Value = value;
                this.Text = text;
            }

            public override string ToString()
            {
                return this.Text;
            }
            #endregion
        }
    }
}
