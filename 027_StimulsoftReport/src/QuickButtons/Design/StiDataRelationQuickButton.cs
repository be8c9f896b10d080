/*
 * Builds a popup menu of data relations for the clicked component on the designer's shared
 * quick-button context menu, and applies the chosen relation as an undoable change. OnClick stores
 * the component in the dataRelation field and takes relations from its own data source's parent
 * relations. If there are none, it takes them from its master component's data source's child
 * relations. It then adds a "not assigned" item and one item per relation, wired to OnSetNull and
 * OnSetDataRelation. Those handlers read the stored field, so they act on whichever component
 * OnClick saw last.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Images;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.QuickButtons.Design
{
    public class StiDataRelationQuickButton : StiQuickButton
    {
        #region Fields

        /// <summary>
        /// Component whose relation the menu edits; assigned in OnClick and read later by the click
        /// handlers.
        /// </summary>
        private IStiDataRelation dataRelation;

        #endregion

        #region StiQuickButton override

        public override string Name => StiLocalization.Get("PropertyMain", "Relation");

        public override Image Image => StiReportDesignImages.QuickButtons.DataRelation();

        public override Image SelectedImage => StiReportDesignImages.QuickButtons.DataRelation_Selected();

        #endregion

        #region Properties

        public Image ImageDataRelation => StiReportImages.Dictionary.DataRelation();

        #endregion

        private void OnSetNull(object sender, EventArgs e)
        {
            try
            {
                // Nothing to clear when no relation is set, so no undo entry is recorded.
                if (dataRelation.DataRelation == null) return;

                var designer = dataRelation.Report.Designer;
                // The undo snapshot is taken before the name changes so undo restores the previous
                // relation; a null designer skips both undo and refresh.
                designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Relation"));

                // The relation is kept by name, and an empty name is the unassigned state that the
                // "not assigned" item shows as checked.
                dataRelation.DataRelationName = string.Empty;

                designer?.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnSetDataRelation(object sender, EventArgs e)
        {
            try
            {
                var button = sender as StiButtonItemX;
                // Tag holds the StiDataRelation attached in OnClick; picking the relation that is
                // already set records nothing.
                if (dataRelation.DataRelation == button.Tag) return;

                var designer = dataRelation.Report.Designer;
                designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Relation"));
                // The relation's NameInSource is stored, not its Name.
                dataRelation.DataRelationName = ((StiDataRelation)button.Tag).NameInSource;

                // When the component also has no data source yet, it gets the child source of the
                // relation just named, so relation and source agree.
                if (dataRelation is IStiDataSource && ((IStiDataSource)dataRelation).DataSource == null)
                    ((IStiDataSource)dataRelation).DataSourceName = dataRelation.DataRelation.ChildSource.Name;

                designer?.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        public override void OnClick(Control control, Point pos, StiComponent component, IStiDesignerBase designer)
        {
            try
            {
                var contextMenu = ((StiDesignerControl)designer.DesignerControl).cmQuickButtons;
                contextMenu.SubItems.Clear();

                dataRelation = component as IStiDataRelation;
                if (dataRelation == null) return;

                var iDataSource = component as IStiDataSource;
                var iMasterComponent = component as IStiMasterComponent;

                StiDataRelationsCollection relations = null;
                // First choice: relations in which the component's own source is the child; for a
                // band on Orders this lists relations from Orders to its parents.
                if (iDataSource != null && iDataSource.DataSource != null) relations = iDataSource.DataSource.GetParentRelations();
                if (relations == null || relations.Count == 0)
                {
                    // Fallback, used when the component has no source or its source has no parent
                    // relations: relations leading down from the master component's source.
                    if (iMasterComponent.MasterComponent != null && ((IStiDataSource)iMasterComponent.MasterComponent).DataSource != null)
                        relations = ((IStiDataSource)iMasterComponent.MasterComponent).DataSource.GetChildRelations();
                }

                // Only a null collection stops here; an empty one still shows a menu holding just
                // the "not assigned" item.
                if (relations == null) return;

                var itemNullRelation = new StiButtonItemX
                {
                    Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]",
                    Image = StiIconDrawer.GetCloseImage(),
                    Checked = dataRelation.DataRelation == null
                };

                itemNullRelation.Click += OnSetNull;
                contextMenu.SubItems.Add(itemNullRelation);

                int index = 0;
                foreach (StiDataRelation relation in relations)
                {
                    var subItem = new StiButtonItemX
                    {
                        BeginGroup = index == 0,
                        Tag = relation,
                        Text = relation.ToString(),
                        Image = ImageDataRelation,
                        Checked = relation == dataRelation.DataRelation
                    };

                    subItem.Click += OnSetDataRelation;
                    contextMenu.SubItems.Add(subItem);

                    index++;
                }

                // The click point is relative to control, so it is converted to screen coordinates
                // for the popup.
                contextMenu.PopupMenu(control.PointToScreen(pos));
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
    }
}
