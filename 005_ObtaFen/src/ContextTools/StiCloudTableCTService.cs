/*
 * Builds the Table submenu for the dashboard designer's context menu when every selected component
 * is a table cell. CreateMenuItem checks the selection, records its distinct cell types and
 * whether any cell is merged, and stores both in the item's Tag; the submenu is filled on its
 * first opening. Filling creates one helper service per command (join, then insert, delete and
 * select for columns and rows), each given the designer and the table that owns the first selected
 * cell. Four cell-type entries follow, and they share one click handler that writes the chosen
 * type to every selected cell inside one undo step.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Collections.Generic;
using System.Windows;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudTableCTService : StiCloudCTService
    {
        #region StiCloudCTService override
        public override StiPageType PageType { get { return StiPageType.Dashboard; } }

        public override StiCTServiceID GroupCategory { get { return StiCTServiceID.Object; } }

        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            // No Table submenu while the report is in page-designer mode.
            if (designer.Report.IsPageDesigner)
                return null;

            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            // An empty or missing selection gives no menu, which also means the submenu code that
            // reads components[0] starts from at least one cell.
            if (comps == null || comps.Count == 0)
                return null;

            bool anyMerged = false;

            // Distinct cell types in order of first appearance; for example, selecting Text,
            // Image, Text cells gives [Text, Image], and both matching convert entries are later
            // checked.
            var types = new List<StiTablceCellType>();
            for (int index = 0; index < comps.Count; index++)
            {
                // A single selected component that is not a table cell cancels the whole menu, so
                // the submenu code can treat every selected component as a cell.
                IStiTableCell item = comps[index] as IStiTableCell;
                if (item != null)
                {
                    if (item.Merged) anyMerged = true;

                    if (!types.Contains(item.CellType))
                        types.Add(item.CellType);
                }
                else
                    return null;
            }

            // The designer is stored only after the selection qualifies.
            this.designer = designer;

            // The Tag carries the types list and the merged flag to MenuItem_SubmenuOpened, which
            // reads them back by position: index 0 holds the list and index 1 holds the bool.
            StiMenuItem itemTable = new StiMenuItem()
            {
                Header = StiLocalization.Get("MainMenu", "menuTable").Replace("&", "_"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.ChangeTable()),
                Tag = new object[] { types, anyMerged },
            };

            itemTable.SubmenuOpened += MenuItem_SubmenuOpened;

            // Placeholder child so the item opens as a submenu; it is cleared on first opening.
            itemTable.Items.Add("Loading...");

            return itemTable;
        }

        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            StiMenuItem menuItem = (StiMenuItem)sender;
            // Built once per item, on its first opening.
            menuItem.SubmenuOpened -= MenuItem_SubmenuOpened;
            menuItem.Items.Clear();

            StiComponentsCollection components = designer.SelectedComponentsOnPage;
            // The table is the parent of the first selected cell. The cast expects that parent to
            // be a StiTable, and every command service below acts on this one table.
            StiTable table = (StiTable)components[0].Parent;

            var tag = (object[])((FrameworkElement)menuItem).Tag;

            var types = (List<StiTablceCellType>)tag[0];
            var anyMerged = (bool)tag[1];


            var itemJoinCell = new StiCloudTableCellJoinCTService();
            // anyMerged sets whether the join entry starts checked, which makes its click undo
            // joins instead of creating one.
            menuItem.Items.Add(itemJoinCell.CreateMenuItem(designer, table, anyMerged));


            var separator5 = new StiMenuItemSeparator();
            menuItem.Items.Add(separator5);


            var itemInsertColumnToLeft = new StiCloudTableInsertColumnToLeftCTService();
            menuItem.Items.Add(itemInsertColumnToLeft.CreateMenuItem(designer, table));

            var itemInsertColumnToRight = new StiCloudTableInsertColumnToRightCTService();
            menuItem.Items.Add(itemInsertColumnToRight.CreateMenuItem(designer, table));

            var itemDeleteColumn = new StiCloudTableDeleteColumnCTService();
            menuItem.Items.Add(itemDeleteColumn.CreateMenuItem(designer, table));

            var itemSelectColumn = new StiCloudTableSelectColumnCTService();
            menuItem.Items.Add(itemSelectColumn.CreateMenuItem(designer, table));


            var separator3 = new StiMenuItemSeparator();
            menuItem.Items.Add(separator3);


            var itemInsertRowAbove = new StiCloudTableInsertRowAboveCTService();
            menuItem.Items.Add(itemInsertRowAbove.CreateMenuItem(designer, table));

            var itemInsertRowBelow = new StiCloudTableInsertRowBelowCTService();
            menuItem.Items.Add(itemInsertRowBelow.CreateMenuItem(designer, table));

            var itemDeleteRow = new StiCloudTableDeleteRowCTService();
            menuItem.Items.Add(itemDeleteRow.CreateMenuItem(designer, table));

            var itemSelectRow = new StiCloudTableSelectRowCTService();
            menuItem.Items.Add(itemSelectRow.CreateMenuItem(designer, table));


            var separator4 = new StiMenuItemSeparator();
            menuItem.Items.Add(separator4);


            // These four headers are literal text rather than localized lookups.
            var itemTypeText = new StiMenuItem()
            {
                Header = "Convert to Text",
                Tag = StiTablceCellType.Text
            };
            // The checks show which types are present; with a mixed selection, several convert
            // entries are checked at once.
            if (types.Contains(StiTablceCellType.Text)) itemTypeText.IsChecked = true;
            itemTypeText.Click += ButtonConvert_Click;
            itemTypeText.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName("StiText"));
            menuItem.Items.Add(itemTypeText);

            var itemTypeImage = new StiMenuItem()
            {
                Header = "Convert to Image",
                Tag = StiTablceCellType.Image
            };
            if (types.Contains(StiTablceCellType.Image)) itemTypeImage.IsChecked = true;
            itemTypeImage.Click += ButtonConvert_Click;
            itemTypeImage.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName("StiImage"));
            menuItem.Items.Add(itemTypeImage);

            var itemTypeCheckbox = new StiMenuItem()
            {
                Header = "Convert to CheckBox",
                Tag = StiTablceCellType.CheckBox
            };
            if (types.Contains(StiTablceCellType.CheckBox)) itemTypeCheckbox.IsChecked = true;
            itemTypeCheckbox.Click += ButtonConvert_Click;
            itemTypeCheckbox.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName("StiCheckBox"));
            menuItem.Items.Add(itemTypeCheckbox);

            var itemTypeRichText = new StiMenuItem()
            {
                Header = "Convert to RichText",
                Tag = StiTablceCellType.RichText,
            };
            if (types.Contains(StiTablceCellType.RichText)) itemTypeRichText.IsChecked = true;
            itemTypeRichText.Click += ButtonConvert_Click;
            itemTypeRichText.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName("StiRichText"));
            menuItem.Items.Add(itemTypeRichText);
        }
        #endregion

        #region Menu Items
        private void ButtonConvert_Click(object sender, RoutedEventArgs e)
        {
            // The undo state is saved before any cell changes, so a single undo restores every
            // converted cell.
            designer.UndoRedoSave("ChangeCellType", true);

            // The target type comes from the Tag on the clicked entry, which lets all four entries
            // share this handler.
            StiTablceCellType type = (StiTablceCellType)((StiMenuItem)sender).Tag;
            StiComponentsCollection comps = designer.SelectedComponentsOnPage;
            for (int index = 0; index < comps.Count; index++)
            {
                IStiTableCell item = comps[index] as IStiTableCell;
                // Components that are not table cells are skipped rather than breaking the cast.
                if (item != null)
                {
                    item.CellType = type;
                }
            }

            designer.Refresh();
        }
        #endregion
    }
}
