/*
 * Adds a text quick button for table cells in the WPF report designer. GetButtons builds one
 * toggle button and caches it; clicking it runs buttonClick, which stores the current component as
 * a table cell and opens a context menu next to the button. From that menu the user can clear the
 * cell text or open the text format editor. Outside page-designer reports the user can also
 * convert the cell to an image, check box or rich text cell, and the user can bind the cell to a
 * column of the enclosing data band's data source. Each handler saves an undo step before it
 * changes the cell, and each handler depends on textComponent, which only buttonClick sets.
 */
extern alias StiReportDesign;
using StiDataBuilder = StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder;
using Stimulsoft.Base.Localization;
using ObtaFen.Components.TextFormats;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using System;
using System.Windows;

namespace ObtaFen.QuickButtons
{
    public sealed class StiWpfTableCellTextQuickButton : StiWpfQuickButton
    {
        #region Properties
        /// <summary>
        /// Localized component name, also used as the button tooltip.
        /// </summary>
        public override string Name => StiLocalization.Get("Components", "StiText");
        #endregion

        #region Fields
        /// <summary>
        /// Table cell captured each time the menu opens and shared by every menu handler.
        /// </summary>
        private StiTableCell textComponent;
        /// <summary>
        /// Cell text read when the menu opens and passed to BuildDataSource with the data band.
        /// </summary>
        private string componentContent;
        #endregion

        #region Methods
        /// <summary>
        /// Stores the component on every call but builds the button only on the first one, so the
        /// Click handler is attached once. Because buttonClick reads the component field, the
        /// button acts on the component passed most recently.
        /// </summary>
        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;

            if (this.button != null) return this.button;

            this.button = new StiQuickToggleButton
            {
                ToolTip = Name,
                ImageNormal = StiDesignerWpfImages.QuickButtons.Text().ToBitmapImage(),
                ImagePressed = StiDesignerWpfImages.QuickButtons.TextPressed().ToBitmapImage(),
                Tag = this
            };

            this.button.Click += buttonClick;
            return this.button;
        }

        /// <summary>
        /// Builds a new context menu on each click, so its items match the component and data band
        /// at that moment.
        /// </summary>
        private void buttonClick(object sender, RoutedEventArgs e)
        {
            var contextMenu = new StiContextMenu();
            contextMenu.Tag = component;

            textComponent = component as StiTableCell;
            componentContent = (string)textComponent.Text;

            #region Change Text Format & Clear Text
            var addItem = new StiMenuItem
            {
                Header = StiLocalization.Get("FormFormatEditor", "TextFormat"),
                Icon = StiDesignerWpfImages.Actions.Properties().ToImage()
            };
            addItem.Click += OnSetTextFormat;
            contextMenu.Items.Add(addItem);

            addItem = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                Icon = StiControlsWpfImages.Editor.ClearContent().ToImage()
            };
            addItem.Click += OnClearContent;
            contextMenu.Items.Add(addItem);

            // Conversion items appear only when the report is not a page designer. Each item
            // stores its target cell type in Tag so that convertToClick can serve all three.
            if (!this.designerControl.Report.IsPageDesigner)
            {
                #region Convert To
                addItem = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuConvertToImage"),
                    Tag = StiTablceCellType.Image,
                    Icon = StiControlsWpfImages.Toolbox.Image().ToImage()
                };
                addItem.Click += convertToClick;
                contextMenu.Items.Add(addItem);

                addItem = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuConvertToCheckBox"),
                    Tag = StiTablceCellType.CheckBox,
                    Icon = StiControlsWpfImages.Toolbox.CheckBox().ToImage()
                };
                addItem.Click += convertToClick;
                contextMenu.Items.Add(addItem);

                addItem = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "MenuConvertToRichText"),
                    Tag = StiTablceCellType.RichText,
                    Icon = StiControlsWpfImages.Toolbox.RichText().ToImage()
                };
                addItem.Click += convertToClick;
                contextMenu.Items.Add(addItem);
                #endregion
            }

            // Field items are added only when the cell sits inside a data band that has a data
            // source. Picking one runs OnSetField.
            var dataBand = component.GetDataBand();
            if (dataBand != null)
            {
                if (dataBand.DataSource != null)
                    StiWpfQuickButtonHelper.BuildDataSource(contextMenu, dataBand, componentContent, OnSetField);
            }
            #endregion

            // The theme is applied after all items are added. The menu then opens to the right of
            // the quick button.
            StiWpfV3ThemeHelper.InitTheme(contextMenu);

            contextMenu.PlacementTarget = this.button;
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Wraps the column path of a dictionary tree node in braces, so a path P becomes the
        /// expression {P}.
        /// </summary>
        private string GetColumnPathFromNode(System.Windows.Forms.TreeNode treeNode)
        {
            return @"{" + StiDataBuilder.GetColumnPathFromNode(treeNode) + "}";
        }

        /// <summary>
        /// The clicked item's Tag holds the tree node of the chosen column. The undo step is saved
        /// before the text and type change so the binding can be reverted, and the alias table is
        /// cleared before the cell is redrawn.
        /// </summary>
        private void OnSetField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var menuItem = sender as StiMenuItem;

            this.designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);

            textComponent.Text = GetColumnPathFromNode(menuItem.Tag as System.Windows.Forms.TreeNode);
            textComponent.Type = StiSystemTextType.DataColumn;
            this.designerControl.DesignerControl.TextAliasesHash.Clear();

            StiVisualUpdater.SimpleUpdate(this.designerControl, component);
        }

        /// <summary>
        /// The undo step is saved before the dialog opens, so it is recorded even if the user
        /// cancels. The component is redrawn only when ShowDialog returns true.
        /// </summary>
        private void OnSetTextFormat(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.designerControl.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);

            var formatEditor = new StiTextFormatEditorWindow(designerControl, textComponent)
            {
                Owner = this.designerControl.Parameters.GetRootWindow()
            };
            if (formatEditor.ShowDialog().GetValueOrDefault())
            {

                StiVisualUpdater.SimpleUpdate(this.designerControl, component);
            }
        }

        /// <summary>
        /// Replaces the cell text with an empty string after an undo step is saved, then clears the
        /// alias table and redraws the cell.
        /// </summary>
        private void OnClearContent(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);

            textComponent.Text = string.Empty;
            this.designerControl.DesignerControl.TextAliasesHash.Clear();

            StiVisualUpdater.SimpleUpdate(this.designerControl, component);
        }

        /// <summary>
        /// Reads the target cell type from the clicked item's Tag and sets it on the cell. The
        /// whole designer is refreshed instead of redrawing only this component.
        /// </summary>
        private void convertToClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.designerControl.UndoRedoSave("ChangeCellType", true);
            this.textComponent.CellType = (StiTablceCellType)(sender as StiMenuItem).Tag;
            this.designerControl.Refresh(false);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes the designer control to the base class; the button itself is created later, in
        /// GetButtons.
        /// </summary>
        public StiWpfTableCellTextQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }
        #endregion
    }
}
