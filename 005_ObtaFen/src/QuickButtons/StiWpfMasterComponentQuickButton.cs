/*
 * Supplies the quick button that picks a master component: clicking it builds a menu of candidate
 * masters plus a not-assigned entry, and choosing one sets or clears MasterComponent, records an
 * undo step and refreshes the visual. Candidates come from the page's components, the
 * grandparent's children when the component is nested, the component owning a subreport that
 * renders this page, and a cross data band's parent. They are filtered so the component never
 * lists itself, a component that already uses it as master, an empty band or a duplicate.
 * Button_Click stores masterComponent, which both item handlers read afterwards.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using StiPanel = Stimulsoft.Report.Components.StiPanel;

namespace ObtaFen.QuickButtons
{
    public sealed class StiWpfMasterComponentQuickButton : StiWpfQuickButton
    {
        #region Declare
        private IStiMasterComponent masterComponent;
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return StiLocalization.Get("PropertyMain", "MasterComponent");
            }
        }
        #endregion

        #region Methods.Events
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A component that is not an IStiMasterComponent gets no menu at all.
            this.masterComponent = this.component as IStiMasterComponent;
            if (this.masterComponent == null) return;

            var contextMenu = new StiContextMenu
            {
                Tag = this.component
            };

            StiComponentsCollection comps = new StiComponentsCollection();
            comps.AddRange(this.component.Page.GetComponents());
            // When the component is nested below the page, the grandparent's children are also
            // offered as candidates.
            if (!(this.component.Parent is StiPage)) comps.AddRange(this.component.Parent.Parent.Components);

            #region Add subreport
            StiSubReport subReport = StiSubReport.GetSubReportForPage(this.component.Page);

            // A page shown by a subreport can take its master from whatever holds that subreport.
            if (subReport != null && subReport.Parent != null)
            {
                StiComponent compOwner = subReport.Parent;

                // For a child band the owner is replaced by the band it belongs to, when GetMaster
                // finds one.
                if (compOwner is StiChildBand)
                {
                    StiComponent masterBand = (compOwner as StiChildBand).GetMaster();
                    if (masterBand != null) compOwner = masterBand;
                }
                else if (compOwner is StiPanel)
                {
                    // Climbs out of nested panels: a subreport in a panel inside another panel on
                    // a data band resolves to the data band.
                    while ((compOwner is StiPanel) && (compOwner.Parent != null))
                        compOwner = compOwner.Parent;
                }

                comps.Add(compOwner);
            }
            #endregion

            #region Add CrossData component
            // A cross data band can also take its own parent as master.
            if (this.component is StiCrossDataBand) comps.Add(this.component.Parent);
            #endregion

            #region Not assigned
            var itemNotAssignedButton = new StiMenuItem
            {
                Header = $"[{StiLocalization.Get("Report", "NotAssigned")}]",
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Close()),
                FontWeight = this.masterComponent.MasterComponent == null ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal
            };
            itemNotAssignedButton.Click += new System.Windows.RoutedEventHandler(this.ButtonNotAssigned_Click);

            contextMenu.Items.Add(itemNotAssignedButton);
            #endregion

            if (comps.Count > 0) contextMenu.Items.Add(new StiMenuItemSeparator());

            System.Collections.Hashtable hashTable = new System.Collections.Hashtable();
            foreach (StiComponent comp in comps)
            {
                // Components already using this one as master are skipped so the two never point
                // at each other; the hashtable drops a component reached from more than one
                // source.
                if ((comp is IStiMasterComponent) && (comp != this.component) && ((comp as IStiMasterComponent).MasterComponent != this.component) && !(comp is StiEmptyBand) && hashTable[comp] == null)
                {
                    hashTable[comp] = comp;

                    var itemSetMasterComponentButton = new StiMenuItem
                    {
                        Tag = comp,
                        Header = comp.ToString(),
                        Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.GetByName(comp.GetType().Name))
                    };
                    itemSetMasterComponentButton.Click += new System.Windows.RoutedEventHandler(this.ItemSetMasterComponent_Click);
                    // Bold marks the currently assigned master.
                    itemSetMasterComponentButton.FontWeight = comp == ((IStiMasterComponent)this.component).MasterComponent ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;

                    contextMenu.Items.Add(itemSetMasterComponentButton);
                }
            }

            StiWpfV3ThemeHelper.InitTheme(contextMenu);
            contextMenu.PlacementTarget = this.button;
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            contextMenu.IsOpen = true;
        }

        private void ButtonNotAssigned_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            // Already unassigned means nothing changes, so no undo step is recorded.
            if (this.masterComponent.MasterComponent == null) return;

            this.designerControl.UndoRedoSave(StiLocalization.Get("FormTitles", "MasterComponentSelectForm"), true);

            this.masterComponent.MasterComponent = null;

            StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }

        private void ItemSetMasterComponent_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            StiMenuItem button = sender as StiMenuItem;
            // Picking the current master again is a no-op by reference comparison, avoiding an
            // empty undo entry.
            if (this.masterComponent.MasterComponent == button.Tag) return;

            this.designerControl.UndoRedoSave(StiLocalization.Get("FormTitles", "MasterComponentSelectForm"), true);

            this.masterComponent.MasterComponent = button.Tag as StiComponent;

            StiVisualUpdater.SimpleUpdate(this.designerControl, this.component);
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Updates the target component on every call but creates the button and subscribes Click
        /// only once.
        /// </summary>
        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;
            if (this.button != null) return this.button;

            this.button = new StiQuickToggleButton
            {
                ToolTip = this.Name,
                ImageNormal = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.MasterComponent()),
                ImagePressed = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.MasterComponentPressed()),
                Tag = this
            };
            this.button.Click += new System.Windows.RoutedEventHandler(this.Button_Click);
            return this.button;
        }
        #endregion

        #region Constructor
        public StiWpfMasterComponentQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }
        #endregion
    }
}
