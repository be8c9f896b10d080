/*
 * Provides the quick button for plain table cells: a 9x9 icon of three text lines and a context
 * menu. The menu offers Text Format and Clear Contents, conversion to image, checkbox or rich text
 * outside page-designer mode, and data columns from the cell's data band. OnClick stores the cell
 * in a field that all handlers use, so it must come first. Choosing a column writes "{path}" into
 * Text and sets Type to DataColumn, Clear Contents empties Text, Text Format opens a modal editor,
 * and the convert items change CellType.
 */
using Stimulsoft.Controls.Wpf.Images;
namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfTableCellTextQuickButton : StiWpfQuickButton
    {
        /// <summary>
        /// Assigned in OnClick from the clicked component and shared by every handler below.
        /// </summary>
        private Stimulsoft.Report.Components.Table.StiTableCell textComponent;

        /// <summary>
        /// Text expression value captured in OnClick, or null when Text is null, and handed to
        /// BuildDataSource.
        /// </summary>
        private string componentContent;

        #region Properties
        public override string Name => Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiText");
        #endregion

        #region Methods
        /// <summary>
        /// Three 1px dim-gray lines start at x+2 on rows y+2, y+4 and y+6, with widths 5, 3 and 5,
        /// inside a white square with a dim-gray border.
        /// </summary>
        public override void DrawWpfImage(System.Windows.Media.DrawingContext dc, double x, double y)
        {
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(
                dc, System.Windows.Media.Brushes.White, new System.Windows.Media.Pen(System.Windows.Media.Brushes.DimGray, 1d), new System.Windows.Rect(x, y, 9, 9));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 2, 5, 1));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 4, 3, 1));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 6, 5, 1));
        }

        /// <summary>
        /// Same lines as DrawWpfImage, drawn white on a blue square with a white border for the
        /// selected state.
        /// </summary>
        public override void DrawWpfSelectedImage(System.Windows.Media.DrawingContext dc, double x, double y)
        {
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(
                dc, System.Windows.Media.Brushes.Blue, new System.Windows.Media.Pen(System.Windows.Media.Brushes.White, 1d), new System.Windows.Rect(x, y, 9, 9));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.White, null, new System.Windows.Rect(x + 2, y + 2, 5, 1));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.White, null, new System.Windows.Rect(x + 2, y + 4, 3, 1));
            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, System.Windows.Media.Brushes.White, null, new System.Windows.Rect(x + 2, y + 6, 5, 1));
        }

        /// <summary>
        /// Walks up the logical parents until one is a StiContextMenu, so items in nested submenus
        /// still find the root menu. For example, an item whose Parent is a submenu item loops
        /// once, and that submenu's Parent, the context menu, is returned. Returns null when a
        /// Parent is null.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu FindContextMenu(Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem menuItem)
        {
            while (true)
            {
                if (((System.Windows.FrameworkElement)menuItem).Parent == null) return null;

                var contextMenu = ((System.Windows.FrameworkElement)menuItem).Parent as Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu;
                if (contextMenu != null) return contextMenu;

                menuItem = ((System.Windows.FrameworkElement)menuItem).Parent as Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem;
            }
        }

		/// <summary>
		/// Column-item handler; the item's Tag is the column's TreeNode.
		/// </summary>
		private void OnSetField(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = sender as Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem;
            var designer = textComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;

            designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiText"), true);
            textComponent.Text = GetColumnPathFromNode(((System.Windows.FrameworkElement)item).Tag as System.Windows.Forms.TreeNode);
            // Type is set together with Text so the cell is marked as data-column text, not a
            // plain expression.
            textComponent.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;

            (designer.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
            designer.Refresh();
            // This handler also runs StiWpfUpdater.SimpleUpdate after Refresh; the other handlers
            // only call Refresh.
            StiWpfUpdater.SimpleUpdate(designer);            
            e.Handled = true;
        }

        /// <summary>
        /// The undo step is recorded before the dialog opens, so it exists whether the dialog is
        /// confirmed or cancelled.
        /// </summary>
        private void OnSetTextFormat(object sender, System.EventArgs e)
        {
            var designer = textComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;
            designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "TextFormat"), true);

            // Owning the dialog with the designer's window keeps the modal editor in front of it.
            var window = new StiTextFormatEditorWindow(textComponent)
            {
                Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designer)
            };
            // ShowDialog returns bool?; GetValueOrDefault treats null as false, so the designer
            // refreshes only on a true result.
            if (window.ShowDialog().GetValueOrDefault())
            {
                var contextMenu = FindContextMenu(sender as Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem);
                var component = (contextMenu as System.Windows.FrameworkElement).Tag as Stimulsoft.Report.Components.StiComponent;

                designer.Refresh();
            }
        }

        private void OnClearContent(object sender, System.EventArgs e)
        {
            var designer = textComponent.Report.Designer.DesignerControl as StiWpfDesignerControl;

            designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            // Text is a StiExpression, so the empty string is converted explicitly.
            textComponent.Text = (Stimulsoft.Report.Components.StiExpression)string.Empty;

            (designer.DesignerControl as StiWpfDesignerControl)?.TextAliasesHash.Clear();
            designer.Refresh();
        }

        /// <summary>
        /// Builds a new menu on every click, with Text Format first, then Clear Contents, the
        /// optional convert items, and data columns last.
        /// </summary>
        public override void OnClick(System.Windows.Point pos, Stimulsoft.Report.Components.StiComponent component, Stimulsoft.Report.Design.IStiDesignerBase designer)
        {
			var contextMenu = new Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu() { Tag = component };
            textComponent = component as Stimulsoft.Report.Components.Table.StiTableCell;
            // The null-conditional yields null content when the cell has no Text expression.
            componentContent = textComponent.Text?.Value;

			var mi = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem()
			{
				Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "TextFormat"),
				Icon = Report.WpfDesign.Images.StiDesignerWpfImages.Actions.Properties().ToImage()
			};
			mi.Click += this.OnSetTextFormat;
			contextMenu.Items.Add(mi);

			// Reusing mi replaces only the local reference; the first item keeps its
			// OnSetTextFormat subscription.
			mi = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem()
			{
				Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditClearContents"),
				Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Editor.ClearContent().ToImage()
			};
			mi.Click += this.OnClearContent;
			contextMenu.Items.Add(mi);

			// Conversion items appear only when the report is not in page-designer mode.
			if (!designer.Report.IsPageDesigner)
            {
                contextMenu.Items.Add(new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItemSeparator());

				var item = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem()
                {
                    Header = "Convert to Image",
                    Tag = Stimulsoft.Report.Components.Table.StiTablceCellType.Image,
                    Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.Image().ToImage()
                };
                item.Click += this.convertTo_Click;
                contextMenu.Items.Add(item);

				item = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem()
				{
					Header = "Convert to CheckBox",
					Tag = Stimulsoft.Report.Components.Table.StiTablceCellType.CheckBox,
					Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.CheckBox().ToImage()
				};
				item.Click += this.convertTo_Click;
				contextMenu.Items.Add(item);

				item = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem()
				{
					Header = "Convert to RichText",
					Tag = Stimulsoft.Report.Components.Table.StiTablceCellType.RichText,
					Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.RichText().ToImage()
				};
				item.Click += this.convertTo_Click;
				contextMenu.Items.Add(item);
            }

            // Data columns are listed only when the cell's data band exists and has a DataSource.
            var dataBand = component.GetDataBand();
            if (dataBand != null && dataBand.DataSource != null)
                StiWpfQuickButtonHelper.BuildDataSource(contextMenu, dataBand, componentContent, this.OnSetField);

            // The theme is set before IsOpen shows the popup over the designer.
            Stimulsoft.Controls.Wpf.ControlsV3.StiWpfV3ThemeHelper.InitTheme(contextMenu);
			contextMenu.PlacementTarget = designer as System.Windows.UIElement;
            contextMenu.IsOpen = true;
        }

		private void convertTo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
			// Returns without an undo step or a change when the designer control is not a
			// StiWpfDesignerControl.
			if (!(textComponent.Report.Designer.DesignerControl is StiWpfDesignerControl designer))
                return;

            designer.UndoRedoSave("ChangeCellType", true);
            // The sender's Tag holds one of the StiTablceCellType values set in OnClick.
            textComponent.CellType = (Stimulsoft.Report.Components.Table.StiTablceCellType)((Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)sender).Tag;

            StiWpfDesignerUpdate.Update(designer, textComponent);
        }

        private string GetColumnPathFromNode(System.Windows.Forms.TreeNode treeNode)
        {
            // Wraps the path in braces to form a text expression, for example "Customers.Name"
            // becomes "{Customers.Name}".
            return "{" + Stimulsoft.Report.Dictionary.StiDataBuilder.GetColumnPathFromNode(treeNode) + "}";
        }
        #endregion
    }
}
