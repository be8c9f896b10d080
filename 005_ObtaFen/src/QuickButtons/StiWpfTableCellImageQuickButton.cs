/*
 * Implements the designer quick button for a table cell of image type, and binds the cell's
 * DataColumn. GetButtons builds the toggle button once and reuses it. Each click opens a new
 * context menu with a Clear item and, outside page-designer mode, items that convert the cell to
 * Text, CheckBox or RichText. It also adds data-column items when the cell's data band has a data
 * source. buttonClick stores the cell in imageComponent, and all handlers read that field, so they
 * rely on the menu having been opened first.
 */
extern alias StiReportDesign;
using StiDataBuilder = StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder;
using ObtaFen.Images;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dictionary;
using ObtaFen;
using ObtaFen.Visuals;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Themes;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Images = ObtaFen.Images.StiDesignerWpfImages;

namespace ObtaFen.QuickButtons
{
    #region StiTableCellImageQuickButton
    public sealed class StiWpfTableCellImageQuickButton : StiWpfQuickButton
    {
        public StiWpfTableCellImageQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }

        #region Properties
		#region Quick Buttons
        public override string Name
        {
            get
            {
                // The localized image component name serves as the tooltip and as the undo label
                // in OnSetField.
                return StiLocalization.Get("Components", "StiImage");
            }
        }

        /// <summary>
        /// Set by buttonClick from component, and used by the handlers that change DataColumn and
        /// CellType.
        /// </summary>
        private StiTableCellImage imageComponent;
        /// <summary>
        /// Holds DataColumn as it was when the menu opened. It is given to BuildDataSource as the
        /// cell's current content.
        /// </summary>
        private string componentContent;

        /// <summary>
        /// component is replaced on every call, but the toggle button is built only once. Every
        /// later call returns the same cached instance.
        /// </summary>
        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            component = comp;
            // The early return keeps buttonClick subscribed to Click only once.
            if (this.button != null) return this.button;
            this.button = new StiQuickToggleButton
            {
                ToolTip = this.Name,
                ImageNormal = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.Text()),
                ImagePressed = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.TextPressed()),
                Tag = this
            };
            this.button.Click += new RoutedEventHandler(buttonClick);
            return this.button;
        }

        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds the menu on every click, so changes to component or to the designer mode since
        /// the last click are picked up.
        /// </summary>
        private void buttonClick(object sender, RoutedEventArgs e)
        {
            var contextMenu = new StiContextMenu { Tag = component };

            this.imageComponent = component as StiTableCellImage;
            // DataColumn is read before BuildDataSource is called below, because that call
            // receives componentContent.
            componentContent = imageComponent.DataColumn;

            //Clear content
            var itemClear = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClearContent())
            };
            itemClear.Click += new RoutedEventHandler(OnClearContent);
            contextMenu.Items.Add(itemClear);

            // Conversion items are offered only when the report is not in page-designer mode.
            if (!designerControl.Report.IsPageDesigner)
            {
                //Convert this cell to Text cell
                var itemConvertToText = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuConvertToText"),
                    Tag = StiTablceCellType.Text,
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Text())
                };
                // Each conversion item stores its target type in Tag, and the shared
                // convertToClick handler reads it back.
                itemConvertToText.Click += new RoutedEventHandler(convertToClick);
                contextMenu.Items.Add(itemConvertToText);

                //Convert this cell to CheckBox cell
                var itemConvertToCheckBox = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuConvertToCheckBox"),
                    Tag = StiTablceCellType.CheckBox,
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.CheckBox())
                };
                itemConvertToCheckBox.Click += new RoutedEventHandler(convertToClick);
                contextMenu.Items.Add(itemConvertToCheckBox);

                //Convert this cell to RichText cell
                var itemConvertToRichText = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "MenuConvertToRichText"),
                    Tag = StiTablceCellType.RichText,
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.RichText())
                };
                itemConvertToRichText.Click += new RoutedEventHandler(convertToClick);
                contextMenu.Items.Add(itemConvertToRichText);
            }

            StiDataBand dataBand = component.GetDataBand();
            // Data items need both a data band and a data source on it. If either is missing, they
            // are skipped.
            if (dataBand != null && dataBand.DataSource != null)
            {
                // Each data item invokes OnSetField, which reads a TreeNode from the item's Tag.
                StiWpfQuickButtonHelper.BuildDataSource(contextMenu, dataBand, this.componentContent,
                    new StiWpfQuickButtonHelper.StiSetFieldDelegate(this.OnSetField));
            }

            StiWpfV3ThemeHelper.InitTheme(contextMenu);

            // The menu opens to the right of the toggle button, after the theme is applied.
            contextMenu.PlacementTarget = button;
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            contextMenu.IsOpen = true;
        }

        private static string GetColumnPathFromNode(System.Windows.Forms.TreeNode treeNode)
        {
            // Returns the path unchanged, without the braces the checkbox button adds, because
            // DataColumn stores a plain column path rather than an expression.
            return StiDataBuilder.GetColumnPathFromNode(treeNode);
        }

        private void OnSetField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = sender as StiMenuItem;

            // The undo step is recorded before DataColumn is overwritten, so undo restores the
            // earlier column.
            designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiImage"), true);
            this.imageComponent.DataColumn = GetColumnPathFromNode(item.Tag as System.Windows.Forms.TreeNode);
            // TextAliasesHash is cleared after every DataColumn change, in this handler and in
            // OnClearContent alike.
            designerControl.DesignerControl.TextAliasesHash.Clear();

            // Redraws just this component, which differs from the full designer refresh done after
            // a type change.
            StiVisualUpdater.SimpleUpdate(designerControl, component);
        }

        private void OnClearContent(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            // Clearing stores an empty string in DataColumn rather than null.
            this.imageComponent.DataColumn = string.Empty;
            designerControl.DesignerControl.TextAliasesHash.Clear();

            StiVisualUpdater.SimpleUpdate(designerControl, component);
        }

        private void convertToClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The fixed literal ChangeCellType is the undo label here, not a localized string.
            designerControl.UndoRedoSave("ChangeCellType", true);
            this.imageComponent.CellType = (StiTablceCellType)((StiMenuItem)sender).Tag;
            // After the cell type changes, the whole designer is refreshed rather than just this
            // component.
            designerControl.Refresh(false);
        }
        #endregion
    }
    #endregion
}
