/*
 * Lets the user turn a data band's chosen columns into either text, image and check box components
 * placed inside the band (with optional header and footer bands around it), or a new table bound
 * to the same data source. The constructor points the column picker at the band's data source or
 * business object and restores the header/footer choices from settings. Checking a column feeds
 * the ordering list, and that order drives the layout. OK runs AddBataBand or AddTable and sets
 * DialogResult, after which the caller reads Table and PlacementCompanent. Closing saves the
 * header/footer choices back to settings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.SL.HelpOnline;
using Stimulsoft.Report.SLDesign.Helpers;
using Stimulsoft.Report.SLDesign.Wizards.Controls;

namespace Stimulsoft.Report.SLDesign.Wizards
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiDataBandPlacementWizardWindow : StiWindow
	{
		#region Fields
		/// <summary>
		/// The band whose columns are being placed; AddBataBand adds components to it and to its
		/// parent container, and AddTable copies its data source, relation, page and parent.
		/// </summary>
		private StiDataBand dataBand;
		/// <summary>
		/// Built only by AddTable when at least one column is ordered; it stays null otherwise.
		/// </summary>
		private StiTable table;
		/// <summary>
		/// Tells the caller which result was produced; AddTable sets it, and the data band path
		/// leaves it at its previous value.
		/// </summary>
		private StiPlacementCompanentWizard placementCompanent;
		#endregion

		#region Properties
		public StiTable Table
		{
			get
			{
				return table;
			}
		}

		/// <summary>
		/// Read by the caller after DialogResult is true; it is Table only when AddTable built
		/// cells, and DataBand when no columns were ordered.
		/// </summary>
		public StiPlacementCompanentWizard PlacementCompanent
		{
			get
			{
				return placementCompanent;
			}
		}
		#endregion

		#region Methods
		private void ThisHelpButtonClick(object sender, EventArgs e)
		{
			StiHelpProvider.ShowHelpViewer("user-manual/reports_designer_creating_reports_in_designer_overview_label_report_wizard.htm");
		}
		
		private void btCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The radio choice picks one path; DialogResult is set afterwards, so the caller sees a
		/// true result only after the components or the table have been built.
		/// </summary>
		private void btOk_Click(object sender, RoutedEventArgs e)
		{
			if (rbDataBand.IsChecked)
				AddBataBand();
			else
				AddTable();

			this.DialogResult = true;
		}

		private void columnsSelection_AfterChecked(object sender, RoutedEventArgs e)
		{
			// Only events raised by a tree check box item copy the current checked columns into
			// the ordering control, so the order list always mirrors the selection.
			TreeViewCheckBoxItem item = sender as TreeViewCheckBoxItem;
			if (item != null)
                columnsOrder.SelectedColumns = columnsSelection.Columns;
		}

        /// <summary>
        /// Pairs with the reads at the end of the constructor: both use the window Name as the key,
        /// so the choices made here are restored the next time the window opens.
        /// </summary>
        private void ChildWindow_Closed(object sender, EventArgs e)
        {
            StiSettings.Set(this.Name, "Header", checkBoxHeader.IsChecked);
            StiSettings.Set(this.Name, "Footer", checkBoxFooter.IsChecked);
            StiSettings.Save();
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking the key handled stops Escape from reaching other handlers before the window
            // closes.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

		private void Localize()
		{
			this.Title = StiLocalization.Get("Components", "StiDataBand");

            this.btOk.Content = StiLocalization.GetEx("Buttons", "Ok");
			this.btCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
			this.checkBoxHeader.Content = StiLocalization.Get("Components", "StiHeaderBand");
			this.checkBoxFooter.Content = StiLocalization.Get("Components", "StiFooterBand");

			this.rbDataBand.Content = StiLocalization.Get("Components", "StiDataBand");
			this.rbTable.Content = StiLocalization.Get("Components", "StiTable");

		}

        /// <summary>
        /// Adjusts margins and borders of the two inner tree views so their borders meet without
        /// doubling.
        /// </summary>
        private void ThemeInitialize()
        {
            this.columnsOrder.tvColumnsOrder.Margin = new Thickness(0, 0, 30, 2);
            this.columnsOrder.tvColumnsOrder.BorderThickness = new Thickness(1, 0, 1, 1);

            this.columnsSelection.gridRoot.Margin = new Thickness(0, 0, 0, 4);
            this.columnsSelection.tvColumns.BorderThickness = new Thickness(0, 0, 1, 1);
        }

        /// <summary>
        /// When converted is true, the value is first changed from HInches into the page unit; the
        /// result is then snapped by StiAlignValue using the page grid size and the report's
        /// align-to-grid setting, and AddBataBand uses this form for band heights.
        /// </summary>
        private double AlignToMaxGrid(StiPage page, double value, bool converted)
        {
            if (converted)
                value = page.Unit.ConvertFromHInches(value);

            return StiAlignValue.AlignToMaxGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

        /// <summary>
        /// Same conversion step as AlignToMaxGrid, but snaps with StiAlignValue.AlignToGrid;
        /// AddBataBand calls it with converted false because widths are already in page units.
        /// </summary>
        private double AlignToGrid(StiPage page, double value, bool converted)
        {
            if (converted)
                value = page.Unit.ConvertFromHInches(value);

            return StiAlignValue.AlignToGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

		private void AddBataBand()
		{
			// The ordered list, not the checked tree, fixes the left-to-right order of the
			// generated columns.
			ItemCollection items = this.columnsOrder.OrderedColumns.Items;

            string dataSourceName = StiNameValidator.CorrectName(this.dataBand.DataSourceName);
            // A band placed straight on a page spans one page column; inside another container it
            // spans that container's width.
            double width = dataBand.Parent is StiPage ? dataBand.Page.GetColumnWidth() : dataBand.Parent.Width;

            StiHeaderBand headerBand = null;
            if (checkBoxHeader.IsChecked)
            {
                headerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.HeaderBand) as StiHeaderBand;
                // Localized naming uses the component's localized name as a prefix; CreateName
                // then makes the name unique in the report.
                string headerName = dataBand.Report.Info.GenerateLocalizedName ? headerBand.LocalizedName + dataSourceName : "Header" + dataSourceName;
                headerBand.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(headerName), false, false, true);
                headerBand.Height = AlignToMaxGrid(dataBand.Page, 30, true);

                // Inserting at the band's current index puts the header directly before the data
                // band.
                int index = dataBand.Parent.Components.IndexOf(dataBand);
                dataBand.Parent.Components.Insert(index, headerBand);
            }
            
            StiFooterBand footerBand = null;
            if (checkBoxFooter.IsChecked)
            {
                footerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.FooterBand) as StiFooterBand;
                string footerName = dataBand.Report.Info.GenerateLocalizedName ? footerBand.LocalizedName + dataSourceName : "Footer" + dataSourceName;
                footerBand.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(footerName), false, false, true);
                footerBand.Height = AlignToMaxGrid(dataBand.Page, 30, true);

                // The index is read again here because an inserted header shifts the data band one
                // place down; inserting at index + 1 puts the footer directly after the band.
                int index = dataBand.Parent.Components.IndexOf(dataBand);
                dataBand.Parent.Components.Insert(index + 1, footerBand);
            }
            
            // Each column gets an equal share of the width, snapped to the grid; with a width of
            // 600 and three columns each share starts at 200.
            double cellWidth = AlignToGrid(dataBand.Page, width / items.Count, false);
            if (!(dataBand.Parent is StiPage))
                cellWidth = AlignToGrid(dataBand.Page, width / items.Count, false);

            double left = 0;
            int count = 1;
            foreach (StiTreeViewItem item in items)
            {
                // The last column takes whatever width remains, so rounding from the snapped
                // shares doesn't leave a gap or overflow the band; if nothing remains it falls
                // back to one grid step.
                if (count == items.Count)
                {
                    cellWidth = AlignToGrid(dataBand.Page, width - left, false);
                    if (cellWidth <= 0)
                        cellWidth = dataBand.Page.GridSize;
                }

                #region Add Header Text
                if (checkBoxHeader.IsChecked)
                {
                    StiText textHeader = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                    textHeader.VertAlignment = StiVertAlignment.Center;
                    textHeader.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);

                    // Header text components are named from the list item's Header, while their
                    // caption comes from the Tag path below.
                    string headerTextName = dataBand.Report.Info.GenerateLocalizedName ? headerBand.LocalizedName + item.Header : "Header" + item.Header;
                    textHeader.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(headerTextName), false, false, true);
                    textHeader.Top = 0;
                    textHeader.Left = left;
                    textHeader.Width = cellWidth;
                    textHeader.Height = headerBand.Height;
                    textHeader.WordWrap = true;

                    // Caption rule: the dictionary column's alias when the path resolves,
                    // otherwise the part after the last dot of the Tag (for a Tag of
                    // "Orders.Price" that is "Price"), or the whole Tag when it has no dot.
                    int indexOfDot = item.Tag.ToString().LastIndexOf('.');
                    StiDataColumn column = StiSLDataBuilder.GetColumnFromPath(item.Tag as string, dataBand.Report.Dictionary);
                    if (column != null)
                    {
                        textHeader.Text = column.Alias;
                    }
                    else if (indexOfDot == -1)
                    {
                        textHeader.Text = item.Tag.ToString();
                    }
                    else
                    {
                        textHeader.Text = item.Tag.ToString().Substring(indexOfDot + 1);
                    }
                    headerBand.Components.Add(textHeader);
                }
                #endregion

                #region Add Column Content

                // The column's type picks the component: image or byte array data becomes an
                // image, bool becomes a check box, and anything else, including a path that does
                // not resolve, becomes a text expression.
                StiDataColumn dataColumn = StiSLDataBuilder.GetColumnFromPath(item.Tag as string, dataBand.Report.Dictionary);
                if (dataColumn != null && (dataColumn.Type == typeof(System.Drawing.Image) || dataColumn.Type == typeof(byte[])))
                {
                    StiImage imageComp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                    string imageName = dataBand.Report.Info.GenerateLocalizedName ? dataBand.LocalizedName + item.Header : "Data" + item.Header;
                    imageComp.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(imageName), false, false, true);
                    imageComp.Top = 0;
                    imageComp.Left = left;
                    imageComp.Width = cellWidth;
                    imageComp.Height = dataBand.Height;
                    // Image components bind through DataColumn using the node's text, unlike the
                    // text and check box branches, which wrap the Tag in braces as an expression.
                    imageComp.DataColumn = item.GetTextFromNode();
                    imageComp.CanGrow = true;
                    dataBand.Components.Add(imageComp);
                }
                else if (dataColumn != null && dataColumn.Type == typeof(bool))
                {
                    Stimulsoft.Report.Components.StiCheckBox checkBoxComp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.CheckBox) as Stimulsoft.Report.Components.StiCheckBox;
                    string imageName = dataBand.Report.Info.GenerateLocalizedName ? dataBand.LocalizedName + item.Header : "Data" + item.Header;
                    checkBoxComp.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(imageName), false, false, true);
                    checkBoxComp.Top = 0;
                    checkBoxComp.Left = left;
                    checkBoxComp.Width = cellWidth;
                    checkBoxComp.Height = dataBand.Height;
                    // The check box state is the expression "{path}", evaluated for each data row.
                    checkBoxComp.Checked.Value = "{" + item.Tag + "}";
                    dataBand.Components.Add(checkBoxComp);
                }
                else
                {
                    StiText textComp = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                    string imageName = dataBand.Report.Info.GenerateLocalizedName ? dataBand.LocalizedName + item.Header : "Data" + item.Header;
                    textComp.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(imageName), false, false, true);
                    textComp.VertAlignment = StiVertAlignment.Center;
                    textComp.Top = 0;
                    textComp.Left = left;
                    textComp.Width = cellWidth;
                    textComp.Height = dataBand.Height;
                    // Text cells show the "{path}" expression and can grow with word wrap, so long
                    // values enlarge the row instead of being clipped.
                    textComp.Text = "{" + item.Tag + "}";
                    textComp.CanGrow = true;
                    textComp.WordWrap = true;
                    dataBand.Components.Add(textComp);
                }
                #endregion

                #region Add Footer
                // Footer cells are bold and right-aligned but left empty, matching each data
                // column's position and width.
                if (checkBoxFooter.IsChecked)
                {
                    StiText textFooter = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
                    textFooter.VertAlignment = StiVertAlignment.Center;
                    textFooter.HorAlignment = StiTextHorAlignment.Right;
                    textFooter.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Bold);
                    textFooter.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName("Footer" + item.Header), false, false, true);
                    textFooter.Top = 0;
                    textFooter.Left = left;
                    textFooter.Width = cellWidth;
                    textFooter.Height = footerBand.Height;
                    textFooter.WordWrap = true;
                    footerBand.Components.Add(textFooter);
                }
                #endregion

                // Advancing left by the cell width places the next column directly beside this
                // one.
                left += cellWidth;
                count++;
            }
		}
        
        private void AddTable()
		{
            ItemCollection items = this.columnsOrder.OrderedColumns.Items;
			// With no ordered columns no table is built, and the result reports the data band path
			// instead.
			if (items.Count == 0)
			{
				placementCompanent = StiPlacementCompanentWizard.DataBand;
				return;
			}

			this.table = new StiTable();

            // Set Data Parameters
            this.table.DataSourceName = this.dataBand.DataSourceName;
            this.table.DataRelationName = this.dataBand.DataRelationName;

			string dataSourceName = StiNameValidator.CorrectName(this.dataBand.DataSourceName);
            string tableName = dataBand.Report.Info.GenerateLocalizedName ? this.table.LocalizedName + dataSourceName : "Table" + dataSourceName;
            
			this.table.Name = StiNameCreation.CreateName(dataBand.Report, StiNameValidator.CorrectName(tableName), false, false, true);


            // Same width rule as AddBataBand: one page column for a band on a page, otherwise the
            // parent container's width.
            double width = dataBand.Parent is StiPage ? dataBand.Page.GetColumnWidth() : dataBand.Parent.Width;
            // One data row, plus one row for each of header and footer when checked.
            int rows = 1;
            if (this.checkBoxHeader.IsChecked) rows += 1; 
            if (this.checkBoxFooter.IsChecked) rows += 1; 
            
			this.table.Page = dataBand.Page;
			this.table.Parent = dataBand.Parent;
			this.table.RowCount = rows;
			this.table.ColumnCount = items.Count;
			this.table.HeaderRowsCount = this.checkBoxHeader.IsChecked ? 1 : 0;
			this.table.FooterRowsCount = this.checkBoxFooter.IsChecked ? 1 : 0;
			// Each row is four grid steps tall; with a grid size of 10 and both header and footer,
			// 3 rows give a height of 120.
			this.table.Height = dataBand.Page.GridSize * 4 * rows;
			this.table.Width = width;

			int j = 0;
			// Cells are indexed with the header row first: header cells use indices 0 to n-1
			// through j, and data cells start at k = n when a header exists, else at 0. Footer row
			// cells are not filled.
			int k = this.checkBoxHeader.IsChecked ? items.Count : 0;

			foreach (StiTreeViewItem item in items)
			{
				if (this.checkBoxHeader.IsChecked)
				{
					StiTableCell headerCell = (StiTableCell)this.table.Components[j];

					// Unlike the band path, the fallback caption here is taken from the item's
					// Header rather than its Tag, still keeping only the part after the last dot.
					int indexOfDot = item.Header.ToString().LastIndexOf('.');
					StiDataColumn column = StiSLDataBuilder.GetColumnFromPath(item.Tag as string, dataBand.Report.Dictionary);
					if (column != null)
					{
						headerCell.Text = column.Alias;
					}
					else if (indexOfDot == -1)
					{
						headerCell.Text = item.Header.ToString();
					}
					else
					{
						headerCell.Text = item.Header.ToString().Substring(indexOfDot + 1);
					}

					j++;
				}

				StiDataColumn dataColumn = StiSLDataBuilder.GetColumnFromPath(item.Tag as string, dataBand.Report.Dictionary);
				if (dataColumn != null)
				{
					// Changing CellType is what lets the same index be cast to the image or check
					// box cell class on the following line.
					if (dataColumn.Type == typeof(System.Drawing.Image) || dataColumn.Type == typeof(byte[]))
					{
						((IStiTableCell)this.table.Components[k]).CellType = StiTablceCellType.Image;
						StiTableCellImage imageCell = (StiTableCellImage)this.table.Components[k];
						imageCell.DataColumn = item.GetTextFromNode();
						k++;
						// continue skips the plain text assignment at the end of the loop, because
						// k has already been advanced for this column.
						continue;
					}
					else if (dataColumn.Type == typeof(bool))
					{
						((IStiTableCell)this.table.Components[k]).CellType = StiTablceCellType.CheckBox;
						StiTableCellCheckBox checkBoxCell = (StiTableCellCheckBox)this.table.Components[k];
						checkBoxCell.Checked.Value = "{" + item.Tag + "}";
						k++;
						continue;
					}
				}
				
				// Reached for text columns and for paths that don't resolve in the dictionary; the
				// cell shows the "{path}" expression.
				StiTableCell cell = (StiTableCell)this.table.Components[k];
				cell.Text = "{" + item.Tag + "}";
				k++;
			}

			placementCompanent = StiPlacementCompanentWizard.Table;
		}
		#endregion

		#region Constructors
		public StiDataBandPlacementWizardWindow(StiDataBand dataBand)
		{
			InitializeComponent();

			// In a visual designer the window stops after building its controls, so no data band
			// or settings are touched.
			if (StiApplicationHelper.IsInDesignMode)
				return;

			this.HasHelpButton = true;
			this.HelpButtonClick += new EventHandler(ThisHelpButtonClick);

			ThemeInitialize();
			// Makes OK the control that accepts the dialog, so accepting runs btOk_Click.
			this.AcceptControl = btOk;

			this.dataBand = dataBand;
			// The column picker lists columns from either the band's business object or its data
			// source.
			columnsSelection.SelectedBusinessObject = dataBand.BusinessObject;
			columnsSelection.SelectedDataSource = dataBand.DataSource;
			columnsSelection.AfterChecked += new RoutedEventHandler(columnsSelection_AfterChecked);

			Localize();

			// Both choices default to unchecked when no saved setting exists; the Closed handler
			// writes them back under the same keys.
			checkBoxHeader.IsChecked = StiSettings.GetBool(this.Name, "Header", false);
			checkBoxFooter.IsChecked = StiSettings.GetBool(this.Name, "Footer", false);
		}
		#endregion
	}
}
