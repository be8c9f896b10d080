/*
 * Attaches a flyout holding a selectable list to a drop-down button, so the user can pick a value
 * for a report variable. Init builds the helper and wires the flyout and list box; callers then
 * fill the list with SetListValues or SetListRanges. Text values are wrapped together with their
 * display text, so a filter box, added for lists of more than ten values, can narrow them; image
 * values become panels that carry the value in Tag. Selecting an item raises ItemChanged with the
 * underlying value and closes the flyout, and GetActualValue reads the key of the current
 * selection.
 */
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters
{
    internal sealed class StiRequestFromUserDropDownButtonCreator
    {
        private DropDownButton button;
        private Grid panelRoot;  
        private TextBox textBoxFilter;
        /// <summary>
        /// Wrappers for the current text list; null until a text list is first set, and the source
        /// that the filter box queries.
        /// </summary>
        private List<StiDialogInfoValueTemp> items;

        /// <summary>
        /// The list box is placed in row 1 of the grid, so a filter box added later with no row set
        /// falls into row 0, the auto-height row above it.
        /// </summary>
        private StiRequestFromUserDropDownButtonCreator(DropDownButton button)
        {
            this.button = button;
            this.button.Tag = this;

            this.panelRoot = new Grid();
            this.panelRoot.RowDefinitions.Add(new RowDefinition(1, GridUnitType.Auto));
            this.panelRoot.RowDefinitions.Add(new RowDefinition(1, GridUnitType.Star));
            this.ListBox = new ListBox
            {
                Width = 260,
                Height = 260
            };
            this.ListBox.SetValue(Grid.RowProperty, 1);
            this.ListBox.SelectionChanged += ListBox_SelectionChanged;
            this.panelRoot.Children.Add(this.ListBox);

            var flayout = new Flyout
            {
                Placement = PlacementMode.BottomEdgeAlignedRight,
                Content = this.panelRoot,
            };
            // Clearing the filter each time the flyout opens fires TextChanged, which puts the
            // full list back.
            flayout.Opened += This_Opened;

            this.button.Flyout = flayout;
        }
        /// <summary>
        /// Storing the helper in the button's Tag lets it be found again from the button alone.
        /// </summary>
        public static StiRequestFromUserDropDownButtonCreator Init(DropDownButton button)
        {
            StiRequestFromUserDropDownButtonCreator panelCreator = new StiRequestFromUserDropDownButtonCreator(button);
            button.Tag = panelCreator;

            return panelCreator;
        }

        public ListBox ListBox { get; private set; }

        public Stimulsoft.Report.Dictionary.StiVariable Variable { get; set; }

        /// <summary>
        /// Clears the old source and any earlier filter box before rebuilding, so repeated calls
        /// never stack filter boxes. A null or empty list hides the button instead.
        /// </summary>
        public void SetListValues(List<StiDialogInfoValue> listValues)
        {
            this.ListBox.ItemsSource = null;
            if (this.textBoxFilter != null && this.panelRoot.Children.Contains(this.textBoxFilter))
                this.panelRoot.Children.Remove(this.textBoxFilter);

            bool visibleTextBoxFilter = false;
            if (listValues != null && listValues.Count > 0)
            {
                this.button.IsVisible = true;

                // IsImageValue must be set before this call, because it decides which kind of
                // entry is built.
                if (this.IsImageValue)
                {
                    var listPanels = new List<StackPanel>();
                    for (var i = 0; i < listValues.Count; ++i)
                    {
                        var value = listValues[i];
                        var image = new Image()
                        {
                            Width = 30,
                            Height = 13
                        };
                        // Only keys that are System.Drawing.Image get a 30x13 thumbnail; any other
                        // key shows an empty image beside its text.
                        if (value.Key is System.Drawing.Image typedImage)
                        {
                            image.Source = StiAvaloniaControlsImageHelper.GetBitmapImageFromImage(typedImage);
                        }

                        var text = new TextBlock()
                        {
                            Margin = new(6, 0, 2, 0),
                            Text = value.GetString()
                        };

                        var panel = new StackPanel()
                        {
                            Tag = value,
                            Orientation = Orientation.Horizontal,
                        };
                        panel.Children.Add(image);
                        panel.Children.Add(text);

                        listPanels.Add(panel);
                    }
                    this.ListBox.ItemsSource = listPanels;
                }
                else
                {
                    this.items = new();
                    foreach (var value in listValues)
                    {
                        // The text is computed once, using the current Variable, so Variable
                        // should be set before this call; the filter matches against this stored
                        // text.
                        this.items.Add(new StiDialogInfoValueTemp(value, value.GetString(Variable)));
                    }
                    // A copy is given to the list box, so the stored items list is never the bound
                    // source itself.
                    this.ListBox.ItemsSource = this.items.ToList();

                    // Only 11 or more values get a filter box; a list of exactly 10 is shown
                    // without one.
                    if (listValues.Count > 10)
                    {
                        visibleTextBoxFilter = true;
                        this.textBoxFilter = new()
                        {
                            MinHeight = 30,
                            Height = 30,
                            FontSize = 12,
                            Watermark = global::Stimulsoft.Base.Localization.StiLocalization.Get("FormViewer", "Find")
                        };
                        this.textBoxFilter.TextChanged += this.TextBoxFilter_TextChanged;
                        this.panelRoot.Children.Add(this.textBoxFilter);

                        // Leaves a gap below the filter box and draws a border around the list.
                        this.ListBox.Margin = new(0, 8, 0, 0);
                        this.ListBox.BorderThickness = new(1);
                    }
                }
            }
            else
            {
                this.button.IsVisible = false;
            }

            // Resets the margin and border that an earlier call with a filter box may have left
            // behind.
            if (!visibleTextBoxFilter)
            {
                this.ListBox.BorderThickness = new(0);
                this.ListBox.Margin = new(2);
            }
        }

        private void TextBoxFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.textBoxFilter == null)
                return;

            if (this.ListBox == null)
                return;

            if (this.items == null)
                return;

            // An empty filter restores a fresh copy of every item.
            if (string.IsNullOrEmpty(this.textBoxFilter.Text))
            {
                this.ListBox.ItemsSource = this.items.ToList();
                return;
            }
            else
            {
                var filter = this.textBoxFilter.Text;
                // Matching is a case-insensitive substring test on each value's shown text, so typing
                // "ab" keeps both "Abc" and "cab". The result is a lazy query that is re-evaluated
                // whenever the list box enumerates it.
                var source = this.items.Where(x => x.Text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
                this.ListBox.ItemsSource = source;
            }
        }

        private void This_Opened(object? sender, EventArgs e)
        {
            if (this.textBoxFilter != null)
                this.textBoxFilter.Text = "";
        }

        /// <summary>
        /// Ranges are bound directly, without touching the filter box or the button's visibility.
        /// </summary>
        public void SetListRanges(List<StiDialogInfoRange> listRanges)
        {
            this.ListBox.ItemsSource = listRanges;
        }

        public object GetActualValue()
        {
            // With no selection, the result is string.Empty rather than null.
            if (this.ListBox.SelectedItem == null)
                return string.Empty;

            // Text lists hold StiDialogInfoValueTemp wrappers and image lists panels with the value
            // in Tag. Any other selected item is cast straight to StiDialogInfoValue.
            StiDialogInfoValue value = (this.ListBox.SelectedItem as StiDialogInfoValueTemp)?.Value;
            if (value == null)
                value = this.ListBox.SelectedItem is StackPanel panel ? (StiDialogInfoValue)panel.Tag : (StiDialogInfoValue)this.ListBox.SelectedItem;

            if (value != null)
                return value.Key;

            return string.Empty;
        }

        public bool IsImageValue { get; set; }

        public event StiRequestFromUserInfoValueEventHandlers ItemChanged;

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the event handled stops this selection change from bubbling to the controls
            // that contain the list.
            e.Handled = true;

            // Each branch unwraps what it finds: a wrapper gives its Value, a range is passed as
            // is, a panel gives its Tag, and a plain value is passed directly. The flyout then
            // closes.
            if (this.ListBox.SelectedItem is StiDialogInfoValueTemp tempValue)
            {
                var selectedValue = tempValue.Value;
                this.InvokeItemChanged(selectedValue);
                ((Flyout)this.button.Flyout).Hide();
            }
            else if (this.ListBox.SelectedItem is StiDialogInfoRange)
            {
                this.InvokeItemChanged(this.ListBox.SelectedItem);
                ((Flyout)this.button.Flyout).Hide();
            }
            else if (this.ListBox.SelectedItem is StackPanel selectedPanel)
            {
                this.InvokeItemChanged(selectedPanel.Tag);
                ((Flyout)this.button.Flyout).Hide();
            }
            else if (this.ListBox.SelectedItem is StiDialogInfoValue selectedValue)
            {
                this.InvokeItemChanged(selectedValue);
                ((Flyout)this.button.Flyout).Hide();
            }
        }
                
        /// <summary>
        /// Raises nothing if no handler is attached.
        /// </summary>
        private void InvokeItemChanged(object value)
        {
            this.ItemChanged?.Invoke(this, new StiRequestFromUserInfoValueEventArgs(value));
        }

        /// <summary>
        /// Pairs a value with its precomputed display text; ToString returns that text, so the list
        /// box shows it.
        /// </summary>
        public class StiDialogInfoValueTemp
        {
            public StiDialogInfoValueTemp(StiDialogInfoValue value, string text)
            {
                this.Value = value;
                this.Text = text;
            }

            public StiDialogInfoValue Value { get; }    
            public string Text { get; set; }

            public override string ToString()
            {
                return this.Text;
            }   
        }
    }
}
