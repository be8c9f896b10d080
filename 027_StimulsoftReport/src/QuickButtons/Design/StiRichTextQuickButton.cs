/*
 * Shows a popup of data columns for a rich text component and writes the chosen column into its
 * DataColumn. OnClick stores the component and its current column in braces, so the helper can
 * check the matching item. It then adds data source items, business object items, or both,
 * depending on what the band provides. Each click handler saves an undo step, resets the
 * component's source properties, assigns DataColumn, clears the designer's text alias cache and
 * refreshes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Images;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.QuickButtons.Design
{
    public class StiRichTextQuickButton : StiQuickButton
	{
        public override Image Image
		{
			get
			{
                return StiReportDesignImages.QuickButtons.Field();
			}
		}

		public override Image SelectedImage
		{
			get
			{
                return StiReportDesignImages.QuickButtons.Field_Selected();
			}
		}

        public override string Name
        {
            get
            {
                return StiLocalization.Get("Components", "StiRichText");
            }
        }


        private StiRichText textComponent;
        /// <summary>
        /// Braced form of DataColumn, for example "Orders.Date" becomes "{Orders.Date}", the same
        /// form the helper compares against.
        /// </summary>
        private string componentContent;

        
        private void OnSetField(object sender, EventArgs e)
        {
            try
            {
                var menuItem = sender as ButtonItem;
                var designer = textComponent.Report.Designer;
                
                if (designer != null)
                    designer.UndoRedoSave(StiLocalization.Get("Components", "StiRichText"), true);

                // The reset happens before DataColumn is assigned, so it cannot clear the new
                // value.
                textComponent.ResetSourceProperties();
                var columnName = GetColumnPathFromNode(menuItem.Tag as TreeNode);
                // Strips the braces: "{Orders.Date}" has length 13, so Substring(1, 11) gives
                // "Orders.Date".
                textComponent.DataColumn = columnName.Substring(1, columnName.Length - 2);
                
                ((StiDesignerControl)designer.DesignerControl).TextAliasesHash.Clear();
                designer.Refresh();
            }
            catch (Exception exp)
            {
                StiExceptionProvider.Show(exp);
            }
        }

        private void OnSetBusinessObjectField(object sender, EventArgs e)
        {
            try
            {
                var menuItem = sender as ButtonItem;
                var designer = textComponent.Report.Designer;
                
                if (designer != null)
                    designer.UndoRedoSave(StiLocalization.Get("Components", "StiText"), true);

                textComponent.ResetSourceProperties();
                // Business object items already carry a plain dotted path without braces.
                textComponent.DataColumn = menuItem.Tag as string;

                ((StiDesignerControl)designer.DesignerControl).TextAliasesHash.Clear();
                designer.Refresh();
            }
            catch (Exception exp)
            {
                StiExceptionProvider.Show(exp);
            }
        }


        #region Events override
        public override void OnClick(System.Windows.Forms.Control control, Point pos, StiComponent component, IStiDesignerBase designer)
		{     
			var itemContainer =  ((StiDesignerControl)designer.DesignerControl).cmQuickButtons;
			itemContainer.SubItems.Clear();
			
			textComponent = component as StiRichText;
            // A null DataColumn gives "{}".
            componentContent = "{" + textComponent.DataColumn + "}";
            var dataBand = component.GetDataBand();

            // A band with both a data source and a business object gets both sets of items in the
            // same menu.
            if (dataBand != null && dataBand.DataSource != null)
                StiQuickButtonHelper.BuildDataSource(itemContainer, dataBand, componentContent, OnSetField);

            if (dataBand != null && dataBand.BusinessObject != null)
                StiQuickButtonHelper.BuildBusinessObject(itemContainer, dataBand, componentContent, OnSetBusinessObjectField);
			
			itemContainer.PopupMenu(control.PointToScreen(pos));
		}
        #endregion

        #region Methods
        private string GetColumnPathFromNode(TreeNode treeNode)
        {
            return "{" + StiDataBuilder.GetColumnPathFromNode(treeNode, true, false) + "}";
        }
        #endregion
    }
}
