/*
 * Implements the designer quick button for a table cell of checkbox type. GetButtons creates one
 * toggle button and reuses it, and each click on that button builds a new context menu. The menu
 * can clear the cell's Checked expression or bind it to a data column from the cell's data band.
 * Outside page-designer mode it can also convert the cell to a Text, Image or RichText cell.
 * buttonClick stores the cell in checkBoxComponent, and every menu handler reads that field, so
 * the handlers depend on the menu having been opened through buttonClick first.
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
    #region StiTableCellCheckBoxQuickButton
    /// <summary>
    /// Every action taken from its menu first records an undo step and then changes the cell.
    /// </summary>
    public sealed class StiWpfTableCellCheckBoxQuickButton : StiWpfQuickButton
    {
        #region Methods override
        public override string Name
        {
            get
            {
                // The localized name serves as the toggle button's tooltip and as the undo label
                // when a data field is set.
                return StiLocalization.Get("Components", "StiCheckBox");
            }
        }

        /// <summary>
        /// Updates component on every call, but builds the toggle button only on the first call.
        /// Later calls return the cached button, so one button instance is shared by every
        /// component this quick button is asked about.
        /// </summary>
        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            component = comp;
            // Because of this early return the Click subscription below happens once, and a
            // repeated call cannot attach buttonClick twice.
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

        /// <summary>
        /// Assigned in buttonClick from component and read by OnSetField, OnClearContent and
        /// convertToClick.
        /// </summary>
        private StiTableCellCheckBox checkBoxComponent;
        /// <summary>
        /// Holds the cell's Checked expression as it stood when the menu was opened. It is handed
        /// to BuildDataSource as the current content.
        /// </summary>
        private string componentContent;

        public StiWpfTableCellCheckBoxQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }

        #region Methods
        /// <summary>
        /// Builds a fresh context menu on each click, so the items always reflect the current
        /// component and designer mode.
        /// </summary>
        private void buttonClick(object sender, RoutedEventArgs e)
        {
            var contextMenu = new StiContextMenu { Tag = component };

            this.checkBoxComponent = component as StiTableCellCheckBox;
            // The value is read into componentContent here, before the data items are built
            // further down, because they receive it.
            componentContent = checkBoxComponent.Checked.Value;

            //Clear content
            var itemClear = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClearContent())
            };
            itemClear.Click += new RoutedEventHandler(OnClearContent);
            contextMenu.Items.Add(itemClear);

            // The three conversion items appear only when the report is not in page-designer mode.
            // Otherwise the menu holds only Clear and any data items.
            if (!designerControl.Report.IsPageDesigner)
            {
                //Convert this cell to Text cell
                var itemConvertToText = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuConvertToText"),
                    Tag = StiTablceCellType.Text,
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Text())
                };
                // The item's Tag carries the target cell type, which convertToClick reads back.
                // All three conversion items share that one handler.
                itemConvertToText.Click += new RoutedEventHandler(convertToClick);
                contextMenu.Items.Add(itemConvertToText);

                //Convert this cell to Image cell
                var itemConvertToImage = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuConvertToImage"),
                    Tag = StiTablceCellType.Image,
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Image())
                };
                itemConvertToImage.Click += new RoutedEventHandler(convertToClick);
                contextMenu.Items.Add(itemConvertToImage);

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
            // Data items are added only when the cell lies in a data band that has a data source.
            // Otherwise the menu has no data section.
            if (dataBand != null && dataBand.DataSource != null)
            {
                // OnSetField is passed as the callback for the data items, and it expects each
                // clicked item's Tag to be a TreeNode.
                StiWpfQuickButtonHelper.BuildDataSource(contextMenu, dataBand, this.componentContent,
                    new StiWpfQuickButtonHelper.StiSetFieldDelegate(this.OnSetField));
            }

            // The theme is applied after all items are added and before the menu opens.
            StiWpfV3ThemeHelper.InitTheme(contextMenu);

            // Opens the menu beside the toggle button, on its right side.
            contextMenu.PlacementTarget = button;
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Wraps the column path from StiDataBuilder in braces, so that Checked holds an
        /// expression. For example, a path Customers.Active becomes {Customers.Active}; the doubled
        /// braces in the format string are escapes for literal braces.
        /// </summary>
        private static string GetColumnPathFromNode(System.Windows.Forms.TreeNode treeNode)
        {
            return string.Format("{{{0}}}", StiDataBuilder.GetColumnPathFromNode(treeNode));
        }

        private void OnSetField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = sender as StiMenuItem;

            // The undo state is saved before the Checked value changes, so undo returns to the
            // previous expression.
            designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiCheckBox"), true);
            checkBoxComponent.Checked.Value = GetColumnPathFromNode(item.Tag as System.Windows.Forms.TreeNode); ;
            // The designer's TextAliasesHash is emptied after each content change, here and in
            // OnClearContent.
            designerControl.DesignerControl.TextAliasesHash.Clear();

            // Only this component is redrawn, unlike convertToClick, which refreshes the whole
            // designer.
            StiVisualUpdater.SimpleUpdate(designerControl, component);
        }

        private void OnClearContent(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            // Clearing sets an empty string rather than null.
            checkBoxComponent.Checked.Value = string.Empty;
            designerControl.DesignerControl.TextAliasesHash.Clear();

            StiVisualUpdater.SimpleUpdate(designerControl, component);
        }

        private void convertToClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The undo label here is a fixed literal and is not localized.
            designerControl.UndoRedoSave("ChangeCellType", true);
            // The type taken from the clicked item's Tag replaces the cell type. The designer is
            // then refreshed so the cell can be shown as its new kind.
            this.checkBoxComponent.CellType = (StiTablceCellType)((StiMenuItem)sender).Tag;
            designerControl.Refresh(false);
        }
        #endregion
    }
    #endregion
}
