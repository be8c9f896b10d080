/*
 * Provides the quick button for a rich-text table cell in the WPF designer. It draws a 9x9 icon in
 * a normal and a selected variant, and on click it opens a context menu of actions for the cell.
 * OnClick must run first, because it stores the clicked cell and its data column in fields that
 * every menu handler reads. Each handler saves an undo step before changing the cell. Clearing
 * empties DataColumn, picking a data-source column writes the column path into DataColumn, and the
 * convert items change CellType and pass the cell to StiWpfDesignerUpdate.Update.
 */
using Stimulsoft.Controls.Wpf.Images;
namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfTableCellRichTextQuickButton : StiWpfQuickButton
    {
        /// <summary>
        /// Set by OnClick and read by every menu handler, so handlers act on the cell from the most
        /// recent click.
        /// </summary>
        private Stimulsoft.Report.Components.Table.StiTableCellRichText richTextComponent;

		/// <summary>
		/// DataColumn value captured when the menu opens, passed to
		/// StiWpfQuickButtonHelper.BuildDataSource.
		/// </summary>
		private string componentContent;

		#region Properties
		/// <summary>
		/// Uses the same localization key as the undo caption saved in OnSetField.
		/// </summary>
		public override string Name => Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiRichText");
		#endregion

		#region Methods

		/// <summary>
		/// Normal icon: a white 9x9 square with a 1px dim-gray border, a 5x3 dim-gray bar at offset
		/// (3,3), then a 1x1 white dot at (6,4). The dot is drawn last so it sits on top of the
		/// bar.
		/// </summary>
		public override void DrawWpfImage(System.Windows.Media.DrawingContext dc, double x, double y)
		{
			Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(
				dc, System.Windows.Media.Brushes.White, new System.Windows.Media.Pen(System.Windows.Media.Brushes.DimGray, 1d), new System.Windows.Rect(x, y, 9, 9));
			Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.DimGray, null, new System.Windows.Rect(x + 3, y + 3, 5, 3));
			Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.White, null, new System.Windows.Rect(x + 6, y + 4, 1, 1));
		}

		/// <summary>
		/// Same geometry as DrawWpfImage with the colours swapped for the selected state: blue
		/// fill, white border, white bar, blue dot.
		/// </summary>
		public override void DrawWpfSelectedImage(System.Windows.Media.DrawingContext dc, double x, double y)
		{
			Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(
				dc, System.Windows.Media.Brushes.Blue, new System.Windows.Media.Pen(System.Windows.Media.Brushes.White, 1d), new System.Windows.Rect(x, y, 9, 9));
			Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.White, null, new System.Windows.Rect(x + 3, y + 3, 5, 3));
			Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.Blue, null, new System.Windows.Rect(x + 6, y + 4, 1, 1));
		}

		/// <summary>
		/// Click handler for the column items built by BuildDataSource; each item's Tag carries the
		/// TreeNode of its column.
		/// </summary>
		private void OnSetField(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem item = sender as Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem;
			var designer = richTextComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;

			var component = ((System.Windows.FrameworkElement)(((System.Windows.FrameworkElement)item).Parent as Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu)).Tag as Stimulsoft.Report.Components.StiComponent;
            // Saving before the assignment lets undo restore the previous column.
            designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiRichText"), true);
            // Stored as a bare path, without the braces that the text-cell button wraps around it.
            richTextComponent.DataColumn = GetColumnPathFromNode(((System.Windows.FrameworkElement)item).Tag as System.Windows.Forms.TreeNode);
			(designer.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
            designer.Refresh();
            // Marks the routed event handled so it does not bubble further up the menu.
            e.Handled = true;
        }

		/// <summary>
		/// Clear Contents handler: records an undo step captioned like the menu header, then sets
		/// DataColumn to an empty string.
		/// </summary>
		private void OnClearContent(object sender, System.EventArgs e)
		{
			var designer = richTextComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;

			designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
			richTextComponent.DataColumn = string.Empty;
			(designer.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
			designer.Refresh();
		}

		/// <summary>
		/// Builds a fresh menu on every click, tagged with the clicked component. The order is
		/// Clear Contents, then a separator and three convert items when the report is not a page
		/// designer, then data columns.
		/// </summary>
		public override void OnClick(System.Windows.Point pos, Stimulsoft.Report.Components.StiComponent component, Stimulsoft.Report.Design.IStiDesignerBase designer)
		{
			var contextMenu = new Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu() { Tag = component };
            richTextComponent = component as Stimulsoft.Report.Components.Table.StiTableCellRichText;
            componentContent = richTextComponent.DataColumn;

			var mi = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem()
			{
				Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditClearContents"),
				Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClearContent().ToImage()
			};
			mi.Click += this.OnClearContent;
			contextMenu.Items.Add(mi);

			// Conversion is offered only outside page-designer mode.
			if (!designer.Report.IsPageDesigner)
            {
				contextMenu.Items.Add(new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItemSeparator());
				
				// Each convert item's Tag holds its target cell type, which convertTo_Click casts
				// back from the sender.
				var item2 = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem()
                {
                    Header = "Convert to Text",
                    Tag = Stimulsoft.Report.Components.Table.StiTablceCellType.Text,
                    Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.Text()
                };
                item2.Click += this.convertTo_Click;
                contextMenu.Items.Add(item2);

				var item3 = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem()
                {
                    Header = "Convert to Image",
                    Tag = Stimulsoft.Report.Components.Table.StiTablceCellType.Image,
                    Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.Image()
                };
                item3.Click += this.convertTo_Click;
                contextMenu.Items.Add(item3);

				var item4 = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem()
				{
					Header = "Convert to CheckBox",
					Tag = Stimulsoft.Report.Components.Table.StiTablceCellType.CheckBox,
					Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.CheckBox()
				};
				item4.Click += this.convertTo_Click;
				contextMenu.Items.Add(item4);
            }

			// Column items are added only when the cell sits in a data band that has a DataSource;
			// otherwise the menu keeps only the fixed items.
			var dataBand = component.GetDataBand();
            if (dataBand != null && dataBand.DataSource != null)
                StiWpfQuickButtonHelper.BuildDataSource(contextMenu, dataBand, componentContent, this.OnSetField);

			// Theme is applied before opening; PlacementTarget anchors the popup to the designer
			// control.
			Stimulsoft.Controls.Wpf.ControlsV3.StiWpfV3ThemeHelper.InitTheme(contextMenu);
			contextMenu.PlacementTarget = designer as System.Windows.UIElement;
            contextMenu.IsOpen = true;
        }

		/// <summary>
		/// Uses the fixed caption "ChangeCellType" for undo, then lets StiWpfDesignerUpdate.Update
		/// handle the cell after its CellType has changed.
		/// </summary>
		private void convertTo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var designer = richTextComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;

            designer.UndoRedoSave("ChangeCellType", true);
            richTextComponent.CellType = (Stimulsoft.Report.Components.Table.StiTablceCellType)((Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)sender).Tag;

            StiWpfDesignerUpdate.Update(designer, richTextComponent);
        }

        /// <summary>
        /// Thin wrapper over StiDataBuilder that returns the path unchanged.
        /// </summary>
        private string GetColumnPathFromNode(System.Windows.Forms.TreeNode treeNode)
        {
            return Stimulsoft.Report.Dictionary.StiDataBuilder.GetColumnPathFromNode(treeNode);
        }
        #endregion
    }
}
