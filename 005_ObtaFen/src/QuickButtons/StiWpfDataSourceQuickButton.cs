/*
 * Supplies a designer quick button that assigns a data source or a business object to a component
 * through a context menu. GetButtons caches one toggle button and stores the target component.
 * Each click rebuilds the menu from the report dictionary: a "not assigned" entry, every data
 * source, and then every business object, with nested business objects placed in submenus by
 * FillMenuItems. The current selection is checked. Each handler saves an undo step before changing
 * the component, skips the change when the selection is unchanged, and then refreshes the
 * component's visual.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Loc = Stimulsoft.Base.Localization.StiLocalization;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;

namespace ObtaFen.QuickButtons
{
    public sealed class StiWpfDataSourceQuickButton : StiWpfQuickButton
    {
        /// <summary>
        /// Both fields are cast from the component on each click and kept for the handlers that run
        /// after the menu opens.
        /// </summary>
        private IStiDataSource dataSourceComponent;
        private IStiBusinessObject businessObjectComponent;

        #region Properties
        public override string Name => Loc.Get("PropertyMain", "DataSource");
        #endregion

        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;
            // The button is built once; later calls only change the target component.
            if (this.button != null) return this.button;

            this.button = new StiQuickToggleButton
            {
                ToolTip = this.Name,
                ImageNormal = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.DataSource()),
                ImagePressed = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.DataSourcePressed()),
                Tag = this
            };
            this.button.Click += new RoutedEventHandler(this.Button_Click);

            return this.button;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.dataSourceComponent = this.component as IStiDataSource;
            this.businessObjectComponent = this.component as IStiBusinessObject;

            // Components without a data source get no menu.
            if (this.dataSourceComponent == null) return;
            var menu = new StiContextMenu { Tag = this.component };

            StiComponentsCollection сomps = new StiComponentsCollection();
            сomps.AddRange(this.component.Parent.Components);
            if (this.component is StiCrossDataBand)
                сomps.Add(this.component.Parent);

            #region Draw buttonMenu Items
            var itemButtonNotAssigned = new StiMenuItem
            {
                Header = $"[{Loc.Get("Report", "NotAssigned")}]",
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Close()),
                IsChecked = this.dataSourceComponent.DataSource == null && this.businessObjectComponent.BusinessObject == null,
                FontWeight = this.dataSourceComponent.DataSource == null ? FontWeights.Bold : FontWeights.Normal
            };
            itemButtonNotAssigned.Click += new RoutedEventHandler(this.ButtonNotAssigned_Click);
            menu.Items.Add(itemButtonNotAssigned);

            // Every data source in the report dictionary is offered, not just related ones.
            StiDataSourcesCollection sources = this.designerControl.Report.Dictionary.DataSources;
            if (sources.Count > 0)
                menu.Items.Add(new StiMenuItemSeparator());

            foreach (StiDataSource src in sources)
            {
                var itemButton = new StiMenuItem
                {
                    Tag = src,
                    Header = src.ToString(),
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataSource()),
                    IsChecked = src == this.dataSourceComponent.DataSource,
                    FontWeight = src == this.dataSourceComponent.DataSource ? FontWeights.Bold : FontWeights.Normal
                };
                itemButton.Click += new RoutedEventHandler(this.ItemSetDataSource_Click);
                menu.Items.Add(itemButton);
            }

            // Top-level business objects are added at the root of the menu. FillMenuItems hangs
            // their descendants beneath them.
            if (this.designerControl.Report.Dictionary.BusinessObjects.Count > 0)
            {
                foreach (StiBusinessObject busObj in this.designerControl.Report.Dictionary.BusinessObjects)
                {
                    var item = new StiMenuItem
                    {
                        Header = busObj.ToString(),
                        Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject()),
                        Tag = busObj
                    };
                    item.Click += new RoutedEventHandler(this.ItemSetBusinessObject_Click);
                    menu.Items.Add(item);
                    this.FillMenuItems(busObj, item);

                    // The selected business object is matched by Guid rather than by reference.
                    if (this.businessObjectComponent.BusinessObjectGuid != null && busObj.Guid == this.businessObjectComponent.BusinessObjectGuid)
                        item.IsChecked = true;
                }
            }
            #endregion

            StiWpfV3ThemeHelper.InitTheme(menu);
            menu.PlacementTarget = this.button;
            menu.Placement = PlacementMode.Right;
            menu.IsOpen = true;
        }

        /// <summary>
        /// Builds the submenu depth first. For a business object A whose child is B, and where B
        /// has a child C, A's item holds B's item, and B's item holds C's item. Every level uses
        /// the same click handler and the same Guid check.
        /// </summary>
        private void FillMenuItems(StiBusinessObject parentBusinessObject, StiMenuItem item)
        {
            // Leaf objects add no submenu, which ends the recursion.
            if (parentBusinessObject.BusinessObjects.Count == 0) return;

            foreach (StiBusinessObject busObj in parentBusinessObject.BusinessObjects)
            {
                var childItem = new StiMenuItem
                {
                    Header = busObj.ToString(),
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject()),
                    Tag = busObj
                };
                childItem.Click += new RoutedEventHandler(this.ItemSetBusinessObject_Click);
                item.Items.Add(childItem);
                this.FillMenuItems(busObj, childItem);

                if (this.businessObjectComponent.BusinessObjectGuid != null && busObj.Guid == this.businessObjectComponent.BusinessObjectGuid)
                    childItem.IsChecked = true;
            }
        }

        private void ButtonNotAssigned_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var designer = ((StiComponent)this.dataSourceComponent).Report.Designer;
            // Nothing to clear when neither a data source nor a business object is set, so no undo
            // step is added. A component outside a designer is also left alone.
            if (designer == null || (this.dataSourceComponent.DataSource == null && this.businessObjectComponent.BusinessObject == null)) return;

            designer.UndoRedoSave(Loc.Get("PropertyMain", "DataSource"), true);
            this.dataSourceComponent.DataSourceName = string.Empty;
            this.businessObjectComponent.BusinessObjectGuid = null;
            // Both assignments are cleared under one undo step, then the component is redrawn.
            StiVisualUpdater.SimpleUpdate(this.designerControl, component);
        }

        private void ItemSetDataSource_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var designer = ((StiComponent)this.dataSourceComponent).Report.Designer;
            // A component whose report has no designer is left unchanged.
            if (designer == null) return;

            var buttonSender = sender as StiMenuItem;
            if (this.dataSourceComponent.DataSource == buttonSender.Tag) return;

            designer.UndoRedoSave(Loc.Get("PropertyMain", "DataSource"), true);
            // The data source is assigned by name, and the component resolves it from the
            // dictionary.
            this.dataSourceComponent.DataSourceName = ((StiDataSource)buttonSender.Tag).Name;
            StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }

        private void ItemSetBusinessObject_Click(object sender, RoutedEventArgs e)
        {
            // Items are nested, so Click can arrive from a child item. Marking it handled keeps
            // the enclosing business-object items from handling the same click and reassigning
            // their own object.
            e.Handled = true;
            // Any failure while assigning is shown through the exception provider rather than
            // thrown out of the menu.
            try
            {
                var designer = ((StiComponent)this.dataSourceComponent).Report.Designer;
                if (designer == null) return;

                var buttonSender = sender as StiMenuItem;
                if (this.businessObjectComponent.BusinessObject == buttonSender.Tag) return;

                designer.UndoRedoSave(Loc.Get("PropertyMain", "BusinessObject"), true);
                // The business object is linked by Guid, which is the same key the menu uses to
                // check the current item.
                this.businessObjectComponent.BusinessObjectGuid = ((StiBusinessObject)buttonSender.Tag).Guid;

                StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
            }
            catch (Exception excep)
            {
                StiWpfExceptionProvider.Show(excep, null, false);
            }
        }

        public StiWpfDataSourceQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }
    }
}
