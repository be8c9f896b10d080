/*
 * Quick button for rich text components that opens a context menu to clear the component's data
 * column or bind it to a data-source or business-object field. A click records the target
 * component and its current column in braced form, then the shared helper fills the menu. Each
 * handler saves an undo step, resets the source properties, sets DataColumn, clears the designer's
 * text alias cache and refreshes the component's visual.
 */
extern alias StiReportDesign;
using StiDataBuilder = StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder;
using System;
using System.Windows;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Design;
using ObtaFen.Images;
using ObtaFen.Dictionary;
using ObtaFen.Visuals;
using Stimulsoft.Report.Wpf;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;

namespace ObtaFen.QuickButtons
{    
    public sealed class StiWpfRichTextQuickButton : StiWpfQuickButton
    {
        #region Properties
        public override string Name
        {
            get
            {
                return StiLocalization.Get("Components", "StiRichText");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The button is created once and reused, but component is overwritten on every call, so
        /// clicks act on the component most recently passed in.
        /// </summary>
        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;
            if (this.button != null) return this.button;

            this.button = new StiQuickToggleButton()
            {
                ToolTip = this.Name,
                ImageNormal = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.Text()),
                ImagePressed = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.TextPressed()),
                Tag = this
            };
            this.button.Click += new RoutedEventHandler(buttonClick);

            return this.button;
        }

        /// <summary>
        /// Set on each click and read by the handlers of the menu that click opened.
        /// </summary>
        StiRichText textComponent;
        string componentContent;

        private string GetColumnPathFromNode(TreeNode treeNode)
        {
            return "{" + StiDataBuilder.GetColumnPathFromNode(treeNode, true, false) + "}";
        }

        public StiWpfRichTextQuickButton(StiDesignerControl designerControl):base(designerControl)
        {
        }

        void buttonClick(object sender, RoutedEventArgs e)
        {
            var contextMenu = new StiContextMenu() { Tag = this.component };

            this.textComponent = this.component as StiRichText;
            // Braced so it can be compared with the helper's paths, e.g. DataColumn
            // "Customers.Name" gives "{Customers.Name}".
            this.componentContent = "{" + this.textComponent.DataColumn + "}";

            var clearItem = new StiMenuItem()
            {
                Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClearContent())
            };
            clearItem.Click += new RoutedEventHandler(OnClearContent);
            contextMenu.Items.Add(clearItem);

            var component = this.component.GetDataBand();
            // When the band has both a data source and a business object, both groups are added. A
            // component with no data band gets only the clear item.
            if (component != null && component.DataSource != null) StiWpfQuickButtonHelper.BuildDataSource(contextMenu, component, this.componentContent, OnSetField);
            if (component != null && component.BusinessObject != null) StiWpfQuickButtonHelper.BuildBusinessaObject(contextMenu, component, this.componentContent, OnSetBusinessObjectField);

            StiWpfV3ThemeHelper.InitTheme(contextMenu);

            contextMenu.PlacementTarget = this.button;
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            contextMenu.IsOpen = true;
        }

        void OnClearContent(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The undo point is saved before the component changes, so undo goes back to the
            // previous binding.
            designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            this.textComponent.ResetSourceProperties();

            designerControl.DesignerControl.TextAliasesHash.Clear();
            StiVisualUpdater.SimpleUpdate(designerControl, this.component);
        }

        void OnSetField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = sender as StiMenuItem;

            designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiRichText"), true);
            this.textComponent.ResetSourceProperties();
            string textToSet = GetColumnPathFromNode(item.Tag as TreeNode);
            
            // Strips the braces added by GetColumnPathFromNode: "{Customers.Name}" has 16
            // characters, and Substring(1, 14) gives "Customers.Name".
            this.textComponent.DataColumn = textToSet.Substring(1, textToSet.Length - 2);
            designerControl.DesignerControl.TextAliasesHash.Clear();
            StiVisualUpdater.SimpleUpdate(designerControl, this.component);
        }

        void OnSetBusinessObjectField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            try
            {
                var item = sender as StiMenuItem;

                designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);
                this.textComponent.ResetSourceProperties();
                // A business-object item's Tag is already an unbraced dotted path such as
                // "Customers.Name", so it is assigned without trimming. Any error is shown to the
                // user rather than escaping the click.
                this.textComponent.DataColumn = item.Tag as string;
                designerControl.DesignerControl.TextAliasesHash.Clear();
                StiVisualUpdater.SimpleUpdate(designerControl, this.component);
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }
        #endregion
    }
}
