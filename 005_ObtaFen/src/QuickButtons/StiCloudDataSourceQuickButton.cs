/*
 * Provides a designer quick button that assigns the selected component's data source or business
 * object from a drop-down menu. GetButtons records the current component and returns one cached
 * toggle button. A click builds a menu with a not-assigned entry, each data source in the report
 * dictionary, and the dictionary's business objects as a nested tree filled by FillMenuItems. Each
 * entry's handler saves an undo step through the component's report designer, writes the chosen
 * name or Guid to the component, and refreshes its visual through StiVisualUpdater.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using System.Windows.Controls.Primitives;
using Brushes = System.Windows.Media.Brushes;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Visuals;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using ContextMenu = Stimulsoft.Report.Wpf.ControlsV2.StiContextMenu;
using MenuItem = Stimulsoft.Report.Wpf.ControlsV2.StiMenuItem;
using MenuItemSeparator = Stimulsoft.Report.Wpf.ControlsV2.StiMenuItemSeparator;

namespace ObtaFen.QuickButtons
{
    public sealed class StiCloudDataSourceQuickButton : StiCloudQuickButton
    {
        /// <summary>
        /// Both fields are set from the same component when the menu opens, and the item handlers
        /// read them afterwards.
        /// </summary>
        private IStiDataSource dataSourceComponent;
        private IStiBusinessObject businessObjectComponent;

        public override string Name => StiLocalization.Get("PropertyMain", "DataSource");

        public override RibbonCategoryQuickToggleButton GetButtons(StiComponent comp)
        {
            // The component is updated on every call while the button is created only once, so a
            // click acts on the latest component.
            component = comp;
            if (button != null)
                return button;

            button = new RibbonCategoryQuickToggleButton
            {
                ToolTip = Name,
                ImageNormal = StiDesignerWpfImages.QuickButtons.DataSource().ToDesignerBitmapImage(),
                ImagePressed = StiDesignerWpfImages.QuickButtons.DataSourcePressed().ToDesignerBitmapImage(),
                Tag = this
            };

            button.Click += buttonClick;

            return button;
        }

        #region Methods
        private void buttonClick(object sender, RoutedEventArgs e)
        {
            // The component is viewed through both interfaces, but only the data source view
            // decides whether a menu is shown.
            dataSourceComponent = this.component as IStiDataSource;
            businessObjectComponent = this.component as IStiBusinessObject;

            if (dataSourceComponent == null)
                return;
                
            var menu = new ContextMenu { Tag = this.component };

            StiComponentsCollection allComps = new StiComponentsCollection();
            allComps.AddRange(component.Parent.Components);

            if (component is StiCrossDataBand)
                allComps.Add(component.Parent);
            
            #region Null items
            // The not-assigned entry is checked only when neither a data source nor a business
            // object is set. Its bold weight looks only at the data source.
            var notItem = new MenuItem()
            {
                Header = "[" + StiLocalization.Get("Report", "NotAssigned") + "]",
                Icon = StiDesignerWpfImages.Dictionary16.None().ToDesignerImage(),
                IsChecked = dataSourceComponent.DataSource == null && businessObjectComponent.BusinessObject == null,
                FontWeight = dataSourceComponent.DataSource == null ? FontWeights.Bold : FontWeights.Normal,
            };
            notItem.Click += OnSetNull;
            menu.Items.Add(notItem);
            #endregion

            #region DataSources
            StiDataSourcesCollection dataSources = designerControl.Report.Dictionary.DataSources;

            // A separator is added only when the dictionary holds at least one data source.
            if (dataSources.Count > 0)
            {
                menu.Items.Add(new StiMenuItemSeparator());
            }

            foreach (StiDataSource dataSource in dataSources)
            {
                // Each entry keeps its data source in Tag, and the entry matching the component's
                // current source is both checked and bold.
                var item = new MenuItem
                {
                    Header = dataSource.ToString(),
                    Icon = StiDesignerWpfImages.Dictionary16.DataSource().ToDesignerImage(),
                    Tag = dataSource,
                    IsChecked = dataSource == this.dataSourceComponent.DataSource,
                    FontWeight = dataSource == this.dataSourceComponent.DataSource ? FontWeights.Bold : FontWeights.Normal,
                };
                item.Click += OnSetDataSource;
                menu.Items.Add(item);
            }
            #endregion

            #region BusinessObjects
            StiBusinessObjectsCollection businessObjects = designerControl.Report.Dictionary.BusinessObjects;
            // Business objects follow the data sources directly, with no separator between the two
            // groups.
            if (businessObjects.Count > 0)
            {
                foreach (StiBusinessObject container in businessObjects)
                {
                    var item = new MenuItem
                    {
                        Header = container.ToString(),
                        Icon = StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage(),
                        Tag = container
                    };
                    item.Click += OnSetBusinessObject;
                    menu.Items.Add(item);
                    // Nested business objects are added as a submenu under this entry. The entry
                    // itself stays clickable and assigns the top-level object.
                    FillMenuItems(container, item);

                    // The check is set by comparing Guids, so a match at any depth is marked,
                    // either by this loop or by the matching loop in FillMenuItems.
                    if (businessObjectComponent.BusinessObjectGuid != null && container.Guid == businessObjectComponent.BusinessObjectGuid)
                        item.IsChecked = true;
                }
            }
            #endregion
            StiWpfV2ThemeHelper.InitTheme(menu);
            menu.PlacementTarget = this.button;
            menu.Placement = PlacementMode.Bottom;
            menu.IsOpen = true;
        }

        /// <summary>
        /// Recurses depth first: each nested business object becomes a child item, and its own
        /// children are added beneath it before the next sibling. The menu therefore mirrors the
        /// whole tree, and an object with no nested objects adds nothing.
        /// </summary>
        private void FillMenuItems(StiBusinessObject parentBusinessObject, MenuItem item)
        {
            if (parentBusinessObject.BusinessObjects.Count == 0)
                return;

            foreach (StiBusinessObject container in parentBusinessObject.BusinessObjects)
            {
                var childItem = new MenuItem
                {
                    Header = container.ToString(),
                    Icon = StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage(),
                    Tag = container
                };
                childItem.Click += OnSetBusinessObject;
                item.Items.Add(childItem);
                FillMenuItems(container, childItem);

                if (businessObjectComponent.BusinessObjectGuid != null && container.Guid == businessObjectComponent.BusinessObjectGuid)
                    childItem.IsChecked = true;
            }
        }

        private void OnSetNull(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Undo goes through the designer of the component's report rather than through the
            // constructor's designer control. Without a designer, the click does nothing.
            IStiDesignerBase designer = ((StiComponent)this.dataSourceComponent).Report.Designer;

            // Clearing an already empty data source and business object is skipped so that no
            // pointless undo entry is created.
            if (designer == null || (dataSourceComponent.DataSource == null && businessObjectComponent.BusinessObject == null))
                return;

            designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "DataSource"), true);

            // Both the data source name and the business object Guid are cleared, so the component
            // ends with neither binding.
            this.dataSourceComponent.DataSourceName = string.Empty;
            this.businessObjectComponent.BusinessObjectGuid = null;

            // Refreshes the component on the design surface so the change shows at once.
            StiVisualUpdater.SimpleUpdate(designerControl, this.component);
        }

        private void OnSetDataSource(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            IStiDesignerBase designer = ((StiComponent)this.dataSourceComponent).Report.Designer;

            if (designer == null)
                return;

            var item = sender as MenuItem;
            // Choosing the source that is already in use returns before any undo step is saved.
            if (this.dataSourceComponent.DataSource == item.Tag)
                return;

            designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "DataSource"), true);

            // Only the data source name changes here; a business object Guid that is already set
            // is left as it is.
            this.dataSourceComponent.DataSourceName = ((StiDataSource)item.Tag).Name;

            StiVisualUpdater.SimpleUpdate(designerControl, this.component);
        }

        private void OnSetBusinessObject(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Failures while assigning a business object are shown in the exception dialog instead
            // of escaping the click handler.
            try
            {
                IStiDesignerBase designer = ((StiComponent)this.dataSourceComponent).Report.Designer;

                if (designer == null)
                    return;

                var item = sender as StiMenuItem;
                if (this.businessObjectComponent.BusinessObject == item.Tag)
                    return;

                designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "BusinessObject"), true);

                // Business objects are bound by Guid, the same value the menu compares when it
                // marks the checked entry.
                this.businessObjectComponent.BusinessObjectGuid = ((StiBusinessObject)item.Tag).Guid;
                StiVisualUpdater.SimpleUpdate(designerControl, this.component);
            }
            catch (System.Exception ex)
            {
                StiWpfExceptionProvider.Show(ex, null, false);
            }
        }
        #endregion

        public StiCloudDataSourceQuickButton(StiDesignerControl designerControl) : base(designerControl)
        {
        }
    }
}
