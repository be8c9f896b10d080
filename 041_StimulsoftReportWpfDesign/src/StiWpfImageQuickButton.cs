/*
 * Provides the quick button for image components in the WPF report designer. It draws a small
 * glyph and, when clicked, opens a context menu that sets or clears the image's DataColumn.
 * OnClick stores the clicked image and its current column in fields. It then builds a clear item,
 * plus data source and business object entries taken from the component's data band. The menu
 * handlers later use those fields to save an undo step, write the new column and refresh the
 * designer.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.QuickButtons;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WinForms = System.Windows.Forms;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfImageQuickButton : StiWpfQuickButton
    {
        #region Fields
        /// <summary>
        /// Image captured by the latest OnClick; every menu handler writes to it, so handlers rely
        /// on OnClick having run first.
        /// </summary>
        private StiImage imageComponent;
        /// <summary>
        /// DataColumn value when the menu opened, handed to the helper builders.
        /// </summary>
        private string componentContent;
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return StiLocalization.Get("Components", "StiImage");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Draws a 9x9 white box with a dim gray border at (x, y), holding three bars 2, 4 and 6
        /// pixels down, 5, 3 and 5 pixels wide.
        /// </summary>
        public override void DrawWpfImage(DrawingContext dc, double x, double y)
        {
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, new Pen(Brushes.DimGray, 1), new Rect(x + 0, y + 0, 9, 9));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new Rect(x + 2, y + 2, 5, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new Rect(x + 2, y + 4, 3, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new Rect(x + 2, y + 6, 5, 1));
        }

        /// <summary>
        /// Same layout as DrawWpfImage with a blue fill, white border and white bars.
        /// </summary>
        public override void DrawWpfSelectedImage(DrawingContext dc, double x, double y)
        {
            StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, new Pen(Brushes.White, 1), new Rect(x + 0, y + 0, 9, 9));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new Rect(x + 2, y + 2, 5, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new Rect(x + 2, y + 4, 3, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new Rect(x + 2, y + 6, 5, 1));
        }

        /// <summary>
        /// Handles data source column items; the item's Tag carries a WinForms TreeNode that
        /// StiDataBuilder turns into a column path.
        /// </summary>
        private void OnSetField(object sender, RoutedEventArgs e)
        {
            var menu = sender as StiMenuItem;
            var designer = (StiWpfDesignerControl)this.imageComponent.Report.Designer.DesignerControl;
            // The undo point is saved before DataColumn is overwritten, so it holds the previous
            // value.
            designer.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);

            this.imageComponent.DataColumn = StiDataBuilder.GetColumnPathFromNode((menu.Tag as WinForms.TreeNode), true);
            (designer.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
            designer.Refresh();

            e.Handled = true;
        }

        private void OnClearContent(object sender, EventArgs e)
        {
            var designer = (StiWpfDesignerControl)this.imageComponent.Report.Designer.DesignerControl;
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            
            // Assigning an empty string removes whatever column was bound.
            this.imageComponent.DataColumn = string.Empty;
            (designer.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
            designer.Refresh();
        }

        private void OnSetBusinessObjectField(object sender, RoutedEventArgs e)
        {
            try
            {
                var menu = sender as StiMenuItem;

                var designer = (StiWpfDesignerControl)this.imageComponent.Report.Designer.DesignerControl;
                designer.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);

                // The item's Tag text is wrapped in braces, e.g. a Tag of Order.Photo gives
                // {Order.Photo}, and a null Tag gives {}.
                this.imageComponent.DataColumn = "{" + menu.Tag?.ToString() + "}";

                designer.TextAliasesHash.Clear();
                designer.Refresh();
            }
            catch (Exception ex)
            {
                // Errors are shown through the exception provider instead of escaping the click
                // event.
                StiWpfExceptionProvider.Show(ex);
            }
        }

        public override void OnClick(Point pos, StiComponent component, IStiDesignerBase designer)
        {
            try
            {
                var menu = new StiContextMenu
                {
                    Tag = component
                };
                // If component is not a StiImage, the cast yields null, the next line throws, and
                // the catch below shows the error.
                this.imageComponent = component as StiImage;
                this.componentContent = this.imageComponent.DataColumn;
                var clearContentsMenu = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                    Icon = StiControlsWpfImages.Editor.ClearContent().ToImage(),
                };
                clearContentsMenu.Click += OnClearContent;
                menu.Items.Add(clearContentsMenu);

                // A band with both a data source and a business object gets both sets of items;
                // with no data band only the clear item appears.
                var dataBand = component.GetDataBand();
                if (dataBand != null && dataBand.DataSource != null)
                {
                    StiWpfQuickButtonHelper.BuildDataSource(menu, dataBand, this.componentContent, OnSetField);
                }
                if (dataBand != null && dataBand.BusinessObject != null)
                {
                    StiWpfQuickButtonHelper.BuildBusinessaObject(menu, dataBand, this.componentContent, OnSetBusinessObjectField);
                }

                StiWpfV3ThemeHelper.InitTheme(menu);
                // The menu is placed against the designer only when the designer is a UIElement;
                // otherwise the target is null.
                menu.PlacementTarget = designer as UIElement;
                menu.IsOpen = true;
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }
        #endregion
    }
}
