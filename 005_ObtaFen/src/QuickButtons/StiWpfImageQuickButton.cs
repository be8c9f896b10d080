/*
 * Supplies the designer's quick button for image components: clicking the toggle button opens a
 * context menu whose items each change where the image gets its content. The menu offers clear
 * contents, data-source columns and business-object fields from the component's data band, then
 * image resources and image-typed variables from the report dictionary. Each item handler records
 * an undo step when a designer is available, resets all image properties, sets at most one new
 * source (DataColumn or ImageURL), resets the image to draw and refreshes the visual. Handlers act
 * on imageComponent, which only Button_Click assigns, so the menu must open before any item is
 * clicked.
 */
extern alias StiReportDesign;
using StiDataBuilder = StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder;
using System.Linq;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;

namespace ObtaFen.QuickButtons
{
    /// <summary>
    /// Quick button whose menu replaces the content source of an StiImage.
    /// </summary>
    public sealed class StiWpfImageQuickButton : StiWpfQuickButton
    {
        #region Declare
        /// <summary>
        /// Reassigned from component each time the menu opens, so item handlers act on the
        /// component the menu was built for.
        /// </summary>
        private StiImage imageComponent;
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

        #region Methods.Events
        /// <summary>
        /// DataColumn value at the moment the menu opens, passed to the data-source and
        /// business-object menu builders.
        /// </summary>
        private string componentContent;

        /// <summary>
        /// Builds and opens the menu; any exception is shown through the exception provider instead
        /// of propagating. If the component is not an StiImage, the cast yields null, reading
        /// DataColumn throws, and the catch shows the error without opening the menu.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var contextMenu = new StiContextMenu
                {
                    Tag = component
                };

                #region StiImageComponent
                this.imageComponent = this.component as StiImage;

                this.componentContent = this.imageComponent.DataColumn;

                var itemClearContentsButton = new StiMenuItem
                {
                    Header = StiLocalization.Get("MainMenu", "menuEditClearContents")
                };
                itemClearContentsButton.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Editor.ClearContent());
                itemClearContentsButton.Click += new System.Windows.RoutedEventHandler(this.ItemClearContentsButton_Click);

                contextMenu.Items.Add(itemClearContentsButton);

                // A null band skips both the data-source and business-object sections; a band with
                // both a data source and a business object gets both sections.
                StiDataBand dataBand = this.component.GetDataBand();

                if (dataBand != null && dataBand.DataSource != null)
                {
                    StiWpfQuickButtonHelper.BuildDataSource(contextMenu, dataBand, this.componentContent, new StiWpfQuickButtonHelper.StiSetFieldDelegate(this.OnSetField));
                }


                if (dataBand != null && dataBand.BusinessObject != null)
                {
                    StiWpfQuickButtonHelper.BuildBusinessaObject(contextMenu, dataBand, this.componentContent, new StiWpfQuickButtonHelper.StiSetBusinessObjectFieldDelegate(this.OnSetBusinessObjectField));
                }

                #region Resources
                int index = 0;
                // Only dictionary resources of image type become menu items; other resource types
                // are filtered out here.
                System.Collections.Generic.List<StiResource> resources = ((StiComponent)this.imageComponent).Report.Dictionary.Resources.ToList().Where(r => r.Type == StiResourceType.Image).ToList();
                resources.ForEach(r =>
                {
                    // The counter only places a separator before the first item, so an empty list
                    // adds nothing; three image resources give one separator followed by three
                    // items.
                    if (index == 0) contextMenu.Items.Add(new StiMenuItemSeparator());

                    var itemResourceButton = new StiMenuItem
                    {
                        Header = r.Name,
                        Tag = r
                    };
                    // Each item keeps its StiResource in Tag so ResourceButton_Click can read the
                    // name back.
                    itemResourceButton.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.VariableImage());
                    itemResourceButton.Click += new System.Windows.RoutedEventHandler(this.ResourceButton_Click);

                    contextMenu.Items.Add(itemResourceButton);

                    index++;
                });
                #endregion

                #region Variables
                // Reset so the variables section gets its own leading separator.
                index = 0;
                // A variable is listed only when StiTypeFinder matches its type to
                // System.Drawing.Image.
                System.Collections.Generic.List<StiVariable> variables = ((StiComponent)this.imageComponent).Report.Dictionary.Variables.ToList().Where(v => StiTypeFinder.FindType(v.Type, typeof(System.Drawing.Image))).ToList();
                variables.ForEach(v =>
                {
                    if (index == 0) contextMenu.Items.Add(new StiMenuItemSeparator());

                    var itemVariableButton = new StiMenuItem
                    {
                        Header = v.Name,
                        Tag = v
                    };
                    itemVariableButton.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceImage(StiImageSize.Normal));
                    itemVariableButton.Click += new System.Windows.RoutedEventHandler(this.VariableButton_Click);

                    contextMenu.Items.Add(itemVariableButton);

                    index++;
                });
                #endregion
                #endregion

                // The theme is applied before opening; the menu appears to the right of the quick
                // button that was clicked.
                StiWpfV3ThemeHelper.InitTheme(contextMenu);
                contextMenu.PlacementTarget = this.button;
                contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                contextMenu.IsOpen = true;
            }
            catch (System.Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Handler for data-source column items; the item's Tag holds the WinForms TreeNode that
        /// GetColumnPathFromNode turns into a column path.
        /// </summary>
        private void OnSetField(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            StiMenuItem button = sender as StiMenuItem;

            this.designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);

            // Resetting all image properties first leaves the chosen column as the only content
            // source.
            this.imageComponent.ResetAllImageProperties();
            this.imageComponent.DataColumn = StiDataBuilder.GetColumnPathFromNode(button.Tag as System.Windows.Forms.TreeNode, true, false);
            this.imageComponent.ResetImageToDraw();
            // Clearing the cached text aliases makes the designer recompute displayed text after
            // the column change.
            this.designerControl.DesignerControl.TextAliasesHash.Clear();

            StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }

        /// <summary>
        /// Handler for business-object field items; errors are shown rather than thrown.
        /// </summary>
        private void OnSetBusinessObjectField(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            try
            {
                StiMenuItem button = sender as StiMenuItem;

                this.designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);

                this.imageComponent.ResetAllImageProperties();
                // The tag text is wrapped in braces to form an expression, so a tag of
                // Customer.Photo gives {Customer.Photo}; a null tag gives {}.
                this.imageComponent.DataColumn = "{" + button.Tag?.ToString() + "}";
                this.imageComponent.ResetImageToDraw();
                this.designerControl.TextAliasesHash.Clear();

                StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
            }
            catch (System.Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Resets the image without setting any new source, leaving it empty; the undo step is
        /// recorded first so the clear can be reverted.
        /// </summary>
        private void ItemClearContentsButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.designerControl.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"), true);

            this.imageComponent.ResetAllImageProperties();
            this.imageComponent.ResetImageToDraw();
            this.designerControl.DesignerControl.TextAliasesHash.Clear();

            StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }

        private void ResourceButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                StiMenuItem button = sender as StiMenuItem;
                StiResource resource = button.Tag as StiResource;

                // Undo goes through the report's designer; when it is null the change is applied
                // without an undo entry.
                IStiDesignerBase designerBase = this.imageComponent.Report.Designer;
                if (designerBase != null) designerBase.UndoRedoSave(StiLocalization.Get("PropertyMain", "Resource"), true);

                this.imageComponent.ResetAllImageProperties();
                // A resource is referenced through ImageURL using the name CreateResourceName
                // builds, not through DataColumn.
                this.imageComponent.ImageURL.Value = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                this.imageComponent.ResetImageToDraw();

                StiVisualUpdater.SimpleUpdate(this.designerControl, this.imageComponent);
            }
            catch (System.Exception ex)
            {
                StiExceptionProvider.Show(ex, false);
            }
        }

        private void VariableButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                StiMenuItem button = sender as StiMenuItem;
                StiVariable variable = button.Tag as StiVariable;

                IStiDesignerBase designerBase = this.imageComponent.Report.Designer;
                if (designerBase != null) designerBase.UndoRedoSave(StiLocalization.Get("PropertyMain", "Variable"), true);

                this.imageComponent.ResetAllImageProperties();
                // Same as the resource case, but the ImageURL value is built from the variable
                // name with CreateVariableName.
                this.imageComponent.ImageURL.Value = StiHyperlinkProcessor.CreateVariableName(variable.Name);
                this.imageComponent.ResetImageToDraw();

                StiVisualUpdater.SimpleUpdate(this.designerControl, this.imageComponent);
            }
            catch (System.Exception ex)
            {
                StiExceptionProvider.Show(ex, false);
            }
        }

        #endregion

        #region Methods.Override
        /// <summary>
        /// The component is updated before the cache check, so the single button and its one Click
        /// subscription always act on the latest component passed in.
        /// </summary>
        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;
            if (this.button != null) return this.button;

            this.button = new StiQuickToggleButton
            {
                ToolTip = this.Name,
                ImageNormal = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.Image()),
                ImagePressed = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.ImagePressed()),
                Tag = this
            };
            this.button.Click += new System.Windows.RoutedEventHandler(this.Button_Click);

            return this.button;
        }
        #endregion

        #region Constructor
        public StiWpfImageQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }
        #endregion
    }
}
