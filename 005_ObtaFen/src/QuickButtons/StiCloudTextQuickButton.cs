/*
 * Supplies the text quick button for components that expose IStiText. It caches its toggle button
 * in the same way as the table-cell variant. Each click builds a menu with a text format item and
 * a clear item, plus field lists from the band's data source and business object. The edit
 * handlers save an undo point, change the text, and redraw. Errors raised while building the menu
 * or assigning a business-object field are shown through StiWpfExceptionProvider instead of
 * leaving the event handler.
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

    public sealed class StiCloudTextQuickButton : StiCloudQuickButton
    {
        #region Properties
        public override string Name => StiLocalization.Get("Components", "StiText");
        #endregion

        #region Fields
        /// <summary>
        /// Typed as IStiText, so the same handlers work for any text-bearing component. The
        /// handlers that set Type cast it to StiText.
        /// </summary>
        private IStiText textComponent;
        private string componentContent;
        #endregion

        public StiCloudTextQuickButton(StiDesignerControl designerControl) : base(designerControl)
        {
        }

        public override RibbonCategoryQuickToggleButton GetButtons(StiComponent comp)
        {
            // Refreshed on every call, even when the cached button is returned.
            this.component = comp;

            // Only the first call creates the button and attaches Click.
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

        /// <summary>
        /// Static because it uses no instance state. For example, a node with the path Orders.Date
        /// becomes {Orders.Date}.
        /// </summary>
        private static string GetColumnPathFromNode(TreeNode treeNode)
        {
            return "{" + StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder.GetColumnPathFromNode(treeNode) + "}";
        }

        #region Methods.Events
        private void buttonClick(object sender, RoutedEventArgs e)
        {
            // Any exception while the menu is being built is caught and displayed, so no menu
            // opens in that case.
            try
            {
                var menu = new StiContextMenu();
                // Captures the text component and its content for the menu handlers that run
                // later.
                textComponent = component as IStiText;
                componentContent = (string)textComponent.Text;

                #region TextFormat
                var miSetTextFormat = new StiMenuItem
                {
                    Header = StiLocalization.Get("FormFormatEditor", "TextFormat"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Panels.Properties())
                };
                miSetTextFormat.Click += OnSetTextFormat;
                menu.Items.Add(miSetTextFormat);
                #endregion

                #region ClearContent
                var miClearContent = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                    Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Editor.ClearContent())
                };
                miClearContent.Click += OnClearContent;
                menu.Items.Add(miClearContent);
                #endregion

                // DataSource
                var band = component.GetDataBand();
                // A band may supply both a data source and a business object, and in that case
                // both sets of field items are added.
                if (band != null)
                {
                    if (band.DataSource != null)
                        StiCloudQuickButtonHelper.BuildDataSource(menu, band as StiDataBand, this.componentContent, this.OnSetField);

                    if (band.BusinessObject != null)
                        StiCloudQuickButtonHelper.BuildBusinessaObject(menu, band, this.componentContent, this.OnSetBusinessObjectField);
                }

                StiWpfV2ThemeHelper.InitTheme(menu);

                menu.PlacementTarget = button;
                menu.Placement = PlacementMode.Right;
                menu.IsOpen = true;
            }
            catch (System.Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        private void OnSetBusinessObjectField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            try
            {
                var menuItem = sender as StiMenuItem;
                designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);
                // The item's Tag text is wrapped in braces. For example, a Tag of Customer.Name
                // becomes {Customer.Name}, and a null Tag gives {}.
                this.textComponent.Text = "{" + menuItem.Tag?.ToString() + "}";
                ((StiText)this.textComponent).Type = StiSystemTextType.Expression;
                // Clears the alias cache, and then the component is redrawn.
                this.designerControl.TextAliasesHash.Clear();
                StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
            }
            catch (System.Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        private void OnSetField(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var menuItem = sender as StiMenuItem;
            designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);
            // Column path from the tree node stored in the item's Tag, wrapped in braces by
            // GetColumnPathFromNode.
            this.textComponent.Text = GetColumnPathFromNode(menuItem.Tag as TreeNode);
            ((StiText)this.textComponent).Type = StiSystemTextType.Expression;
            this.designerControl.DesignerControl.TextAliasesHash.Clear();
            StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }

        private void OnSetTextFormat(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            designerControl.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"), true);
            // The editor receives the same object viewed as IStiTextFormat.
            var form = new StiCloudTextFormatEditorWindow(this.designerControl, textComponent as IStiTextFormat);
            form.Owner = this.designerControl.Parameters.GetRootWindow();

            // The undo point was already saved, but the redraw happens only when the dialog
            // returns true.
            if (form.ShowDialog() == true)
                StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }

        private void OnClearContent(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);
            // Empties the text after the undo point is saved, so undo brings the old content back.
            this.textComponent.Text = string.Empty;
            this.designerControl.DesignerControl.TextAliasesHash.Clear();
            StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }
        #endregion
    }
}
