/*
 * Builds the quick-button menu for an image component and binds the chosen image origin as an
 * undoable change. The menu offers Clear contents, then data columns and business object fields of
 * the parent data band, then image resources, then image-typed variables. Each handler saves undo
 * and calls ResetAllImageProperties so only one origin remains. It then sets either DataColumn or
 * ImageURL.Value, calls ResetImageToDraw and refreshes the designer. The handlers use the
 * imageComponent field set by the latest OnClick.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.QuickButtons.Design
{
    public class StiImageQuickButton : StiQuickButton
    {
        public override Image Image => StiReportDesignImages.QuickButtons.Field();

        public override Image SelectedImage => StiReportDesignImages.QuickButtons.Field_Selected();

        public override string Name => StiLocalization.Get("Components", "StiImage");

        private void OnSetField(object sender, EventArgs e)
        {
            try
            {
                // The item's Tag is read as the tree node of the chosen column in the data source
                // menu built by StiQuickButtonHelper.
                var item = sender as ButtonItem;

                var designer = imageComponent.Report.Designer;
                designer?.UndoRedoSave(StiLocalization.Get("Components", "StiImage"));

                // Previous origins such as a URL or resource are cleared first, so DataColumn
                // becomes the only source of the image.
                imageComponent.ResetAllImageProperties();
                imageComponent.DataColumn = this.GetColumnPathFromNode(item.Tag as TreeNode);

                // Drops the cached picture so the designer draws the component from its new
                // binding.
                imageComponent.ResetImageToDraw();

                ((StiDesignerControl)designer.DesignerControl).TextAliasesHash.Clear();

                designer?.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnSetBusinessObjectField(object sender, EventArgs e)
        {
            try
            {
                var item = sender as ButtonItem;

                var designer = imageComponent.Report.Designer;
                designer?.UndoRedoSave(StiLocalization.Get("Components", "StiText"));

                imageComponent.ResetAllImageProperties();
                // The tag text is wrapped as an expression; a tag of Customer.Photo becomes
                // "{Customer.Photo}".
                imageComponent.DataColumn = "{" + item.Tag + "}";

                imageComponent.ResetImageToDraw();

                ((StiDesignerControl)designer.DesignerControl).TextAliasesHash.Clear();

                designer?.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnClearContent(object sender, EventArgs e)
        {
            try
            {
                var designer = imageComponent.Report.Designer;
                designer?.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"));

                // Clearing resets all image properties without assigning a new origin, which
                // leaves the component unbound.
                imageComponent.ResetAllImageProperties();

                imageComponent.ResetImageToDraw();

                ((StiDesignerControl)designer.DesignerControl).TextAliasesHash.Clear();

                designer?.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnSetResource(object sender, EventArgs e)
        {
            try
            {
                var button = sender as ButtonItem;
                var resource = button.Tag as StiResource;

                var designer = imageComponent.Report.Designer;
                designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Resource"));
                // Reset runs before ImageURL is set, so a data column set earlier does not stay
                // alongside the resource link.
                imageComponent.ResetAllImageProperties();

                // The resource is referenced through ImageURL by a name built from it, not by
                // copying its data into the component.
                imageComponent.ImageURL.Value = StiHyperlinkProcessor.CreateResourceName(resource.Name);

                imageComponent.ResetImageToDraw();

                designer?.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnSetVariable(object sender, EventArgs e)
        {
            try
            {
                var button = sender as ButtonItem;
                var variable = button.Tag as StiVariable;

                var designer = imageComponent.Report.Designer;
                designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Variable"));
                imageComponent.ResetAllImageProperties();

                // Like resources, the variable is linked by a generated name in ImageURL, so its
                // value is resolved from the variable.
                imageComponent.ImageURL.Value = StiHyperlinkProcessor.CreateVariableName(variable.Name);

                imageComponent.ResetImageToDraw();

                designer?.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Image component the menu edits; set in OnClick and used by every handler.
        /// </summary>
        private StiImage imageComponent;

        /// <summary>
        /// Current DataColumn, passed to the menu builders so they can compare entries with the
        /// existing binding.
        /// </summary>
        private string componentContent;

        public override void OnClick(Control control, Point pos, StiComponent component, IStiDesignerBase designer)
        {
            try
            {
                var contextMenu = ((StiDesignerControl)designer.DesignerControl).cmQuickButtons;
                contextMenu.SubItems.Clear();

                imageComponent = component as StiImage;
                componentContent = imageComponent.DataColumn;

                var itemClearContent = new ButtonItem
                {
                    Text = StiLocalization.Get("MainMenu", "menuEditClearContents"),
                    Image = StiQuickButtonHelper.ClearContentImage
                };
                itemClearContent.Click += OnClearContent;
                contextMenu.SubItems.Add(itemClearContent);

                // Data column and business object entries come only from the enclosing data band;
                // with no band, neither section is built.
                var parentBand = component.GetDataBand();

                // A band with both a data source and a business object gets both sections.
                if (parentBand != null && parentBand.DataSource != null)
                    StiQuickButtonHelper.BuildDataSource(contextMenu, parentBand, componentContent, this.OnSetField);

                if (parentBand != null && parentBand.BusinessObject != null)
                    StiQuickButtonHelper.BuildBusinessObject(contextMenu, parentBand, componentContent, this.OnSetBusinessObjectField);

                #region resources
                var index = 0;
                // Only resources of type Image are listed, so other resources in the dictionary
                // never appear in this menu.
                var listResources = imageComponent.Report.Dictionary.Resources.ToList()
                    .Where(r => r.Type == StiResourceType.Image)
                    .ToList();

                // index is captured by the lambda, so the first resource starts a group separating
                // resources from the items above.
                listResources.ForEach(r =>
                {
                    var item = new ButtonItem
                    {
                        BeginGroup = index == 0,
                        Text = r.Name,
                        Image = StiDataImages.Get(StiDataImages.GetImageKeyFromResource(r)),
                        Tag = r
                    };
                    item.Click += OnSetResource;
                    contextMenu.SubItems.Add(item);
                    index++;
                });
                #endregion

                #region variables
                // Reset so the variable list starts its own group after the resources.
                index = 0;

                // StiTypeFinder decides which variables hold images by testing each variable's
                // type against Image.
                var listVariables = imageComponent.Report.Dictionary.Variables.ToList()
                    .Where(v => StiTypeFinder.FindType(v.Type, typeof(Image)))
                    .ToList();

                listVariables.ForEach(v =>
                {
                    var item = new ButtonItem
                    {
                        BeginGroup = index == 0,
                        Text = v.Name,
                        Image = StiDataImages.Get(StiDataImages.GetImageKeyFromVariable(v)),
                        Tag = v
                    };
                    item.Click += OnSetVariable;
                    contextMenu.SubItems.Add(item);

                    index++;
                });
                #endregion

                contextMenu.PopupMenu(control.PointToScreen(pos));
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private string GetColumnPathFromNode(TreeNode treeNode)
        {
            // Builds the column path text from the node picked in the data source menu; the two
            // flags are passed to StiDataBuilder as they stand.
            return StiDataBuilder.GetColumnPathFromNode(treeNode, true, false);
        }
    }
}
