/*
 * Adds a quick button for image table cells in the WPF report designer. It draws a 9x9 icon and,
 * when clicked, opens a context menu for the cell. OnClick stores the cell and its current
 * DataColumn in fields, and the handlers it attaches read them later. Each handler records an undo
 * step before it changes the cell. Choosing a field writes the plain column path into DataColumn,
 * clearing empties it, and the conversion items change the cell type.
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
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfTableCellImageQuickButton : StiWpfQuickButton
    {
        #region Fields
        /// <summary>
        /// Assigned with an as-cast in OnClick and read by every menu handler.
        /// </summary>
        private StiTableCellImage imageComponent;
        /// <summary>
        /// The DataColumn value at the moment the menu opened. It is passed to BuildDataSource.
        /// </summary>
        private string componentContent;
        #endregion

        #region Properties.override
        public override string Name
        {
            get
            {
                return StiLocalization.Get("Components", "StiImage");
            }
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// Draws a 9x9 white box with a dim gray border and bars of width 5, 3 and 5 at rows y+2,
        /// y+4 and y+6, each indented 2 units from x.
        /// </summary>
        public override void DrawWpfImage(DrawingContext dc, double x, double y)
        {
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, new Pen(Brushes.DimGray, 1), new System.Windows.Rect(x, y, 9, 9));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 2, 5, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 4, 3, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 6, 5, 1));
        }

        /// <summary>
        /// Uses the same shapes as DrawWpfImage with inverted colours: blue fill, white border and
        /// white bars.
        /// </summary>
        public override void DrawWpfSelectedImage(DrawingContext dc, double x, double y)
        {
            StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, new Pen(Brushes.White, 1), new System.Windows.Rect(x, y, 9, 9));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new System.Windows.Rect(x + 2, y + 2, 5, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new System.Windows.Rect(x + 2, y + 4, 3, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new System.Windows.Rect(x + 2, y + 6, 5, 1));
        }

        /// <summary>
        /// Binds the image to the column whose WinForms TreeNode is held in the clicked item's Tag.
        /// </summary>
        private void OnSetField(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as StiMenuItem;
            var designerControl = this.imageComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;

            // The undo snapshot is taken before DataColumn changes, so Undo restores the old
            // column.
            designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiImage"), true);
            // Unlike the checkbox cell, the path is stored without braces because
            // GetColumnPathFromNode here returns it unchanged.
            this.imageComponent.DataColumn = GetColumnPathFromNode(menuItem.Tag as System.Windows.Forms.TreeNode);
            (designerControl.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
            designerControl.Refresh();
            // Handled stops the click from routing further through the menu.
            e.Handled = true;
        }

        /// <summary>
        /// Clears the column binding as an undoable step, then redraws the designer.
        /// </summary>
        private void OnClearContent(object sender, EventArgs e)
        {
            var designerControl = this.imageComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;
            designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            // An empty string leaves the image with no data column.
            this.imageComponent.DataColumn = string.Empty;
            (designerControl.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
            designerControl.Refresh();
        }

        public override void OnClick(Point pos, StiComponent component, IStiDesignerBase designer)
        {
            var contextMenu = new StiContextMenu
            {
                Tag = component
            };

            // Both fields must be set before the menu is built, because its handlers and
            // BuildDataSource use them.
            this.imageComponent = component as StiTableCellImage;
            this.componentContent = this.imageComponent.DataColumn;

            var menuItemClearText = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClearContent())
            };
            menuItemClearText.Click += new RoutedEventHandler(OnClearContent);
            contextMenu.Items.Add(menuItemClearText);

            // Conversion items appear only outside page-designer mode. Their Tags carry the target
            // StiTablceCellType. Image is left out because the cell already has that type.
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

                var menuItemConvertToCheckBox = new StiMenuItem
                {
                    Header = "Convert to CheckBox",
                    Tag = StiTablceCellType.CheckBox,
                    Icon = StiControlsWpfImages.Toolbox.CheckBox(StiImageSize.Size16x16)
                };
                menuItemConvertToCheckBox.Click += convertTo_Click;
                contextMenu.Items.Add(menuItemConvertToCheckBox);

                var menuItemConvertToRtf = new StiMenuItem
                {
                    Header = "Convert to RichText",
                    Tag = StiTablceCellType.RichText,
                    Icon = StiControlsWpfImages.Toolbox.RichText(StiImageSize.Size16x16)
                };
                menuItemConvertToRtf.Click += convertTo_Click;
                contextMenu.Items.Add(menuItemConvertToRtf);
            }

            // Field items need both a data band and a data source. Without them the menu keeps
            // only the clear item and any conversion items.
            var dataBand = component.GetDataBand();
            if (dataBand != null && dataBand.DataSource != null)
                StiWpfQuickButtonHelper.BuildDataSource(contextMenu, dataBand, this.componentContent, new StiSetFieldDelegate(this.OnSetField));

            // The theme is applied after the menu is complete and before it opens.
            StiWpfV3ThemeHelper.InitTheme(contextMenu);

            // The menu is placed relative to the designer when the designer is a UIElement.
            contextMenu.PlacementTarget = designer as UIElement;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Changes the cell type to the one stored in the clicked item's Tag, with an undo step
        /// named ChangeCellType.
        /// </summary>
        private void convertTo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var designerControl = this.imageComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;
            designerControl.UndoRedoSave("ChangeCellType", true);
            this.imageComponent.CellType = (StiTablceCellType)(sender as StiMenuItem).Tag;
            // The designer is updated for the changed cell through StiWpfDesignerUpdate.Update
            // rather than through Refresh.
            StiWpfDesignerUpdate.Update(designerControl, this.imageComponent);
        }

        /// <summary>
        /// Returns the column path exactly as StiDataBuilder builds it, with no braces. For
        /// example, Orders.Photo stays Orders.Photo.
        /// </summary>
        private static string GetColumnPathFromNode(System.Windows.Forms.TreeNode treeNode)
        {
            return StiDataBuilder.GetColumnPathFromNode(treeNode);
        }
        #endregion
    }
}
