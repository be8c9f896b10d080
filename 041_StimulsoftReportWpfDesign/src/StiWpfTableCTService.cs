/*
 * Builds one context-menu entry for ordinary report pages that groups table editing commands and
 * changes the type of selected table cells. CreateMenuItem first checks that every selected
 * component is a cell and that the first cell sits in a StiTable. It also notes which cell types
 * occur and whether any cell is merged. It then creates a new helper service for each command and
 * asks it to build its item for that table. The designer is kept in the inherited field, so that
 * the convert handler, which runs later on click, can save an undo point, retype the cells
 * selected at that moment and refresh the view.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Builds the "Table" submenu shown when every selected component on a report page is a cell
    /// of one table; each item service receives that table directly.
    /// </summary>
    public class StiWpfTableCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Page;

        public override string GroupCategory => "object";

        public override int Position => 34;
        #endregion

        public override Type GetInterfaceType()
        {
            return null;
        }

        #region Methods.static
        /// <summary>
        /// Finds the registered instance in the designer's context-menu list by exact type, so a
        /// subclass would not match; yields null when none is registered.
        /// </summary>
        public static StiWpfTableCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableCTService)) as StiWpfTableCTService;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns null when the selection cannot be treated as table cells; otherwise the returned
        /// item holds the whole submenu with its separators.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            #region Check whether service can show menu
            if (designer.Report.IsPageDesigner)
            {
                return null;
            }
            var comps = designer.SelectedComponentsOnPage;
            if (comps == null || comps.Count == 0)
            {
                return null;
            }
            // isMerged turns true if any selected cell is merged and is passed on to the join
            // item; cellsTypes keeps each distinct cell type once and later decides which convert
            // items start checked.
            bool isMerged = false;
            var cellsTypes = new List<StiTablceCellType>();
            // A single selected component that is not a table cell cancels the whole menu, even
            // after earlier cells were already counted.
            for (int index = 0; index < comps.Count; index++)
            {
                var cell = comps[index] as IStiTableCell;
                if (cell != null)
                {
                    if (cell.Merged) isMerged = true;
                    if (!cellsTypes.Contains(cell.CellType))
                    {
                        cellsTypes.Add(cell.CellType);
                    }
                }
                else return null;
            }
            // Only the first cell's parent is checked; that table is the one every command item
            // below is built around.
            if (!(comps[0].Parent is StiTable)) return null;
            #endregion

            // Stored in the inherited field because buttonConvert_Click runs later, outside this
            // method, and needs the designer.
            this.designer = designer;
            var parent = (StiTable)comps[0].Parent;

            #region Cell
            // WPF marks access keys with an underscore, so the ampersand in the localized caption
            // is replaced; the command services do the same with their own captions.
            var ctxMenuCell = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuTable").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.EditTable().ToImage()
            };


            // Each command gets a new service instance built around the same table, not the
            // registered one; only the join item also receives isMerged.
            var miInsertTable = new StiWpfTableCellJoinCTService();
            ctxMenuCell.Items.Add(miInsertTable.CreateMenuItem(designer, parent, isMerged));

            var separator0 = new StiMenuItemSeparator();
            ctxMenuCell.Items.Add(separator0);

            var miInsertColumnToLeft = new StiWpfTableInsertColumnToLeftCTService();
            ctxMenuCell.Items.Add(miInsertColumnToLeft.CreateMenuItem(designer, parent));

            var miInsertColumnToRight = new StiWpfTableInsertColumnToRightCTService();
            ctxMenuCell.Items.Add(miInsertColumnToRight.CreateMenuItem(designer, parent));

            var miDeleteColumn = new StiWpfTableDeleteColumnCTService();
            ctxMenuCell.Items.Add(miDeleteColumn.CreateMenuItem(designer, parent));

            var miSelectColumn = new StiWpfTableSelectColumnCTService();
            ctxMenuCell.Items.Add(miSelectColumn.CreateMenuItem(designer, parent));

            var separator1 = new StiMenuItemSeparator();
            ctxMenuCell.Items.Add(separator1);

            var miInsertRowAbove = new StiWpfTableInsertRowAboveCTService();
            ctxMenuCell.Items.Add(miInsertRowAbove.CreateMenuItem(designer, parent));

            var miInsertRowBelow = new StiWpfTableInsertRowBelowCTService();
            ctxMenuCell.Items.Add(miInsertRowBelow.CreateMenuItem(designer, parent));

            var miDeleteRow = new StiWpfTableDeleteRowCTService();
            ctxMenuCell.Items.Add(miDeleteRow.CreateMenuItem(designer, parent));

            var miSelectRow = new StiWpfTableSelectRowCTService();
            ctxMenuCell.Items.Add(miSelectRow.CreateMenuItem(designer, parent));

            var separator2 = new StiMenuItemSeparator();
            ctxMenuCell.Items.Add(separator2);

            // Each convert item carries its target cell type in Tag, and that value is all the
            // shared click handler reads to know what to apply.
            var miConverToText = new StiMenuItem
            {
                Header = "Convert to Text",
                Tag = StiTablceCellType.Text
            };
            // Checked when at least one selected cell already has this type, so a mixed selection
            // of text and image cells shows both items checked.
            if (cellsTypes.Contains(StiTablceCellType.Text))
            {
                miConverToText.IsChecked = true;
            }
            miConverToText.Click += buttonConvert_Click;
            miConverToText.Icon = StiControlsWpfImages.Toolbox.Text();
            ctxMenuCell.Items.Add(miConverToText);

            var miConverToImage = new StiMenuItem
            {
                Header = "Convert to Image",
                Tag = StiTablceCellType.Image
            };
            if (cellsTypes.Contains(StiTablceCellType.Image))
            {
                miConverToImage.IsChecked = true;
            }
            miConverToImage.Click += buttonConvert_Click;
            miConverToImage.Icon = StiControlsWpfImages.Toolbox.Image();
            ctxMenuCell.Items.Add(miConverToImage);

            var miConverToCheckbox = new StiMenuItem
            {
                Header = "Convert to CheckBox",
                Tag = StiTablceCellType.CheckBox
            };
            if (cellsTypes.Contains(StiTablceCellType.CheckBox))
            {
                miConverToCheckbox.IsChecked = true;
            }
            miConverToCheckbox.Click += buttonConvert_Click;
            miConverToCheckbox.Icon = StiControlsWpfImages.Toolbox.CheckBox();
            ctxMenuCell.Items.Add(miConverToCheckbox);

            var miConverToRichText = new StiMenuItem
            {
                Header = "Convert to RichText",
                Tag = StiTablceCellType.RichText
            };
            if (cellsTypes.Contains(StiTablceCellType.RichText))
            {
                miConverToRichText.IsChecked = true;
            }
            miConverToRichText.Click += buttonConvert_Click;
            miConverToRichText.Icon = StiControlsWpfImages.Toolbox.RichText();
            ctxMenuCell.Items.Add(miConverToRichText);

            return ctxMenuCell;
            #endregion
        }

        /// <summary>
        /// Shared click handler for all four convert items; the item that was clicked arrives as
        /// sender.
        /// </summary>
        private void buttonConvert_Click(object sender, RoutedEventArgs e)
        {
            // Saved before any cell is touched, so the recorded state is the one before the
            // conversion.
            designer.UndoRedoSave("ChangeCellType");

            StiTablceCellType cellType = (StiTablceCellType)((StiMenuItem)sender).Tag;
            // Uses the selection as it is at click time, not the one the menu was built from;
            // components that are not cells are skipped.
            var comps = designer.SelectedComponentsOnPage;
            for (int index = 0; index < comps.Count; index++)
            {
                var cell = comps[index] as IStiTableCell;
                if (cell != null)
                {
                    cell.CellType = cellType;
                }
            }
            // Redraws once, after all selected cells have been changed.
            designer.Refresh();
        }
        #endregion
    }
}
