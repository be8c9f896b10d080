/*
 * Three WPF editors for the property grid each show one property of the selected objects and write
 * the user's choice back. The culture editor reads the first object as a report and fills a
 * searchable culture list on the first popup open. It stores either a culture name or a
 * brace-wrapped expression in the report's Culture. The data-column editor reads a string property
 * by reflection from every selected object and offers either a hierarchical band's columns or the
 * whole report dictionary tree. The parameter-type editor fills a combo box from the enum type its
 * SQL source reports and writes the picked value to all selected objects.
 */
using ObtaFen.Editors;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Helpers;
using ObtaFen.Styles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using StiDataBindingsCollection = Stimulsoft.Base.Design.StiDataBindingsCollection;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    /// <summary>
    /// Interaction logic for StiCulturePropertyControl.xaml
    /// </summary>
    public partial class StiCulturePropertyControl : System.Windows.Controls.UserControl
    {
        #region Properties

        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Holds one of three things: the culture name read from the report, the display string
        /// picked in the list, or a braced expression from the editor. The list and search handlers
        /// use it to restore a selection.
        /// </summary>
        private string currentCulture;
        private Image iconExpression;
        private StiListBox listBox;
        private StiTextBoxWithWatermark searchTextBox;
        /// <summary>
        /// Display strings of the form "DisplayName  (name)", with the preferred cultures first.
        /// BuildCash fills it on the first popup open, and both the list and the search filter read
        /// it.
        /// </summary>
        private List<string> allCultures;

        #endregion

        #region Methods

        /// <summary>
        /// Writes only to the first selected object, which must be a StiReport; other selected
        /// objects are left unchanged.
        /// </summary>
        private void ApplyNewValue(string newValue)
        {
            var report = objs[0] as StiReport;
            report.Culture = newValue;
        }

        /// <summary>
        /// Builds allCultures so that the preferred cultures lead, in the order given, and every
        /// other specific culture follows in framework order.
        /// </summary>
        private void BuildCash()
        {
            // Names that are not among the specific cultures on this machine are skipped by the
            // null check below, so the list may hold fewer leaders than this array.
            string[] topCultures = new[] { "en-US", "en-GB", "zh-CN", "nb-NO", "el-GR", "fr-FR", "de-DE", "it-IT", "ko-KR", "pt-BR", "pt-PT", "es-ES", "ja-JP", "cs-ES", "ar-SA" };

            List<CultureInfo> hashOfCultures = new List<CultureInfo>();
            var allCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures).ToList();

            foreach (string topCulture in topCultures)
            {
                var cultureInfo = allCultures.FirstOrDefault(x => x.Name == topCulture);
                if (cultureInfo != null)
                {
                    // Removing the match from the remaining list keeps it from appearing twice
                    // once the rest are appended.
                    allCultures.Remove(cultureInfo);
                    hashOfCultures.Add(cultureInfo);
                }
            }

            hashOfCultures.AddRange(allCultures);

            this.allCultures = new List<string>();
            foreach (var cultureInfo in hashOfCultures)
            {
                // Two spaces separate the display name from the parenthesized name.
                // ListBox_SelectionChanged and the search filter later cut the name back out of
                // the last parentheses.
                var item = cultureInfo.DisplayName + "  (" + cultureInfo.Name + ")";
                this.allCultures.Add(item);
            }
        }

        #endregion

        #region Handlers

        private void DropDownButton_Opened(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means the popup content is built only once, on the first open. Later
            // opens reuse the same grid, list and search box.
            this.dropDownButton.Opened -= DropDownButton_Opened;
            BuildCash();

            #region Create Popup Control

            // Layout: the search box sits in the first row, with the expression button in the
            // auto-width third column. The list fills the second row across all three columns.
            var grid = new Grid { Width = 300, Height = 300, Margin = new Thickness(6) };

            #region Add ColumnDefinitions

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
            #endregion

            #region Add RowDefinitions

            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            #endregion

            #region Add ButtonInsert

            var buttonExpression = new StiButton { Width = 28, Height = 24 };
            buttonExpression.ToolTip = StiToolTipHelper.Get(Stimulsoft.Base.Localization.Loc.Get("FormRichTextEditor", "Insert"));
            buttonExpression.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Function());
            buttonExpression.SetValue(Grid.ColumnProperty, 2);
            buttonExpression.Click += ButtonExpression_Click;

            #endregion

            #region Add TextBox

            // The search box and list are kept in fields because the search and selection handlers
            // refill and read them after this method returns.
            searchTextBox = new StiTextBoxWithWatermark() { Watermark = StiLocalization.Get("Editor", "TypeToSearch") };
            searchTextBox.KeyDown += SearchTextBox_KeyDown;
            searchTextBox.TextChanged += SearchTextBox_TextChanged;
            grid.Children.Add(searchTextBox);
            grid.Children.Add(buttonExpression);

            #endregion

            #region Add ListBox

            listBox = new StiListBox { Margin = new Thickness(0, 6, 0, 0), Padding = new Thickness(0), BorderThickness = new Thickness(0) };
            listBox.SetValue(Grid.RowProperty, 1);
            listBox.SetValue(Grid.ColumnSpanProperty, 3);

            var listBoxItems = new List<string>(allCultures);
            // The leading empty entry lets the user clear the culture. Choosing it writes an empty
            // string to the report.
            listBoxItems.Insert(0, string.Empty);
            listBox.ItemsSource = listBoxItems;
            listBox.SelectedValue = this.currentCulture;
            listBox.SelectionChanged += ListBox_SelectionChanged;
            grid.Children.Add(listBox);

            #endregion

            #endregion

            dropDownButton.DropDownContent = grid;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Refilling ItemsSource or setting SelectedIndex to -1 raises this event with no
            // selected item. Returning here keeps such refreshes from changing the report.
            if (listBox.SelectedItem == null)
                return;

            this.dropDownButton.ClosePopup();
            // A culture chosen from the list replaces any earlier expression, so the expression
            // icon is hidden.
            iconExpression.Visibility = Visibility.Collapsed;

            this.currentCulture = listBox.SelectedItem as string;
            if (string.IsNullOrEmpty(this.currentCulture))
            {
                textBox.Text = string.Empty;
                ApplyNewValue(string.Empty);
                return;
            }
            textBox.Text = this.currentCulture;

            // The name is taken from the last parentheses, because a display name can contain
            // parentheses of its own. For "English (United States)  (en-US)", pos points just past
            // the last "(", and the length drops the closing ")", giving "en-US".
            int pos = this.currentCulture.LastIndexOf("(") + 1;
            var name = this.currentCulture.Substring(pos, this.currentCulture.Length - pos - 1);

            ApplyNewValue(name);
        }

        private void SearchTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps Escape from travelling further up. Clearing the
                // text lets TextChanged restore the full list.
                e.Handled = true;

                searchTextBox.Text = string.Empty;

            }
        }

        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = this.searchTextBox.Text;

            // An empty query restores the full list, including the blank entry, and tries to
            // reselect the current culture.
            if (string.IsNullOrEmpty(text))
            {
                var listBoxItems = new List<string>(allCultures);
                listBoxItems.Insert(0, string.Empty);
                listBox.ItemsSource = listBoxItems;
                listBox.SelectedValue = this.currentCulture;
                return;
            }

            // Filtered results leave out the blank entry. selectedIndex counts positions within
            // the filtered results, not within allCultures.
            List<string> res = new List<string>();
            int selectedIndex = -1;
            int index = 0;

            foreach (var item in allCultures)
            {
                // Matching is a case-insensitive substring test on the whole display string, so
                // "germ" and "de-de" both find "German (Germany)  (de-DE)".
                if (item.ToLower().Contains(text.ToLower()))
                {
                    res.Add(item);

                    if (currentCulture != null)
                    {
                        int pos = item.LastIndexOf("(") + 1;
                        var name = item.Substring(pos, item.Length - pos - 1);
                        // Only a currentCulture equal to the bare culture name is found here. If
                        // none matches, selectedIndex stays -1 and the list shows no selection.
                        if (name == currentCulture)
                        {
                            selectedIndex = index;
                        }
                    }
                    index++;
                }
            }

            this.listBox.ItemsSource = res;
            // Setting the items first and the index second avoids selecting against the old list.
            // An index of -1 reaches the null guard in ListBox_SelectionChanged.
            listBox.SelectedIndex = selectedIndex;
        }

        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Opens a modal expression editor seeded with the current value and owned by the
            // designer's root window, so it stays in front of the designer.
            var editor = new StiTextEditorWindow(this.propertyState.Shell.designerControl,
                this.propertyState.Shell.designerControl.Report, this.currentCulture, StiCodeEditorMode.EditorExpression, true, null)
            { Owner = propertyState.Shell.designerControl.Parameters.GetRootWindow() };

            editor.ShowDialog();
            if (editor.ResDialogResult)
            {
                this.currentCulture = editor.TextValue;
                // The result is wrapped in braces when needed, so "MyVar" becomes "{MyVar}" and
                // "{MyVar" becomes "{MyVar}". The constructor treats a value with both braces as
                // an expression.
                if (!this.currentCulture.StartsWith("{")) this.currentCulture = "{" + this.currentCulture;
                if (!this.currentCulture.EndsWith("}")) this.currentCulture = this.currentCulture + "}";

                ApplyNewValue(this.currentCulture);
                textBox.Text = this.currentCulture;

                iconExpression.Visibility = Visibility.Visible;
            }

            // The popup closes whether the dialog was confirmed or cancelled.
            this.dropDownButton.ClosePopup();
        }

        #endregion

        #region ctor

        public StiCulturePropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent(); 

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            // The first selected object must be a StiReport; its Culture supplies the starting
            // value.
            this.currentCulture = (objs[0] as StiReport).Culture;

            this.iconExpression = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Function());
            this.iconExpression.Margin = new Thickness(2, 0, 0, 0);
            this.iconExpression.HorizontalAlignment = HorizontalAlignment.Left;
            this.iconExpression.VerticalAlignment = VerticalAlignment.Center;
            this.textBox.Icon = iconExpression;
            this.textBox.Text = currentCulture;

            try
            {
                if (!string.IsNullOrEmpty(currentCulture))
                {
                    // A value wrapped in braces is an expression. It is shown as typed, with the
                    // function icon visible.
                    if (currentCulture.StartsWith("{") && currentCulture.EndsWith("}"))
                    {
                        iconExpression.Visibility = Visibility.Visible;
                        textBox.Text = currentCulture;
                    }
                    else
                    {
                        // A plain name is shown in the same "DisplayName  (name)" form the list
                        // uses. If GetCultureInfo throws for an unknown name, the empty catch
                        // leaves the raw value in the text box.
                        var cultureInfo = System.Globalization.CultureInfo.GetCultureInfo(currentCulture);
                        textBox.Text = cultureInfo.DisplayName + "  (" + cultureInfo.Name + ")";
                    }
                }
            }
            catch
            {
            }

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #endregion
    }

    [DesignTimeVisible(false)]
    /// <summary>
    /// Interaction logic for StiDataColumnPropertyControl.xaml
    /// </summary>
    public partial class StiDataColumnPropertyControl : System.Windows.Controls.UserControl
    {
        #region Properties

        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        private StiTreeView treeView;
        private string oldValue;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the property named by property.Name from each selected object by reflection. It
        /// returns the shared value, or null as soon as any object differs, so a mixed selection
        /// shows an empty header.
        /// </summary>
        private string GetActualValue()
        {
            string value = (string)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);

            if (objs.Length > 1)
            {
                for (int i = 1; i < objs.Length; i++)
                {
                    string tempValue = (string)objs[i].GetType().GetProperty(property.Name).GetValue(objs[i]);
                    if (value != tempValue)
                        return null;
                }
            }

            return value;
        }

        /// <summary>
        /// Writes the same value to every selected object, then asks the shell to refresh the
        /// report and raise a global change. The old value is passed as null.
        /// </summary>
        private void ApplyNewValue(string newValue)
        {
            foreach (var obj in objs)
            {
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);
            }
            propertyState.Shell.UpdateReport(propertyState, false);
            propertyState.Shell.OnGlobalChangeValue(property.Name, null, newValue);
        }

        #endregion

        #region Handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes itself and does nothing else.
            this.Loaded -= This_Loaded;
        }

        private void DropDownButton_Opened(object sender, RoutedEventArgs e)
        {
            // As in the culture editor, the tree is built only on the first open and kept for
            // later opens.
            this.button.Opened -= DropDownButton_Opened;
            StiHierarchicalBand band = null;
            StiDataBindingsCollection dbc = null;
            IStiSeriesParent sp = null;

            var node = this.objs[0] as StiComponent;
            band = this.objs[0] as StiHierarchicalBand;
            dbc = this.objs[0] as StiDataBindingsCollection;
            sp = this.objs[0] as IStiSeriesParent;

            this.treeView = new StiTreeView { BorderThickness = new Thickness(0), MinWidth = 400, Height = 400 };
            this.treeView.MouseDoubleClick += TreeView_MouseDoubleClick;

            // For a hierarchical band with a data source, the tree is a flat list: a "None" entry
            // first, then every column that is not a calculated column.
            if (band != null && !band.IsDataSourceEmpty)
            {
                var itemNone = new StiTreeViewItem { Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"),
                    StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Close())) };
                treeView.Items.Add(itemNone);

                foreach (StiDataColumn column in band.DataSource.Columns)
                {
                    if (!(column is StiCalcDataColumn))
                    {
                        var item = new StiTreeViewItem
                        {
                            Header = StiWpfDataBuilderEx.GetNodeContent(column.Name,
                            StiWpfDataBuilderEx.GetDataColumnImageFromType(column.Type)),
                            Tag = column
                        };
                        treeView.Items.Add(item);
                    }
                }
            }
            else if (band != null && !band.IsBusinessObjectEmpty)
            {
                var itemNone = new StiTreeViewItem { Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"),
                    StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Close())) };
                treeView.Items.Add(itemNone);

                foreach (StiDataColumn column in band.BusinessObject.Columns)
                {
                    if (!(column is StiCalcDataColumn))
                    {
                        var item = new StiTreeViewItem
                        {
                            Header = StiWpfDataBuilderEx.GetNodeContent(column.Name,
                            StiWpfDataBuilderEx.GetDataColumnImageFromType(column.Type)),
                            Tag = column
                        };
                        treeView.Items.Add(item);
                    }
                }
            }
            else
            {
                // Any other object, or a band with neither source, gets the full report dictionary
                // tree built by the data builder.
                var dataBuilder = new StiWpfDataBuilderEx();
                dataBuilder.BuildTreeView(this.propertyState.Shell.designerControl.Report, treeView, null);
            }
            this.button.DropDownContent = treeView;
        }

        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var selectedItem = treeView.SelectedItem as StiTreeViewItem;
            StiHierarchicalBand band = objs[0] as StiHierarchicalBand;

            // The first item is treated as "None" only when the band branch built the flat list.
            // In the dictionary tree the first item is an ordinary node.
            if (selectedItem != null && selectedItem == treeView.Items[0] &&
                band != null && (!band.IsDataSourceEmpty || !band.IsBusinessObjectEmpty))
            {
                this.button.Header = string.Empty;
                ApplyNewValue(string.Empty);
            }
            else if (selectedItem != null)
            {
                StiDataColumn column = selectedItem.Tag as StiDataColumn;
                // Only nodes tagged with a column are accepted. Double-clicking a data source or
                // other node leaves the value unchanged, though the popup still closes.
                if (column != null)
                {
                    // Band columns are stored by bare name, because they belong to the band's own
                    // source. Dictionary columns are stored as the full path the data builder
                    // derives from the node.
                    string value = band != null
                        ? column.Name
                        : StiWpfDataBuilderEx.GetColumnPathFromNode(selectedItem, true);

                    this.button.Header = value;
                    ApplyNewValue(value);
                }
            }

            this.button.ClosePopup();
        }

        #endregion

        #region ctor
        public StiDataColumnPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            // oldValue is null when the selected objects disagree, so the button header starts
            // empty.
            this.oldValue = this.GetActualValue();
            this.button.Header = this.oldValue;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
            var imgForButton = PropertyGridV2Helper.PrepareAddImage(StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.VariableString()));
            // The image goes into column 1 of the XAML-defined grid, next to the drop-down button.
            imgForButton.SetValue(Grid.ColumnProperty, 1);            

            this.grid.Children.Add(imgForButton);

            this.Loaded += This_Loaded;
        }

        #endregion
    }

    [DesignTimeVisible(false)]
    /// <summary>
    /// Interaction logic for StiDataParameterTypeEditorControl.xaml
    /// </summary>
    public partial class StiDataParameterTypeEditorControl : System.Windows.Controls.UserControl
    {
        #region Properties
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        private object oldValue;
        #endregion

        #region Methods
        /// <summary>
        /// Compares every selected object's value with the first one using Equals. It returns the
        /// shared value, or null when any differs.
        /// </summary>
        private object GetActualValue()
        {
            object value = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);

            if (objs.Length >= 1)
            {
                for (int i = 1; i < objs.Length; i++)
                {
                    object tempValue = objs[i].GetType().GetProperty(property.Name).GetValue(objs[i]);

                    if (!value.Equals(tempValue))
                        return null;
                }
            }

            return value;
        }

        private void ApplyNewValue(object newValue)
        {
            // Skips the write when the exact same object is passed again.
            if (this.oldValue == newValue)
                return;

            foreach (var obj in objs)
            {
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);
            }
            propertyState.Shell.UpdateReport(propertyState, false);
            // The previous value is reported as old, and only then replaced, so each later change
            // reports the value this one set.
            propertyState.Shell.OnGlobalChangeValue(property.Name, this.oldValue, newValue);
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            // Each combo item's Tag carries the enum value that FillValues stored for it.
            var value = ((StiComboBoxItem)comboBox.SelectedItem).Tag;
            this.ApplyNewValue(value);
        }
        #endregion

        #region ctor

        public StiDataParameterTypeEditorControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = this.GetActualValue();
            // The first selected object must be a StiDataParameter whose DataSource is a
            // StiSqlSource. The source supplies the enum type whose members fill the combo box.
            var param = objs[0] as StiDataParameter;
            var source = param.DataSource as StiSqlSource;
            var type = source.GetParameterTypesEnum();

            Helpers.StiEnumHelper.FillValues(this.comboBox, type, this.oldValue, StiEnumHelper.GetPropertyGridComboBoxItem);
            // Subscribing after FillValues keeps the initial selection of oldValue from writing
            // back to the objects.
            this.comboBox.SelectionChanged += ComboBox_SelectionChanged;
            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }

        #endregion
    }
}
