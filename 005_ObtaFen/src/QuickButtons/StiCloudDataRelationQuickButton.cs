/*
 * Provides a designer quick button that picks the data relation of the selected report component
 * from a drop-down menu. GetButtons records the current component and returns one cached toggle
 * button. Each click builds a fresh menu of candidate relations, and the menu handlers write the
 * chosen relation name back to the component after saving an undo step.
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

namespace ObtaFen.QuickButtons
{
    public sealed class StiCloudDataRelationQuickButton : StiCloudQuickButton
    {
        #region Properties

        /// <summary>
        /// Captured when the menu opens, so the item handlers act on the component that was
        /// selected at that moment.
        /// </summary>
        private IStiDataRelation dataRelation;

        public override string Name => StiLocalization.Get("PropertyMain", "Relation");
        #endregion

        public override RibbonCategoryQuickToggleButton GetButtons(StiComponent comp)
        {
            // The component is updated on every call, even when the cached button is returned, so
            // a later click works on the latest component.
            component = comp;
            if (button != null)
                return button;

            button = new RibbonCategoryQuickToggleButton
            {
                ToolTip = Name,
                ImageNormal = StiDesignerWpfImages.QuickButtons.Relation().ToDesignerBitmapImage(),
                ImagePressed = StiDesignerWpfImages.QuickButtons.RelationPressed().ToDesignerBitmapImage(),
                Tag = this
            };

            button.Click += buttonClick;

            return button;
        }

        #region Methods
        private void buttonClick(object sender, RoutedEventArgs e)
        {
            this.dataRelation = this.component as IStiDataRelation;

            if (this.dataRelation == null)
                return;

            IStiDataSource dataSourceComponent = this.component as IStiDataSource;
            IStiMasterComponent masterComponent = this.component as IStiMasterComponent;
            StiDataRelationsCollection items = null;

            // The candidates are first the parent relations of the component's own data source.
            // Only when that yields nothing does the code fall back to the child relations of its
            // master component's data source.
            if (dataSourceComponent != null && dataSourceComponent.DataSource != null)
            {
                items = dataSourceComponent.DataSource.GetParentRelations();
            }

            if (items == null || items.Count == 0)
            {
                if (masterComponent.MasterComponent != null && ((IStiDataSource)masterComponent.MasterComponent).DataSource != null)
                {
                    items = (((IStiDataSource)masterComponent.MasterComponent).DataSource).GetChildRelations();
                }
            }

            // An empty collection still shows a menu holding just the not-assigned entry; only a
            // null result shows no menu.
            if (items == null)
                return;
                
            var menu = new StiContextMenu();

            // Bold marks the current choice, so this entry is bold when no relation is resolved.
            var notItem = new StiMenuItem()
            {
                Header = "[" + StiLocalization.Get("Report", "NotAssigned") + "]",
                Icon = StiDesignerWpfImages.Dictionary16.None().ToDesignerImage(),
                FontWeight = this.dataRelation.DataRelation == null ? FontWeights.Bold : FontWeights.Normal
            };
            notItem.Click += OnSetNull;
            menu.Items.Add(notItem);
            
            if (items.Count > 0)
            {
                menu.Items.Add(new StiMenuItemSeparator());
            }

            foreach (StiDataRelation relation in items)
            {
                Image icon = relation.IsCloud ? StiDesignerWpfImages.Dictionary16.RelationCloud().ToDesignerImage() : StiDesignerWpfImages.Dictionary16.Relation().ToDesignerImage();
                // Each item carries its relation in Tag for OnSetDataRelation, and the item equal
                // to the current relation is shown bold.
                var item = new StiMenuItem
                {
                    Header = relation.ToString(),
                    Icon = icon,
                    Tag = relation,
                    FontWeight = relation == this.dataRelation.DataRelation ? FontWeights.Bold : FontWeights.Normal,
                };
                item.Click += OnSetDataRelation;

                menu.Items.Add(item);
            }
            StiWpfV2ThemeHelper.InitTheme(menu);

            menu.PlacementTarget = this.button;
            menu.Placement = PlacementMode.Bottom;
            menu.IsOpen = true;
        }

        private void OnSetNull(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            
            // The undo state is saved before the name is cleared, so undo restores the previous
            // relation; this also runs when no relation was set.
            designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Relation"), true);

            this.dataRelation.DataRelationName = string.Empty;
        }

        private void OnSetDataRelation(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = sender as StiMenuItem;
            // Picking the relation that is already assigned returns before undo is saved, so no
            // empty undo step is recorded.
            if (this.dataRelation.DataRelation == item.Tag)
                return;

            designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "Relation"), true);

            // The relation is stored by its NameInSource. DataRelation is then read back from the
            // component to fill an empty data source with the relation's child source.
            this.dataRelation.DataRelationName = ((StiDataRelation)item.Tag).NameInSource;
            if (this.dataRelation is IStiDataSource && ((IStiDataSource)this.dataRelation).DataSource == null)
            {
                ((IStiDataSource)this.dataRelation).DataSourceName = this.dataRelation.DataRelation.ChildSource.Name;
            }
        }
        #endregion

        public StiCloudDataRelationQuickButton(StiDesignerControl designerControl) : base(designerControl)
        {
        }
    }
}
