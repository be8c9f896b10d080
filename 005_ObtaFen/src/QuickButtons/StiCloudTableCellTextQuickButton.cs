/*
 * Supplies the text quick button for a table cell in the designer. GetButtons creates one toggle
 * button, keeps it for later calls, and records the component currently selected. Each click
 * builds a new context menu and stores the cell and its current text in fields that the menu item
 * handlers then edit. Every edit handler saves an undo point first, changes the cell, and then
 * updates the designer, so each change can be undone as one step.
 */
extern alias StiReportDesign;
namespace ObtaFen.QuickButtons
{
    #region Using
    using Stimulsoft.Base.Localization;
    using ObtaFen.Components.TextFormats;
    using ObtaFen.Images;
    using ObtaFen.Visuals;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.Table;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Wpf.ControlsV2;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using PlacementMode = System.Windows.Controls.Primitives.PlacementMode;
    using TreeNode = System.Windows.Forms.TreeNode;
    #endregion

    public sealed class StiCloudTableCellTextQuickButton : StiCloudQuickButton
    {
        #region Properties
        public override string Name => StiLocalization.Get("Components", "StiText");
        #endregion

        #region Fields
        /// <summary>
        /// Set from the current component on every button click. The menu handlers write to this
        /// cell, so they depend on buttonClick having run first.
        /// </summary>
        private StiTableCell textComponent;
        /// <summary>
        /// The cell's text at the moment of the click, passed to the data-source menu builder along
        /// with OnSetField.
        /// </summary>
        private string componentContent;
        #endregion

        public StiCloudTableCellTextQuickButton(StiDesignerControl designerControl) : base(designerControl)
        {
        }

        public override RibbonCategoryQuickToggleButton GetButtons(StiComponent comp)
        {
            // Updated on every call, even when the cached button is returned, so a later click
            // acts on the most recently selected component.
            this.component = comp;

            // The button and its Click subscription are created only once. Later calls return the
            // same instance, so the handler is never attached twice.
            if (this.button != null) return this.button;

            this.button = new RibbonCategoryQuickToggleButton
            {
                ToolTip = this.Name,
                ImageNormal = StiDesignerWpfImages.ToDesignerBitmapImage(StiDesignerWpfImages.QuickButtons.Text()),
                ImagePressed = StiDesignerWpfImages.ToDesignerBitmapImage(StiDesignerWpfImages.QuickButtons.TextPressed()),
                Tag = this
            };

            this.button.Click += this.buttonClick;

            return this.button;
        }

        #region Methods.Events
        private void buttonClick(object sender, RoutedEventArgs e)
        {
            // A new menu is built per click, so its items match the cell's current text and the
            // report's current mode. The menu's Tag carries the component being edited.
            var menu = new StiContextMenu { Tag = this.component };
            this.textComponent = this.component as StiTableCell;
            this.componentContent = (string)this.textComponent.Text;

            #region TextFormat
            var miSetTextFormat = new StiMenuItem
            {
                Header = StiLocalization.Get("FormFormatEditor", "TextFormat"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Panels.Properties())
            };
            miSetTextFormat.Click += this.OnSetTextFormat;
            menu.Items.Add(miSetTextFormat);
            #endregion

            #region ClearContent
            var miClearContent = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Editor.ClearContent())
            };
            miClearContent.Click += this.OnClearContent;
            menu.Items.Add(miClearContent);
            #endregion

            // The conversion items are offered only when the report is not in page designer mode.
            if (!this.designerControl.Report.IsPageDesigner)
            {
                #region ConvertToImage
                var miConvertToImage = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuConvertToImage"),
                    Tag = StiTablceCellType.Image,
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName("StiImage"))
                };
                miConvertToImage.Click += this.convertToClick;
                menu.Items.Add(miConvertToImage);
                #endregion

                #region ConvertToCheckBox
                var miConvertToCheckBox = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuConvertToCheckBox"),
                    Tag = StiTablceCellType.CheckBox,
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName("StiCheckBox"))
                };
                miConvertToCheckBox.Click += this.convertToClick;
                menu.Items.Add(miConvertToCheckBox);
                #endregion

                #region ConvertToRichText
                var miConvertToRichText = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "MenuConvertToRichText"),
                    Tag = StiTablceCellType.RichText,
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName("StiRichText"))
                };
                miConvertToRichText.Click += this.convertToClick;
                menu.Items.Add(miConvertToRichText);
                #endregion
            }

            // DataSource
            var band = component.GetDataBand();
            // Field items are added only when the cell sits in a band that has a data source.
            if (band != null && band.DataSource != null) 
                StiCloudQuickButtonHelper.BuildDataSource(menu, band as StiDataBand, this.componentContent, this.OnSetField);

            StiWpfV2ThemeHelper.InitTheme(menu);

            // Opens the menu to the right of the quick button that was clicked.
            menu.PlacementTarget = button;
            menu.Placement = PlacementMode.Right;
            menu.IsOpen = true;
        }

        /// <summary>
        /// Wraps the dictionary column path in braces. For example, a node whose path is
        /// Customers.Name yields {Customers.Name}.
        /// </summary>
        private string GetColumnPathFromNode(TreeNode treeNode)
        {
            return "{" + StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder.GetColumnPathFromNode(treeNode) + "}";
        }

        private void OnSetField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var menuItem = sender as StiMenuItem;
            // The undo point is taken before the text changes, so undo restores the earlier
            // content.
            this.designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);
            this.textComponent.Text = this.GetColumnPathFromNode(menuItem.Tag as TreeNode);
            // Marks the text as an expression so the braced column path is evaluated rather than
            // shown literally.
            this.textComponent.Type = StiSystemTextType.Expression;
            // The alias cache is cleared after the text changes and before the cell is redrawn.
            this.designerControl.DesignerControl.TextAliasesHash.Clear();
            StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }

        private void OnSetTextFormat(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The undo point is saved before the dialog opens, even if the user then cancels. The
            // cell is redrawn only when ShowDialog returns true.
            this.designerControl.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);
            var form = new StiCloudTextFormatEditorWindow(this.designerControl, this.textComponent);
            form.Owner = this.designerControl.Parameters.GetRootWindow();

            if (form.ShowDialog() == true)
                StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }

        private void OnClearContent(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            // Sets the text to an empty string, then clears the alias cache and redraws, in the
            // same order as the field handler.
            this.textComponent.Text = string.Empty;
            this.designerControl.DesignerControl.TextAliasesHash.Clear();
            StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }

        private void convertToClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.designerControl.UndoRedoSave("ChangeCellType", true);
            // The menu item's Tag holds the target type set when the item was built. For example,
            // the image item carries StiTablceCellType.Image.
            this.textComponent.CellType = (StiTablceCellType)((StiMenuItem)sender).Tag;
            // Changing the cell type is followed by a full designer refresh rather than the
            // single-component update that the other handlers use.
            this.designerControl.Refresh(false);
        }
        #endregion
    }
}
