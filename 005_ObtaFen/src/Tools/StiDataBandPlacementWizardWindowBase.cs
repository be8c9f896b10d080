using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using StiButton = Stimulsoft.Controls.Wpf.ControlsV3.StiButton;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;
using StiRadioButton = Stimulsoft.Controls.Wpf.ControlsV3.StiRadioButton;
using StiTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
using StiWindow = Stimulsoft.Controls.Wpf.ControlsV3.StiWindow;

namespace ObtaFen.Tools
{
    /// <summary>
    /// The data band placement wizard of both WPF designers (this one's StiCloudDataBandPlacementWizardWindow and 041's
    /// StiDataBandPlacementWizardWindow), each giving its own column selection and order controls: the checked columns are
    /// placed in their order as texts (images, check boxes) in the data band with a header and footer band if asked, or as
    /// a table (Table) that the callers put in the band's place.
    /// </summary>
    public abstract class StiDataBandPlacementWizardWindowBase : StiWindow
    {
        #region Fields
        private readonly StiDataBand dataBand;
        private readonly StiRadioButton rbDataBand = new StiRadioButton { IsChecked = true, Margin = new Thickness(0, 2, 0, 2) };
        private readonly StiRadioButton rbTable = new StiRadioButton { Margin = new Thickness(0, 2, 0, 2) };
        private readonly StiCheckBox checkBoxHeader = new StiCheckBox { Margin = new Thickness(0, 2, 0, 2) };
        private readonly StiCheckBox checkBoxFooter = new StiCheckBox { Margin = new Thickness(0, 2, 0, 2) };
        private readonly StiButton btOk = new StiButton { Width = 75, Margin = new Thickness(0, 0, 4, 0), IsDefault = true };
        private readonly StiButton btCancel = new StiButton { Width = 75, IsCancel = true };
        #endregion

        #region Properties
        /// <summary>The table made of the columns when the table was chosen (null else); it takes the band's place.</summary>
        public StiTable Table { get; private set; }

        /// <summary>The checked columns in the chosen order: tree items whose Tag is the column's path.</summary>
        protected abstract ItemCollection OrderedColumns { get; }
        #endregion

        #region Handlers
        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            if (rbDataBand.IsChecked == true)
                AddDataBand();
            else
                AddTable();

            this.DialogResult = true;
        }

        private void This_Closed(object sender, EventArgs e)
        {
            StiSettings.Set(this.Name, "Header", checkBoxHeader.IsChecked == true);
            StiSettings.Set(this.Name, "Footer", checkBoxFooter.IsChecked == true);
            StiSettings.Save();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiDataBand");
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.checkBoxHeader.Content = StiLocalization.Get("Components", "StiHeaderBand");
            this.checkBoxFooter.Content = StiLocalization.Get("Components", "StiFooterBand");
            this.rbDataBand.Content = StiLocalization.Get("Components", "StiDataBand");
            this.rbTable.Content = StiLocalization.Get("Components", "StiTable");
        }

        private void BuildLayout(UIElement columnsSelection, UIElement columnsOrder)
        {
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            AddToGrid(grid, columnsSelection, 0, 0);
            AddToGrid(grid, columnsOrder, 0, 1);
            AddToGrid(grid, new StackPanel { Margin = new Thickness(4), Children = { rbDataBand, rbTable } }, 1, 0);
            AddToGrid(grid, new StackPanel { Margin = new Thickness(4), Children = { checkBoxHeader, checkBoxFooter } }, 1, 1);

            var buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(4),
                Children = { btOk, btCancel }
            };
            AddToGrid(grid, buttons, 2, 0);
            Grid.SetColumnSpan(buttons, 2);

            this.Content = grid;
        }

        private static void AddToGrid(Grid grid, UIElement element, int row, int column)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            grid.Children.Add(element);
        }

        private double AlignToMaxGrid(StiPage page, double value)
        {
            value = page.Unit.ConvertFromHInches(value);
            return StiAlignValue.AlignToMaxGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

        private double AlignToGrid(StiPage page, double value)
        {
            return StiAlignValue.AlignToGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

        private string CreateName(string localizedPrefix, string prefix, string name)
        {
            var baseName = dataBand.Report.Info.GenerateLocalizedName ? localizedPrefix + name : prefix + name;
            return StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(baseName), false, false, true);
        }

        /// <summary>The column of the dictionary that the path names, or null.</summary>
        protected abstract StiDataColumn GetColumnFromPath(string path, StiDictionary dictionary);

        /// <summary>
        /// The caption of a column: its alias where the path names a column of the dictionary, else the part of the path after
        /// its last dot.
        /// </summary>
        private string GetCaption(string path)
        {
            var column = GetColumnFromPath(path, dataBand.Report.Dictionary);
            if (column != null) return column.Alias;

            var indexOfDot = path.LastIndexOf('.');
            return indexOfDot == -1 ? path : path.Substring(indexOfDot + 1);
        }

        private void AddDataBand()
        {
            var items = this.OrderedColumns;
            if (items.Count == 0) return;

            var dataSourceName = StiNameValidator.CorrectName(this.dataBand.DataSourceName);
            var page = dataBand.Page;
            var width = dataBand.Parent is StiPage ? page.GetColumnWidth() : dataBand.Parent.Width;

            StiHeaderBand headerBand = null;
            if (checkBoxHeader.IsChecked == true)
            {
                headerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.HeaderBand) as StiHeaderBand;
                headerBand.Name = CreateName(headerBand.LocalizedName, "Header", dataSourceName);
                headerBand.Height = AlignToMaxGrid(page, 30);
                dataBand.Parent.Components.Insert(dataBand.Parent.Components.IndexOf(dataBand), headerBand);
            }

            StiFooterBand footerBand = null;
            if (checkBoxFooter.IsChecked == true)
            {
                footerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.FooterBand) as StiFooterBand;
                footerBand.Name = CreateName(footerBand.LocalizedName, "Footer", dataSourceName);
                footerBand.Height = AlignToMaxGrid(page, 30);
                dataBand.Parent.Components.Insert(dataBand.Parent.Components.IndexOf(dataBand) + 1, footerBand);
            }

            // Each column takes an even share of the width; the last one what is left, at least one grid step.
            var cellWidth = AlignToGrid(page, width / items.Count);
            double left = 0;
            var count = 1;
            foreach (StiTreeViewItem item in items)
            {
                if (count == items.Count)
                {
                    cellWidth = AlignToGrid(page, width - left);
                    if (cellWidth <= 0) cellWidth = page.GridSize;
                }

                var path = item.Tag as string ?? string.Empty;
                var header = Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(item);

                if (headerBand != null)
                {
                    var textHeader = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                    textHeader.VertAlignment = StiVertAlignment.Center;
                    textHeader.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);
                    textHeader.Name = CreateName(headerBand.LocalizedName, "Header", header);
                    textHeader.ClientRectangle = new RectangleD(left, 0, cellWidth, headerBand.Height);
                    textHeader.WordWrap = true;
                    textHeader.Text = GetCaption(path);
                    headerBand.Components.Add(textHeader);
                }

                var dataColumn = GetColumnFromPath(path, dataBand.Report.Dictionary);
                StiComponent content;
                if (dataColumn != null && (dataColumn.Type == typeof(System.Drawing.Image) || dataColumn.Type == typeof(byte[])))
                {
                    var image = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                    image.DataColumn = path;
                    image.CanGrow = true;
                    content = image;
                }
                else if (dataColumn != null && dataColumn.Type == typeof(bool))
                {
                    var checkBox = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.CheckBox) as Stimulsoft.Report.Components.StiCheckBox;
                    checkBox.Checked.Value = "{" + path + "}";
                    content = checkBox;
                }
                else
                {
                    var text = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                    text.VertAlignment = StiVertAlignment.Center;
                    text.Text = "{" + path + "}";
                    text.CanGrow = true;
                    text.WordWrap = true;
                    content = text;
                }
                content.Name = CreateName(dataBand.LocalizedName, "Data", header);
                content.ClientRectangle = new RectangleD(left, 0, cellWidth, dataBand.Height);
                dataBand.Components.Add(content);

                if (footerBand != null)
                {
                    var textFooter = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                    textFooter.VertAlignment = StiVertAlignment.Center;
                    textFooter.HorAlignment = StiTextHorAlignment.Right;
                    textFooter.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);
                    textFooter.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName("Footer" + header), false, false, true);
                    textFooter.ClientRectangle = new RectangleD(left, 0, cellWidth, footerBand.Height);
                    textFooter.WordWrap = true;
                    footerBand.Components.Add(textFooter);
                }

                left += cellWidth;
                count++;
            }
        }

        private void AddTable()
        {
            var items = this.OrderedColumns;
            if (items.Count == 0) return;

            var table = new StiTable
            {
                DataSourceName = this.dataBand.DataSourceName,
                DataRelationName = this.dataBand.DataRelationName
            };
            table.Name = CreateName(table.LocalizedName, "Table", StiNameValidator.CorrectName(this.dataBand.DataSourceName));

            var hasHeader = checkBoxHeader.IsChecked == true;
            var hasFooter = checkBoxFooter.IsChecked == true;
            var rows = 1 + (hasHeader ? 1 : 0) + (hasFooter ? 1 : 0);

            table.Page = dataBand.Page;
            table.Parent = dataBand.Parent;
            table.RowCount = rows;
            table.ColumnCount = items.Count;
            table.HeaderRowsCount = hasHeader ? 1 : 0;
            table.FooterRowsCount = hasFooter ? 1 : 0;
            table.Height = dataBand.Page.GridSize * 4 * rows;
            table.Width = dataBand.Parent is StiPage ? dataBand.Page.GetColumnWidth() : dataBand.Parent.Width;
            table.CreateCell();

            // Cells go row by row: the header cells first, then the data cells.
            var headerIndex = 0;
            var cellIndex = hasHeader ? items.Count : 0;
            foreach (StiTreeViewItem item in items)
            {
                var path = item.Tag as string ?? string.Empty;
                if (hasHeader)
                    ((StiTableCell)table.Components[headerIndex++]).Text = GetCaption(path);

                var dataColumn = GetColumnFromPath(path, dataBand.Report.Dictionary);
                if (dataColumn != null && (dataColumn.Type == typeof(System.Drawing.Image) || dataColumn.Type == typeof(byte[])))
                {
                    ((IStiTableCell)table.Components[cellIndex]).CellType = StiTablceCellType.Image;
                    ((StiTableCellImage)table.Components[cellIndex]).DataColumn = path;
                }
                else if (dataColumn != null && dataColumn.Type == typeof(bool))
                {
                    ((IStiTableCell)table.Components[cellIndex]).CellType = StiTablceCellType.CheckBox;
                    ((StiTableCellCheckBox)table.Components[cellIndex]).Checked.Value = "{" + path + "}";
                }
                else
                {
                    ((StiTableCell)table.Components[cellIndex]).Text = "{" + path + "}";
                }
                cellIndex++;
            }

            this.Table = table;
        }
        #endregion

        /// <param name="dataBand">The band that got a data source: its columns are placed.</param>
        /// <param name="columnsSelection">The control where the columns are checked (left).</param>
        /// <param name="columnsOrder">The control where the checked columns are ordered (right).</param>
        protected StiDataBandPlacementWizardWindowBase(StiDataBand dataBand, UIElement columnsSelection, UIElement columnsOrder)
        {
            this.Width = 560;
            this.Height = 420;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);
            this.dataBand = dataBand;

            BuildLayout(columnsSelection, columnsOrder);
            Localize();

            btOk.Click += btOk_Click;
            btCancel.Click += (sender, e) => this.Close();
            this.Closed += This_Closed;
            this.KeyDown += This_KeyDown;

            checkBoxHeader.IsChecked = StiSettings.GetBool(this.Name, "Header", false);
            checkBoxFooter.IsChecked = StiSettings.GetBool(this.Name, "Footer", false);
        }
    }
}
