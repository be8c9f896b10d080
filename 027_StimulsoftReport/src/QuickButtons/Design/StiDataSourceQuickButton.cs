/*
 * Builds a popup menu for choosing the data source or business object of the clicked component,
 * and applies the choice as an undoable change. OnClick keeps the component in two fields, one as
 * a data source holder and one as a business object holder. It then adds a "not assigned" item and
 * one item per data source in the report dictionary. Business objects follow as a tree, with
 * nested objects added as sub-items by the recursive FillMenuItems. Choosing a data source sets
 * DataSourceName, choosing a business object sets BusinessObjectGuid, and "not assigned" clears
 * both. The handlers act on the fields from the latest OnClick.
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
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.QuickButtons.Design
{
    public class StiDataSourceQuickButton : StiQuickButton
    {
        #region Fields

        /// <summary>
        /// Same component as businessObjectComponent, seen through its data source interface; set
        /// in OnClick.
        /// </summary>
        private IStiDataSource dataSourceComponent;

        /// <summary>
        /// Set by a cast in OnClick that is not checked for null, unlike dataSourceComponent.
        /// </summary>
        private IStiBusinessObject businessObjectComponent;

        #endregion

        #region StiQuickButton override

        public override string Name => StiLocalization.Get("PropertyMain", "DataSource");

        public override Image Image => StiReportDesignImages.QuickButtons.DataSource();

        public override Image SelectedImage => StiReportDesignImages.QuickButtons.DataSource_Selected();

        #endregion

        #region Properties

        public Image ImageDataSource => Images.StiReportImages.Dictionary.DataSource();

        #endregion

        private void OnSetNull(object sender, EventArgs e)
        {
            try
            {
                // Clearing an already empty data source and business object records no undo step.
                if (dataSourceComponent.DataSource == null && businessObjectComponent.BusinessObject == null) return;

                // Undo is saved before both values are cleared, so one undo step restores the
                // source and the business object together.
                var designer = dataSourceComponent.Report.Designer;
                designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "DataSource"));

                // Both bindings are emptied together, so the component ends with neither a source
                // nor a business object.
                dataSourceComponent.DataSourceName = string.Empty;
                businessObjectComponent.BusinessObjectGuid = string.Empty;

                designer?.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnSetDataSource(object sender, EventArgs e)
        {
            try
            {
                var button = sender as StiButtonItemX;
                // Tag carries the StiDataSource attached in OnClick; reselecting the current
                // source does nothing.
                if (dataSourceComponent.DataSource == button.Tag) return;

                var designer = dataSourceComponent.Report.Designer;
                designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "DataSource"));
                // Data sources are bound by Name, unlike business objects, which are bound by
                // Guid.
                dataSourceComponent.DataSourceName = ((StiDataSource)button.Tag).Name;

                designer?.Refresh();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnSetBusinessObject(object sender, EventArgs e)
        {
            try
            {
                var button = sender as StiButtonItemX;
                // Compares against the object attached to the item, which can be a top-level or a
                // nested business object.
                if (businessObjectComponent.BusinessObject == button.Tag) return;

                var designer = dataSourceComponent.Report.Designer;
                designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "BusinessObject"));
                // Binding is by Guid, so the same Guid is what marks an item as checked when the
                // menu is next built.
                businessObjectComponent.BusinessObjectGuid = ((StiBusinessObject)button.Tag).Guid;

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

                dataSourceComponent = component as IStiDataSource;
                // Components without a data source interface get no menu, but the cleared context
                // menu stays empty.
                if (dataSourceComponent == null) return;
                businessObjectComponent = component as IStiBusinessObject;

                var components = new StiComponentsCollection();
                components.AddRange(component.Parent.Components);
                if (component is StiCrossDataBand)
                    components.Add(component.Parent);

                var itemNullSource = new StiButtonItemX
                {
                    Text = "[" + Loc.Get("Report", "NotAssigned") + "]",
                    Image = StiIconDrawer.GetCloseImage(),
                    Checked = dataSourceComponent.DataSource == null && businessObjectComponent.BusinessObject == null
                };

                itemNullSource.Click += OnSetNull;
                contextMenu.SubItems.Add(itemNullSource);

                // Every data source in the dictionary is listed, whatever band or relation the
                // component sits in.
                var dataSources = designer.Report.Dictionary.DataSources;
                var index = 0;
                // The first source starts a new group, separating the sources from the "not
                // assigned" item.
                foreach (StiDataSource source in dataSources)
                {
                    var item = new StiButtonItemX
                    {
                        BeginGroup = index == 0,
                        Tag = source,
                        Text = source.ToString(),
                        Image = ImageDataSource,
                        Checked = source == dataSourceComponent.DataSource
                    };

                    item.Click += OnSetDataSource;
                    contextMenu.SubItems.Add(item);

                    index++;
                }

                #region Fill Busines Objects
                // The business object section is added only when the dictionary has at least one
                // business object.
                if (designer.Report.Dictionary.BusinessObjects.Count > 0)
                {
                    // The counter is reset so the first business object starts its own group after
                    // the data sources.
                    index = 0;
                    foreach (StiBusinessObject business in designer.Report.Dictionary.BusinessObjects)
                    {
                        var itemBusiness = new StiButtonItemX()
                        {
                            BeginGroup = index == 0,
                            Text = business.ToString(),
                            Image = StiDataImages.Get("BusinessObject"),
                            Tag = business
                        };
                        itemBusiness.Click += OnSetBusinessObject;
                        contextMenu.SubItems.Add(itemBusiness);

                        // Nested business objects become sub-items of this item, so the menu
                        // mirrors the object hierarchy.
                        FillMenuItems(business, itemBusiness);

                        // The check is by Guid match, so whichever level holds the bound object
                        // shows the mark.
                        if (businessObjectComponent.BusinessObjectGuid != null && business.Guid == businessObjectComponent.BusinessObjectGuid)
                            itemBusiness.Checked = true;

                        index++;
                    }
                }

                #endregion

                contextMenu.PopupMenu(control.PointToScreen(pos));
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Add internal business objects
        /// </summary>
        private void FillMenuItems(StiBusinessObject parentBusinessObject, BaseItem item)
        {
            // Recursion ends at objects whose BusinessObjects collection is empty, so the menu
            // depth equals the nesting depth.
            int index;

            #region Fill Busines Objects
            if (parentBusinessObject.BusinessObjects.Count > 0)
            {
                // Index counts per level, so the first child at each depth starts a group in its
                // own submenu.
                index = 0;
                foreach (StiBusinessObject business in parentBusinessObject.BusinessObjects)
                {
                    var itemBusiness = new StiButtonItemX()
                    {
                        BeginGroup = index == 0,
                        Text = business.ToString(),
                        Image = StiDataImages.Get("BusinessObject"),
                        Tag = business
                    };
                    itemBusiness.Click += OnSetBusinessObject;
                    item.SubItems.Add(itemBusiness);

                    // Descends before checking, so a whole branch is built under its parent item
                    // depth-first.
                    FillMenuItems(business, itemBusiness);

                    // Uses the same Guid test as the top level, so a bound nested object is marked
                    // wherever it sits.
                    if (businessObjectComponent.BusinessObjectGuid != null && business.Guid == businessObjectComponent.BusinessObjectGuid)
                        itemBusiness.Checked = true;

                    index++;
                }
            }
            #endregion
        }
    }
}
