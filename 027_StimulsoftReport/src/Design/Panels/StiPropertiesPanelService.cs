using System;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.PropertyGrid;

namespace Stimulsoft.Report.Design.Panels
{
    /// <summary>
    /// The properties panel of the designer: a property grid that shows the selected components
    /// (or the page, or the report) and writes the changes the user makes back to them.
    /// </summary>
    [StiServiceBitmap(typeof(StiPropertiesPanelService), "Stimulsoft.Report.Design.ImagesLight.Designer.PanelService.png", null, "Stimulsoft.Report.Design.ImagesDark.Designer.PanelService.png")]
    public class StiPropertiesPanelService : StiPanelService
    {
        #region Fields
        private int lockRefreshingCount;
        private string displayValue;
        #endregion

        #region Properties
        public override string ServiceName => StiLocalization.Get("Panels", "Properties");

        public override DockStyle DockStyle => DockStyle.Right;

        public override eShortcut Shortcut => eShortcut.F4;

        /// <summary>
        /// Gets the property grid of the panel.
        /// </summary>
        public StiReportPropertyGrid PropertyGrid { get; private set; }

        /// <summary>
        /// Gets or sets how the grid sorts the properties.
        /// </summary>
        public PropertySort PropertySort
        {
            get
            {
                return PropertyGrid != null ? PropertyGrid.PropertySort : PropertySort.CategorizedAlphabetical;
            }
            set
            {
                if (PropertyGrid != null) PropertyGrid.PropertySort = value;
            }
        }

        /// <summary>
        /// Gets whether the panel keeps showing what it shows while the selection changes.
        /// </summary>
        public bool IsRefreshingLocked => lockRefreshingCount > 0;
        #endregion

        #region Methods.Static
        public static StiPropertiesPanelService GetService(StiDesignerControl designer)
        {
            return designer?.GetPropertiesService();
        }

        /// <summary>
        /// Shows a text as the caption of the panel (the name of an object an editor shows in the
        /// grid); null shows the name of the panel again.
        /// </summary>
        public static void SetDisplayValue(StiDesignerControl designer, string value)
        {
            var service = GetService(designer);
            if (service == null) return;

            service.displayValue = value;
            if (service.DockingItem != null)
                service.DockingItem.Text = value ?? service.ServiceName;
            service.DockingBar?.Refresh();
        }

        /// <summary>
        /// Keeps the grid from following the selection of the designer (an editor shows its own
        /// objects in it) until UnlockRefreshing.
        /// </summary>
        public static void LockRefreshing(StiDesignerControl designer)
        {
            var service = GetService(designer);
            if (service != null) service.lockRefreshingCount++;
        }

        public static void UnlockRefreshing(StiDesignerControl designer)
        {
            var service = GetService(designer);
            if (service == null || service.lockRefreshingCount == 0) return;

            service.lockRefreshingCount--;
            if (service.lockRefreshingCount == 0) service.RefreshComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the selected objects of the designer in the grid.
        /// </summary>
        public void RefreshComponent()
        {
            if (PropertyGrid == null || Designer == null || IsRefreshingLocked) return;

            var selected = Designer.GetSelectedObjects();
            if (selected.Length == 1)
                PropertyGrid.SelectedObject = selected[0];
            else
                PropertyGrid.SelectedObjects = selected;
            // Mono's grid skips an object that it already shows: a component moved or resized shows its new values.
            RefreshProperties();
        }

        /// <summary>
        /// Shows the new values of the objects of the grid.
        /// </summary>
        public void RefreshProperties()
        {
            if (IsRefreshingLocked) return;
            PropertyGrid?.Grid.RefreshValues();
        }

        public override void Localize()
        {
            base.Localize();
            if (DockingItem != null) DockingItem.Text = displayValue ?? ServiceName;
        }

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            PropertyGrid = new StiReportPropertyGrid(designer, true, true)
            {
                Dock = DockStyle.Fill
            };
            PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
            DockingContainer.Controls.Add(PropertyGrid);

            RefreshComponent();
        }

        /// <summary>
        /// A value changed in the grid. The undo point must hold the value before the change, so
        /// the old value of a single selected object is put back while the point is saved.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if (Designer?.Report == null) return;

            var descriptor = e.ChangedItem?.PropertyDescriptor;
            var owner = e.ChangedItem?.Parent?.Value ?? PropertyGrid.SelectedObject;
            var name = StiLocalization.Get("FormDesigner", "ChangeProperty", false) ?? e.ChangedItem?.Label;
            if (descriptor != null && owner != null && !descriptor.IsReadOnly && e.ChangedItem.Parent?.GridItemType != GridItemType.Property)
            {
                var newValue = descriptor.GetValue(owner);
                try
                {
                    descriptor.SetValue(owner, e.OldValue);
                    Designer.UndoRedoSave(name);
                }
                finally
                {
                    descriptor.SetValue(owner, newValue);
                }
            }
            else
                Designer.UndoRedoSave(name);

            Designer.Report.IsModified = true;
            // A size or place typed in the grid docks the page again, as a resize by mouse does.
            Designer.Report.GetCurrentPage()?.DockToContainer();
            Designer.InvokeComponentsChanged();
            Designer.Refresh();
        }

        public override void Dispose()
        {
            if (PropertyGrid != null)
            {
                PropertyGrid.PropertyValueChanged -= PropertyGrid_PropertyValueChanged;
                DisposeComponent(PropertyGrid);
                PropertyGrid = null;
            }
            base.Dispose();
        }
        #endregion
    }
}
