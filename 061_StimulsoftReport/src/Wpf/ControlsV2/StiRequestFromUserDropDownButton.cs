/*
 * Drop-down button for a request-from-user variable that shows the allowed values in a fixed-size
 * list box inside its popup. SetListValues fills the list with image-and-text panels or, for plain
 * values, with StiDialogInfoValueTemp wrappers, and adds a search box when there are more than ten
 * plain values. SetListRanges appends range objects to the same list. Picking an item raises
 * ItemChanged with the underlying value and unchecks the button. GetActualValue turns the current
 * selection back into its key text.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.RequestFromUser;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiRequestFromUserDropDownButton : DropDownButton
    {
        #region Properties
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiRequestFromUserDropDownButton;

        /// <summary>
        /// GetString uses this when it builds the text of plain values, so set it before calling
        /// SetListValues.
        /// </summary>
        internal StiVariable Variable { get; set; }
        #endregion

        #region Methods
        internal void SetListValues(List<StiDialogInfoValue> listValues)
        {
            // ItemsSource is reset first because WPF does not allow Items.Clear while an items
            // source is in use.
            listBox.ItemsSource = null;
            listBox.Items.Clear();

            //Clear search filter
            if (stackPanelFilter != null)
                stackPanelFilter.Children.Clear();


            // With no values the whole button is collapsed. Otherwise it is made visible again,
            // since an earlier call may have collapsed it.
            if (listValues != null && listValues.Count > 0)
            {
                Visibility = Visibility.Visible;
                // Image values are added as separate StackPanel items rather than through
                // ItemsSource, so they never get a search box.
                if (IsImageValue)
                {
                    #region Reading lists
                    for (int index = 0; index < listValues.Count; index++)
                    {
                        StiDialogInfoValue dialogValue = listValues[index];

                        var sp = new StackPanel { Orientation = Orientation.Horizontal };

                        var image = new Image { Width = 30, Height = 13 };
                        if (dialogValue.Key is System.Drawing.Image)
                            image.Source = StiWpfImageHelper.GetBitmapImageFromImage(dialogValue.Key as System.Drawing.Image);

                        var textBlockItem = new TextBlock { Margin = new Thickness(6, 0, 2, 0), Text = dialogValue.GetString() };

                        sp.Children.Add(image);
                        sp.Children.Add(textBlockItem);

                        // The Tag keeps the original value, so the selection handler and
                        // GetActualValue can recover it.
                        sp.Tag = dialogValue;
                        listBox.Items.Add(sp);
                    }
                    #endregion
                }
                else
                {
                    var listValuesTemp = new List<StiDialogInfoValueTemp>();
                    foreach (var item in listValues)
                    {
                        // The text is computed once here with the Variable, and both the list
                        // display and Filter use this stored string.
                        listValuesTemp.Add(new StiDialogInfoValueTemp(item, item.GetString(Variable)));
                    }
                    listBox.ItemsSource = listValuesTemp;

                    if (listValues.Count > 10)
                    {
                        #region Add search filter
                        // The filter grid is created only once and inserted into the root's
                        // auto-height row 0. Later calls reuse it after SetListValues has emptied
                        // its children.
                        if (stackPanelFilter == null)
                        {
                            stackPanelFilter = new Grid();
                            stackPanelFilter.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                            stackPanelFilter.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                            stackPanelRoot.Children.Insert(0, stackPanelFilter);
                        }

                        // Placeholder shown over the empty search box. Hit testing is off, so
                        // clicks reach the text box beneath it in the same row 0.
                        var textBlockNull = new TextBlock { Text = StiLocalization.Get("FormViewer", "Find"), Margin = new Thickness(8, 6, 8, 6), IsHitTestVisible = false };
                        textBlockNull.Foreground = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#cacaca")));

                        // Each call replaces the text box with a new one, and Filter reads this
                        // field.
                        textBoxFilter = new StiTextBox { Margin = new Thickness(4) };
                        textBoxFilter.TextChanged += (s, e) =>
                        {
                            // Marks the event handled so it does not bubble further, hides the
                            // placeholder once text is typed, and runs Filter again over the
                            // list's default view.
                            e.Handled = true;
                            textBlockNull.Visibility = string.IsNullOrEmpty(textBoxFilter.Text) ? Visibility.Visible : Visibility.Collapsed;
                            CollectionViewSource.GetDefaultView(listBox.ItemsSource).Refresh();
                        };

                        var horizontalSeparator = new StiHorizontalDotSeparator();
                        horizontalSeparator.SetValue(Grid.RowProperty, 1);

                        stackPanelFilter.Children.Add(textBoxFilter);
                        stackPanelFilter.Children.Add(textBlockNull);
                        stackPanelFilter.Children.Add(horizontalSeparator);

                        var view = (CollectionView)CollectionViewSource.GetDefaultView(listBox.ItemsSource);
                        view.Filter = Filter;
                        #endregion
                    }
                }
            }
            else Visibility = Visibility.Collapsed;
        }
        
        /// <summary>
        /// Ranges are added to Items directly and nothing is cleared first; WPF allows adding to
        /// Items only while ItemsSource is null.
        /// </summary>
        internal void SetListRanges(List<StiDialogInfoRange> listRanges)
        {
            if (listRanges != null && listRanges.Count > 0)
            {
                foreach (var range in listRanges)
                {
                    listBox.Items.Add(range);
                }
            }
        }

        /// <summary>
        /// Unwraps the selection to its StiDialogInfoValue: from a list item's Tag, a wrapper's
        /// Value, a panel's Tag, or the item itself. It returns that value's key as text, or an
        /// empty string when nothing is selected.
        /// </summary>
        internal string GetActualValue()
        {
            object keyValue;

            if (listBox.SelectedItem is StiListBoxItem)
                keyValue = ((StiListBoxItem)listBox.SelectedItem).Tag;
            else if (listBox.SelectedItem is StiDialogInfoValueTemp)
            {
                var selectedItem = (StiDialogInfoValueTemp)listBox.SelectedItem;
                keyValue = selectedItem.Value;
            }
            else if (listBox.SelectedItem is StackPanel)
                keyValue = ((StackPanel)listBox.SelectedItem).Tag;
            else
                keyValue = listBox.SelectedItem;

            if (keyValue != null)
                return ((StiDialogInfoValue)keyValue).Key.ToString();

            return string.Empty;
        }

        /// <summary>
        /// Keeps every item while the search box is empty. Otherwise it keeps items whose stored
        /// Text contains the search text, ignoring case, so "lon" matches "London".
        /// </summary>
        private bool Filter(object item)
        {

            if (string.IsNullOrEmpty(textBoxFilter.Text))
                return true;
            else
                return ((item as StiDialogInfoValueTemp).Text.IndexOf(textBoxFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var popup = GetTemplateChild("Popup") as Popup;
            if (popup != null)
            {
                popup.Placement = PlacementMode.Custom;
                popup.CustomPopupPlacementCallback = PopupWindow_CustomPopupPlacementCallback;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Selects the image-panel branch of SetListValues, so it must be set before that call.
        /// </summary>
        private bool isImageValue = false;
        public bool IsImageValue
        {
            get
            {
                return isImageValue;
            }

            set
            {
                isImageValue = value;
            }
        }
        #endregion

        #region Handlers


        /// <summary>
        /// Right-aligns the popup with a scaled 5-pixel inset and overlaps the bottom of the button
        /// by the same amount. With factor 1, a 260-wide popup and a 30-wide button, x = -5 - 230 =
        /// -235. The popup's right edge then ends at 25, five pixels inside the button's right
        /// edge, and its top sits at the button height minus 5.
        /// </summary>
        CustomPopupPlacement[] PopupWindow_CustomPopupPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            double x = -5 * StiScale.Factor;
            x -= popupSize.Width - targetSize.Width;

            return new CustomPopupPlacement[]
                {
                    new CustomPopupPlacement(new Point(x, (targetSize.Height - 5 * StiScale.Factor)), PopupPrimaryAxis.Horizontal)
                };
        }
        #endregion

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stops SelectionChanged from bubbling to the button's ancestors. Each known item kind
            // raises ItemChanged with its underlying value and unchecks the button; a null
            // selection, as after the list is cleared, raises nothing.
            e.Handled = true;
            if (listBox.SelectedItem is StiDialogInfoValueTemp temp)
            {
                var dialogValue = temp.Value;
                InvokeItemChanged(dialogValue);
                IsChecked = false;
            }
            else if (listBox.SelectedItem is StiListBoxItem)
            {
                var dialogValue = (StiDialogInfoValue)((StiListBoxItem)listBox.SelectedItem).Tag;
                InvokeItemChanged(dialogValue);
                IsChecked = false;
            }
            else if (listBox.SelectedItem is StiDialogInfoRange)
            {
                // A range is passed on as the StiDialogInfoRange object itself, not converted to a
                // value.
                InvokeItemChanged(listBox.SelectedItem);
                IsChecked = false;
            }
            else if (listBox.SelectedItem is StackPanel)
            {
                var dialogValue = ((StackPanel)listBox.SelectedItem).Tag;
                InvokeItemChanged(dialogValue);
                IsChecked = false;
            }
            else if (listBox.SelectedItem is StiDialogInfoValue)
            {
                var dialogValue = (StiDialogInfoValue)listBox.SelectedItem;
                InvokeItemChanged(dialogValue);
                IsChecked = false;
            }
        }

        #region Events
        public event StiRequestFromUserInfoValueEventHandlers ItemChanged;

        private void InvokeItemChanged(object value)
        {
            ItemChanged?.Invoke(this, new StiRequestFromUserInfoValueEventArgs(value));
        }
        #endregion

        #region Constructor
        public StiRequestFromUserDropDownButton()
        {
            // In the root grid, row 0 sizes to its content and holds the optional search box. Row
            // 1 takes the remaining space and holds the list, which has a fixed size of 260 by
            // 200.
            stackPanelRoot = new Grid();
            stackPanelRoot.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.0, GridUnitType.Auto) });
            stackPanelRoot.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.0, GridUnitType.Star) });

            listBox = new StiListBox { BorderBrush = null, Width = 260, Height = 200 };
            listBox.SetValue(Grid.RowProperty, 1);
            listBox.SelectionChanged += ListBox_SelectionChanged;
            stackPanelRoot.Children.Add(listBox);

            DropDownContent = stackPanelRoot;

            // Each opening empties the search box, and through TextChanged that shows all values
            // again.
            Opened += This_Opened;
        }

        private void This_Opened(object sender, RoutedEventArgs e)
        {
            if (textBoxFilter != null)
                textBoxFilter.Text = "";
        }

        private Grid stackPanelRoot;
        private Grid stackPanelFilter;
        private StiTextBox textBoxFilter;
        internal StiListBox listBox;
        #endregion

        /// <summary>
        /// Wrapper that pairs a dialog value with its display text. ToString returns that text, so
        /// a default item display shows it.
        /// </summary>
        internal class StiDialogInfoValueTemp
        {
            public StiDialogInfoValue Value { get; }

            public string Text { get; set; }

            public StiDialogInfoValueTemp(StiDialogInfoValue value, string text)
            {
                this.Value = value;
                this.Text = text;
            }

            public override string ToString()
            {
                return Text;
            }
        }
    }
}
