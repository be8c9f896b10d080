/*
 * Adds a quick button for image table cells in the WPF report designer. It draws its own 9x9 icon
 * and, when clicked, opens a context menu for that cell. OnClick stores the cell and its current
 * Checked expression in fields, and only it attaches the menu handlers, so those handlers always
 * act on the last clicked cell. Each handler saves an undo step on the designer control before
 * changing the cell, then redraws the designer. Field items come from the cell's data band and
 * write a braced column path into Checked.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using System;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfTableCellCheckBoxQuickButton : StiWpfQuickButton
    {
        #region Fields
        /// <summary>
        /// Set by OnClick with an as-cast, and read by OnSetField, OnClearContent and
        /// convertTo_Click when a menu item fires.
        /// </summary>
        private StiTableCellCheckBox checkBoxComponent;
        /// <summary>
        /// The Checked expression captured when the menu opened. It is used only as an argument to
        /// BuildDataSource.
        /// </summary>
        private string componentContent;
        #endregion

        #region Properties.override
        public override string Name
        {
            get
            {
                return StiLocalization.Get("Components", "StiCheckBox");
            }
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// Draws a 9x9 white box with a 1-unit dim gray border and three dim gray bars at rows y+2,
        /// y+4 and y+6. The bars are 5, 3 and 5 units wide and each starts at x+2.
        /// </summary>
        public override void DrawWpfImage(DrawingContext dc, double x, double y)
        {
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, new Pen(Brushes.DimGray, 1), new System.Windows.Rect(x, y, 9, 9));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 2, 5, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 4, 3, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 6, 5, 1));
        }

        /// <summary>
        /// Uses the same geometry as DrawWpfImage with the colours inverted: blue fill, white
        /// border and white bars, for the selected state.
        /// </summary>
        public override void DrawWpfSelectedImage(DrawingContext dc, double x, double y)
        {
            StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, new Pen(Brushes.White, 1), new System.Windows.Rect(x, y, 9, 9));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new System.Windows.Rect(x + 2, y + 2, 5, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new System.Windows.Rect(x + 2, y + 4, 3, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new System.Windows.Rect(x + 2, y + 6, 5, 1));
        }

        public override void OnClick(Point pos, StiComponent component, IStiDesignerBase designer)
        {
            // The clicked component is kept on the menu's Tag.
            var contextMenu = new StiContextMenu
            {
                Tag = component
            };

            // The cell and its expression must be stored before any item is built, because every
            // handler reads them through the fields.
            this.checkBoxComponent = component as StiTableCellCheckBox;
            this.componentContent = this.checkBoxComponent.Checked.Value;

            var menuItemClearText = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClearContent())
            };
            menuItemClearText.Click += new RoutedEventHandler(OnClearContent);
            contextMenu.Items.Add(menuItemClearText);

            // Conversion items are added only outside page-designer mode. Each Tag holds the
            // target StiTablceCellType, which convertTo_Click casts back. CheckBox is not offered
            // because the cell is already a checkbox.
            if (!designer.Report.IsPageDesigner)
            {
                var separator = new StiMenuItemSeparator();
                contextMenu.Items.Add(separator);

                var menuItemConvertToText = new StiMenuItem
                {
                    Header = "Convert to Text",
                    Tag = StiTablceCellType.Text,
                    Icon = StiControlsWpfImages.Toolbox.Text(StiImageSize.Size16x16)
                };
                menuItemConvertToText.Click += convertTo_Click;
                contextMenu.Items.Add(menuItemConvertToText);

                var menuItemConvertToImg = new StiMenuItem
                {
                    Header = "Convert to Image",
                    Tag = StiTablceCellType.Image,
                    Icon = StiControlsWpfImages.Toolbox.Image(StiImageSize.Size16x16)
                };
                menuItemConvertToImg.Click += convertTo_Click;
                contextMenu.Items.Add(menuItemConvertToImg);

                var menuItemConvertToRtf = new StiMenuItem
                {
                    Header = "Convert to RichText",
                    Tag = StiTablceCellType.RichText,
                    Icon = StiControlsWpfImages.Toolbox.RichText(StiImageSize.Size16x16)
                };
                menuItemConvertToRtf.Click += convertTo_Click;
                contextMenu.Items.Add(menuItemConvertToRtf);
            }

            // Field items are added only when the cell sits in a data band that has a data source.
            // Otherwise the menu holds just the clear item and any conversion items.
            var dataBand = component.GetDataBand();
            if (dataBand != null && dataBand.DataSource != null)
                StiWpfQuickButtonHelper.BuildDataSource(contextMenu, dataBand, this.componentContent, new StiSetFieldDelegate(this.OnSetField));

            // The theme is applied to the finished menu, after all items have been added.
            StiWpfV3ThemeHelper.InitTheme(contextMenu);

            // The menu is placed relative to the designer when it is a UIElement. If the as-cast
            // fails, the placement target is null.
            contextMenu.PlacementTarget = designer as UIElement;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Sets Checked to the column chosen in the field list. The clicked item's Tag is expected
        /// to be a WinForms TreeNode describing that column.
        /// </summary>
        private void OnSetField(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as StiMenuItem;
            var designerControl = this.checkBoxComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;

            // Taking the undo snapshot before the assignment lets Undo bring back the previous
            // Checked expression.
            designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiCheckBox"), true);
            // The resulting value is the braced path from GetColumnPathFromNode below.
            this.checkBoxComponent.Checked.Value = GetColumnPathFromNode(menuItem.Tag as System.Windows.Forms.TreeNode);
            (designerControl.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
            designerControl.Refresh();
            // Marking the event handled stops it from routing further through the menu tree.
            e.Handled = true;
        }

        /// <summary>
        /// Empties the Checked expression as an undoable step, clears the alias cache and redraws.
        /// </summary>
        private void OnClearContent(object sender, EventArgs e)
        {
            var designerControl = this.checkBoxComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;
            designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            // An empty string removes any expression or field binding from the cell.
            this.checkBoxComponent.Checked.Value = string.Empty;
            (designerControl.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
            designerControl.Refresh();
        }

        /// <summary>
        /// Switches the cell to another table-cell type, with an undo step named ChangeCellType.
        /// </summary>
        private void convertTo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var designerControl = this.checkBoxComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;
            designerControl.UndoRedoSave("ChangeCellType", true);
            // Reads the target type from the Tag that OnClick set on the item.
            this.checkBoxComponent.CellType = (StiTablceCellType)(sender as StiMenuItem).Tag;
            // The designer is refreshed through StiWpfDesignerUpdate.Update for the changed cell,
            // instead of through Refresh.
            StiWpfDesignerUpdate.Update(designerControl, this.checkBoxComponent);
        }

        /// <summary>
        /// Wraps the column path in literal braces, which come from the tripled braces in the
        /// interpolated string. For example, the path Orders.Paid becomes {Orders.Paid}.
        /// </summary>
        private static string GetColumnPathFromNode(System.Windows.Forms.TreeNode treeNode)
        {
            return $"{{{StiDataBuilder.GetColumnPathFromNode(treeNode)}}}";
        }
        #endregion
    }
}
