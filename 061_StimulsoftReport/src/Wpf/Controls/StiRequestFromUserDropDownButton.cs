/*
 * A WPF drop-down button that lists the values or ranges offered for a report variable in a popup
 * and reports the user's pick through ItemChanged. SetListValues rebuilds the list each time it is
 * called. Image values become horizontal StackPanels tagged with their value. Other values are
 * wrapped in StiDialogInfoValueTemp and bound through ItemsSource, and more than ten of them also
 * add a filter box above the list. SetListRanges appends range objects directly to Items. The
 * selection handler and GetActualValue each unwrap whichever item shape the list holds, and a
 * custom placement callback positions the popup against the button.
 */
namespace Stimulsoft.Report.Wpf.Controls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiRequestFromUserDropDownButton : Stimulsoft.Controls.Wpf.ControlsV3.StiDropDownButtonV2
    {
        public StiRequestFromUserDropDownButton()
        {
            // Row 0 is auto-sized for the optional filter box and row 1 takes the remaining space
            // for the list; the filter box is later inserted with no Grid.Row set, so it defaults
            // to row 0 above the list.
            this.stackPanelRoot = new System.Windows.Controls.Grid();
            stackPanelRoot.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new System.Windows.GridLength(1.0, System.Windows.GridUnitType.Auto) });
            stackPanelRoot.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new System.Windows.GridLength(1.0, System.Windows.GridUnitType.Star) });

            this.listBox = new Stimulsoft.Controls.Wpf.ControlsV3.StiListBox
            {
                Margin = new System.Windows.Thickness(6),
                Width = 260,
                Height = 200
            };
            this.listBox.SetValue(System.Windows.Controls.Grid.RowProperty, 1);
            stackPanelRoot.Children.Add(this.listBox);
            this.listBox.SelectionChanged += this.ListBox_SelectionChanged;

            this.DropDownContent = stackPanelRoot;
            // Each time the popup opens, the filter text is cleared so the full list shows again.
            this.Opened += this.This_Opened;
        }

        private System.Windows.Controls.Grid stackPanelRoot;
        /// <summary>
        /// Created only by SetListValues when more than ten non-image values arrive; the field
        /// keeps its last box even after later calls remove it from the grid.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox textBoxFilter;
        internal Stimulsoft.Controls.Wpf.ControlsV3.StiListBox listBox;

        public Stimulsoft.Report.Dictionary.StiVariable Variable { get; set; }

        public void SetListValues(System.Collections.Generic.List<Stimulsoft.Report.Wpf.RequestFromUser.StiDialogInfoValue> listValues)
        {
            // ItemsSource is cleared first because WPF does not allow Items to be modified while
            // an ItemsSource is bound.
            this.listBox.ItemsSource = null;
            this.listBox.Items.Clear();

            // Removes the box added by an earlier call so repeated calls do not stack filter
            // boxes.
            if (this.textBoxFilter != null && this.stackPanelRoot.Children.Contains(this.textBoxFilter))
                this.stackPanelRoot.Children.Remove(this.textBoxFilter);

            bool filter = false;
            if (listValues != null && listValues.Count > 0)
            {
                // The button hides itself entirely when the list is null or empty.
                this.Visibility = System.Windows.Visibility.Visible;

                if (this.IsImageValue)
                {
                    for (int index = 0; index < listValues.Count; index++)
                    {
                        Report.Wpf.RequestFromUser.StiDialogInfoValue value = listValues[index];

                        var panel = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };

                        var image = new System.Windows.Controls.Image { Width = 30, Height = 13 };
                        // Keys that are not System.Drawing.Image leave the image empty, but its
                        // 30x13 slot still keeps the text aligned.
                        if (value.Key is System.Drawing.Image)
                            image.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetBitmapImageFromImage(value.Key as System.Drawing.Image);

                        var textBlock = new System.Windows.Controls.TextBlock
                        {
                            Margin = new System.Windows.Thickness(6, 0, 2, 0),
                            Text = value.GetString(null)
                        };

                        panel.Children.Add(image);
                        panel.Children.Add(textBlock);
                        // The Tag carries the value so selection handling and GetActualValue can
                        // recover it from the panel.
                        panel.Tag = value;
                        this.listBox.Items.Add(panel);
                    }
                }
                else
                {
                    var tempList = new System.Collections.Generic.List<StiDialogInfoValueTemp>();
                    foreach (Report.Wpf.RequestFromUser.StiDialogInfoValue value in listValues)
                    {
                        // The display text is computed once here with the current Variable and
                        // returned by the wrapper's ToString.
                        tempList.Add(new StiDialogInfoValueTemp(value, value.GetString(this.Variable)));
                    }
                    this.listBox.ItemsSource = tempList;

                    // The filter box appears from eleven values upward; exactly ten values get no
                    // filter.
                    if (listValues.Count > 10)
                    {
                        filter = true;

                        this.textBoxFilter = new Stimulsoft.Controls.Wpf.ControlsV3.StiTextBoxWithWatermark
                        {
                            Watermark = Stimulsoft.Base.Localization.StiLocalization.Get("FormViewer", "Find"),
                            Margin = new System.Windows.Thickness(6, 6, 6, 0)
                        };
                        this.textBoxFilter.TextChanged += (sender, e) =>
                        {
                            e.Handled = true;
                            // Refreshing the default view reruns Filter over every item on each
                            // keystroke.
                            System.Windows.Data.CollectionViewSource.GetDefaultView(this.listBox.ItemsSource).Refresh();
                        };
                        stackPanelRoot.Children.Insert(0, this.textBoxFilter);

                        // This is the same default view that the TextChanged handler refreshes, so
                        // the predicate and the refresh act on one view.
                        var cvs = (System.Windows.Data.CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(this.listBox.ItemsSource);
                        cvs.Filter = this.Filter;
                    }
                }
            }
            else
            {
                this.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Without a filter box the list is drawn borderless with a narrower margin.
            if (!filter)
            {
                this.listBox.BorderThickness = new System.Windows.Thickness(0);
                this.listBox.Margin = new System.Windows.Thickness(2);
            }
        }

        public void SetListRanges(System.Collections.Generic.List<Stimulsoft.Report.Wpf.RequestFromUser.StiDialogInfoRange> listRanges)
        {
            if (listRanges != null && listRanges.Count > 0)
            {
                foreach (Report.Wpf.RequestFromUser.StiDialogInfoRange range in listRanges)
                {
                    this.listBox.Items.Add(range);
                }
            }
        }

        public string GetActualValue()
        {
            Report.Wpf.RequestFromUser.StiDialogInfoValue value;
            // Checks the possible item shapes in turn; an empty selection falls to the final cast,
            // yields null and returns an empty string.
            if (this.listBox.SelectedItem is Stimulsoft.Controls.Wpf.ControlsV3.StiListBoxItem)
            {
                value = (Report.Wpf.RequestFromUser.StiDialogInfoValue)((Stimulsoft.Controls.Wpf.ControlsV3.StiListBoxItem)this.listBox.SelectedItem).Tag;
            }
            else if (this.listBox.SelectedItem is System.Windows.Controls.StackPanel)
            {
                value = (Report.Wpf.RequestFromUser.StiDialogInfoValue)((System.Windows.Controls.StackPanel)this.listBox.SelectedItem).Tag;
            }
            else if (this.listBox.SelectedItem is StiDialogInfoValueTemp)
            {
                var temp = (StiDialogInfoValueTemp)this.listBox.SelectedItem;
                value = temp.Value;
            }
            else
            {
                value = (Report.Wpf.RequestFromUser.StiDialogInfoValue)this.listBox.SelectedItem;
            }
            // Returns the Key's string form, not the displayed text.
            if (value != null)
                return value.Key.ToString();
            else
                return string.Empty;
        }

        private bool Filter(object item)
        {
            // An empty filter shows every item.
            if (string.IsNullOrEmpty(this.textBoxFilter.Text))
                return true;

            // Case-insensitive substring match on GetString(null), so typing "ber" keeps an item
            // whose string is "Berlin"; the cast holds because this predicate is only attached to
            // the list of StiDialogInfoValueTemp wrappers.
            return (item as StiDialogInfoValueTemp).Value.GetString(null).IndexOf(this.textBoxFilter.Text, System.StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Custom placement is applied only when the template provides a part named "Popup".
            var popupWindow = this.GetTemplateChild("Popup") as System.Windows.Controls.Primitives.Popup;
            if (popupWindow != null)
            {
                popupWindow.Placement = System.Windows.Controls.Primitives.PlacementMode.Custom;
                popupWindow.CustomPopupPlacementCallback = this.PopupWindow_CustomPopupPlacementCallback;
            }
        }

        public bool IsImageValue { get; set; }

        private void This_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.textBoxFilter != null)
                this.textBoxFilter.Text = "";
        }

        private System.Windows.Controls.Primitives.CustomPopupPlacement[] PopupWindow_CustomPopupPlacementCallback(System.Windows.Size popupSize, System.Windows.Size targetSize, System.Windows.Point offset)
        {
            // Puts the popup's right edge 5 scaled units left of the button's right edge: with
            // factor 1, popup width 272 and button width 24, x = -5 - 248 = -253, so the right
            // edge lands at 19 = 24 - 5.
            double x = -5 * Stimulsoft.Base.StiScale.Factor;
            x -= popupSize.Width - targetSize.Width;

            // The vertical offset makes the popup overlap the bottom of the button by 5 scaled
            // units.
            return new System.Windows.Controls.Primitives.CustomPopupPlacement[] { new System.Windows.Controls.Primitives.CustomPopupPlacement(new System.Windows.Point(x, targetSize.Height - 5 * Stimulsoft.Base.StiScale.Factor), System.Windows.Controls.Primitives.PopupPrimaryAxis.Horizontal) };
        }

        private void ListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Marked handled so the list's selection change does not bubble to parent selectors.
            e.Handled = true;

            // Each recognised shape passes the underlying StiDialogInfoValue, or the range itself,
            // to ItemChanged and then clears IsChecked.
            if (this.listBox.SelectedItem is StiDialogInfoValueTemp)
            {
                Report.Wpf.RequestFromUser.StiDialogInfoValue value = ((StiDialogInfoValueTemp)this.listBox.SelectedItem).Value;

                this.InvokeItemChanged(value);
                this.IsChecked = false;
            }
            else if (this.listBox.SelectedItem is Stimulsoft.Controls.Wpf.ControlsV3.StiListBoxItem)
            {
                Report.Wpf.RequestFromUser.StiDialogInfoValue value = (Report.Wpf.RequestFromUser.StiDialogInfoValue)((Stimulsoft.Controls.Wpf.ControlsV3.StiListBoxItem)this.listBox.SelectedItem).Tag;
                this.InvokeItemChanged(value);
                this.IsChecked = false;
            }
            else if (this.listBox.SelectedItem is Report.Wpf.RequestFromUser.StiDialogInfoRange)
            {
                this.InvokeItemChanged(this.listBox.SelectedItem);
                this.IsChecked = false;
            }
            else if (this.listBox.SelectedItem is System.Windows.Controls.StackPanel)
            {
                this.InvokeItemChanged(((System.Windows.Controls.StackPanel)this.listBox.SelectedItem).Tag);
                this.IsChecked = false;
            }
            else if (this.listBox.SelectedItem is Report.Wpf.RequestFromUser.StiDialogInfoValue)
            {
                Report.Wpf.RequestFromUser.StiDialogInfoValue value = (Report.Wpf.RequestFromUser.StiDialogInfoValue)this.listBox.SelectedItem;
                this.InvokeItemChanged(value);
                this.IsChecked = false;
            }
        }

        /// <summary>
        /// Pairs a value with its precomputed display text, so the bound list shows Text through
        /// ToString while selection still reaches the original value.
        /// </summary>
        public class StiDialogInfoValueTemp
        {
            public StiDialogInfoValueTemp(Stimulsoft.Report.Wpf.RequestFromUser.StiDialogInfoValue value, string text)
            {
                this.Value = value;
                this.Text = text;
            }

            public Stimulsoft.Report.Wpf.RequestFromUser.StiDialogInfoValue Value { get; }

            public string Text { get; set; }

            public override string ToString()
            {
                return this.Text;
            }
        }

        public event Stimulsoft.Report.Wpf.RequestFromUser.StiRequestFromUserInfoValueEventHandlers ItemChanged;

        private void InvokeItemChanged(object value)
        {
            // Listeners receive either a StiDialogInfoValue or a StiDialogInfoRange, depending on
            // which list produced the selection.
            this.ItemChanged?.Invoke(this, new Report.Wpf.RequestFromUser.StiRequestFromUserInfoValueEventArgs(value));
        }
    }
}
