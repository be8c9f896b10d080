/*
 * Edits the report's Culture string in a property grid row, either as a specific culture name or
 * as an expression wrapped in braces. Initialize reads the current value into currentCulture and
 * shows it in a text box. The drop-down content is built only on the first open: the culture list
 * is cached in allCultures, a search box filters it, and picking an item writes back just the name
 * inside the last parentheses. The expression button opens a text editor and stores its result
 * wrapped in braces. All handlers share currentCulture and the text box, and each write goes
 * through SetNewValue.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
using DropDownArrow = Stimulsoft.Report.Wpf.ControlsV2.DropDownArrow;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiReportCultureProperty : StiProperty
    {
        #region Methods.Protect
        /// <summary>
        /// Only the first selected object is written, through reflection on PropertyName; any other
        /// selected objects keep their old value.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var property = Objs[0].GetType().GetProperty(PropertyName);
            property.SetValue(Objs[0], value, null);
        }
        #endregion

        #region Methods.Private
        private void Initialize()
        {
            var panel = CreateGrid(null, 32);
            var property = Objs[0].GetType().GetProperty(PropertyName);
            // The cast keeps a null value as null, which the IsNullOrEmpty check below skips.
            this.currentCulture = (string)property.GetValue(Objs[0], null);

            // The function icon starts hidden and is shown only when the value is an expression.
            this.iconExpression = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Function());
            this.iconExpression.Visibility = Visibility.Collapsed;
            this.iconExpression.Margin = new Thickness(2, 0, 0, 0);
            this.iconExpression.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            this.iconExpression.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            this.dropDownButton = new DropDownButton2
            {
                Width = 20,
                Height = 20,
                AllowCustomPlacement = true,
                Header = new DropDownArrow()
            };
            // The popup content is not built here; DropDownButton_Opened builds it on the first
            // open.
            this.dropDownButton.Opened += DropDownButton_Opened;

            this.textBox = new StiTextBox
            {
                AdditionalData = this.dropDownButton,
                Icon = this.iconExpression,
                Text = this.currentCulture, 
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            // GetCultureInfo throws for a name it doesn't know; the empty catch then leaves the
            // raw value, already assigned as Text above, on display.
            try
            {
                if (!string.IsNullOrEmpty(this.currentCulture))
                {
                    // A value such as "{X}" counts as an expression and is shown exactly as
                    // stored.
                    if (this.currentCulture.StartsWith("{") && this.currentCulture.EndsWith("}"))
                    {
                        this.iconExpression.Visibility = Visibility.Visible;
                        this.textBox.Text = this.currentCulture; // its expression
                    }
                    else
                    {
                        var culture = CultureInfo.GetCultureInfo(this.currentCulture);
                        // This uses the same "DisplayName  (Name)" format, with two spaces, as the
                        // BuildCash items, so both kinds of text look alike in the box.
                        this.textBox.Text = culture.DisplayName + "  (" + culture.Name + ")";
                    }
                }
            }
            catch { }

            panel.Children.Add(this.textBox);
        }

        private void DropDownButton_Opened(object sender, RoutedEventArgs e)
        {
            var dropDownButton = (DropDownButton2)sender;
            // The handler unsubscribes itself, so the panel and list are built once and reused on
            // every later open.
            dropDownButton.Opened -= DropDownButton_Opened;

            BuildCash();

            Grid panel = new Grid
            {
                Width = 300,
                Height = 300,
                Margin = new Thickness(6),
            };
            // Column 0 stretches for the search box, column 1 is a fixed 6-pixel gap, and column 2
            // sizes to the expression button; row 1 holds the list across all three columns.
            panel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            panel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6, GridUnitType.Pixel) });
            panel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
            panel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            panel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var buttonExpression = new StiButton
            {
                Width = 28,
                Height = 24,
                ToolTip = StiToolTipHelper.Get(Stimulsoft.Base.Localization.Loc.Get("FormRichTextEditor", "Insert"), System.Windows.Controls.Primitives.PlacementMode.Absolute),
                Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Function())
            };
            buttonExpression.SetValue(Grid.ColumnProperty, 2);
            buttonExpression.Click += this.ButtonExpression_Click;

            #region Search
            this.searchTextBox = new StiTextBoxWithWatermark
            {
                Watermark = StiLocalization.Get("Editor", "TypeToSearch"),
            };
            this.searchTextBox.KeyDown += this.SearchTextBox_KeyDown;
            this.searchTextBox.TextChanged += this.SearchTextBox_TextChanged;
            #endregion

            #region ListBox
            this.listBox = new StiListBox
            {
                Margin = new Thickness(0, 6, 0, 0),
                Padding = new Thickness(0),
                BorderThickness = new Thickness(0),
            };              
            this.listBox.SetValue(Grid.RowProperty, 1);
            this.listBox.SetValue(Grid.ColumnSpanProperty, 3);

            // The cache is copied so that adding the blank entry doesn't change allCultures; the
            // blank entry at index 0 lets the user clear the culture.
            var cultures = new List<string>(this.allCultures);
            cultures.Insert(0, string.Empty);
            this.listBox.ItemsSource = cultures;
            // SelectedValue picks an item only if currentCulture equals one of the list strings
            // exactly, and nothing is selected otherwise. The handler is attached afterwards, so
            // this first selection writes no value.
            this.listBox.SelectedValue = this.currentCulture;
            this.listBox.SelectionChanged += this.ListBox_SelectionChanged;
            #endregion

            panel.Children.Add(this.searchTextBox);
            panel.Children.Add(buttonExpression);
            panel.Children.Add(this.listBox);

            dropDownButton.DropDownContent = panel;
        }

        /// <summary>
        /// Fills allCultures with one display string per specific culture. Cultures from
        /// topCultures that exist on the machine come first, in array order, followed by the rest
        /// in the order GetCultures returns them. Names that aren't found are skipped.
        /// </summary>
        private void BuildCash()
        {
            string[] topCultures =
            {
                "en-US",
                "en-GB",
                "zh-CN",
                "nb-NO",
                "el-GR",
                "fr-FR",
                "de-DE",
                "it-IT",
                "ko-KR",
                "pt-BR",
                "pt-PT",
                "es-ES",
                "ja-JP",
                "cs-ES",
                "ar-SA"
            };

            var orderedCultures = new List<CultureInfo>();
            var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures).ToList();
            foreach (var topCulture in topCultures)
            {
                // The name match is exact. Removing the match from cultures keeps AddRange below
                // from adding it a second time.
                var culture = cultures.FirstOrDefault(x => x.Name == topCulture);
                if (culture != null)
                {
                    cultures.Remove(culture);
                    orderedCultures.Add(culture);
                }
            }
            orderedCultures.AddRange(cultures);

            this.allCultures = new List<string>();
            foreach (CultureInfo culture in orderedCultures)
            {
                var item = culture.DisplayName + "  (" + culture.Name + ")";
                this.allCultures.Add(item);
            }
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any change of selection closes the popup and replaces any expression with a plain
            // culture or with empty.
            this.dropDownButton.ClosePopup();

            this.iconExpression.Visibility = Visibility.Collapsed;
            this.currentCulture = this.listBox.SelectedItem as string;
            // The blank first entry, or a null SelectedItem, clears the property by writing an
            // empty string.
            if (string.IsNullOrEmpty(this.currentCulture))
            {
                this.textBox.Text = string.Empty;
                this.SetNewValue(string.Empty);
            }
            else
            {
                this.textBox.Text = this.currentCulture;
                // For "German (Germany)  (de-DE)", start points just past the last "(", and the
                // length leaves off the closing ")", which gives "de-DE". LastIndexOf is used
                // because a display name can contain parentheses of its own.
                int start = this.currentCulture.LastIndexOf("(") + 1;
                var cultureName = this.currentCulture.Substring(start, this.currentCulture.Length - start - 1);
                // The text box keeps the full display string, while the property receives only the
                // culture name.
                this.SetNewValue(cultureName);
            }
        }

        private void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps Escape from reaching later handlers. Clearing the
                // text restores the full list through SearchTextBox_TextChanged.
                e.Handled = true;
                this.searchTextBox.Text = string.Empty;
            }
        }

        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Detaching the handler while ItemsSource and the selection are replaced keeps the
            // refilling from writing a value or closing the popup.
            this.listBox.SelectionChanged -= this.ListBox_SelectionChanged;
            var search = this.searchTextBox.Text;
            if (string.IsNullOrEmpty(search))
            {
                var cultures = new List<string>(this.allCultures);
                cultures.Insert(0, string.Empty);
                this.listBox.ItemsSource = cultures;
                // With an empty search, the list is rebuilt exactly as on the first open: the
                // blank entry first, then every cached culture.
                this.listBox.SelectedValue = this.currentCulture;
            }
            else
            {
                var cultures = new List<string>();
                int selectedIndex = -1;
                int index = 0;
                foreach (string item in this.allCultures)
                {
                    // The match is a case-insensitive substring test on the whole display string,
                    // so both "german" and "de-de" find "German (Germany)  (de-DE)".
                    if (item.ToLower().Contains(search.ToLower()))
                    {
                        cultures.Add(item);

                        int start = item.LastIndexOf("(") + 1;
                        var cultureName = item.Substring(start, item.Length - start - 1);
                        if (cultureName == this.currentCulture)
                        {
                            // selectedIndex is the item's position in the filtered list. If the
                            // current culture is not among the matches, it stays -1 and no item is
                            // selected.
                            selectedIndex = cultures.Count - 1;
                        }
                    }
                    index++;
                }
                this.listBox.ItemsSource = cultures;
                this.listBox.SelectedIndex = selectedIndex;
            }
            this.listBox.SelectionChanged += this.ListBox_SelectionChanged;
        }

        /// <summary>
        /// Opens an expression editor seeded with currentCulture. On OK, the result is stored with
        /// braces added where missing, so "X" becomes "{X}" and "{X" becomes "{X}".
        /// </summary>
        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            // The click is marked handled here, before the dialog opens.
            e.Handled = true;

            var designerControl = Shell.designerControl;
            var window = new StiTextEditorWindow(designerControl, designerControl.Report, this.currentCulture, StiCodeEditorMode.EditorExpression, true, null)
            {
                Owner = designerControl.Parameters.GetRootWindow(),
            };
            window.ShowDialog();
            if (window.ResDialogResult)
            {
                this.currentCulture = window.TextValue;
                if (!this.currentCulture.StartsWith("{"))
                {
                    this.currentCulture = "{" + this.currentCulture;
                }
                if (!this.currentCulture.EndsWith("}"))
                {
                    this.currentCulture += "}";
                }
                this.SetNewValue(this.currentCulture);

                this.textBox.Text = this.currentCulture;
                this.iconExpression.Visibility = Visibility.Visible;
            }
            // The popup closes whether the dialog was confirmed or cancelled.
            this.dropDownButton.ClosePopup();
        }
        #endregion

        #region Constructor
        public StiReportCultureProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Culture")
        {
            Initialize();
        }
        #endregion

        #region Fields
        private StiTextBox textBox;
        private StiListBox listBox;
        private Image iconExpression;
        private StiTextBoxWithWatermark searchTextBox;
        /// <summary>
        /// Holds a culture name, a brace-wrapped expression, or a full list display string,
        /// depending on which handler last set it.
        /// </summary>
        private string currentCulture;
        /// <summary>
        /// This stays null until the drop-down is first opened and BuildCash runs.
        /// </summary>
        private List<string> allCultures;
        private DropDownButton2 dropDownButton;
        #endregion
    }
}
