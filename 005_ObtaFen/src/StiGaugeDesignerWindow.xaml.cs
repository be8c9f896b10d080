/*
 * Runs an editing session for one gauge. The constructor snapshots the gauge by cloning it, locks
 * the designer's panels and takes over its property grid. The first Loaded event builds the gauge
 * editing control and starts listening for property changes, and each change rebuilds that control
 * and redraws the designer. On close the grid and panels are handed back, and unless OK set
 * ResDialogResult the snapshot replaces the edited gauge in its parent.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base;
using ObtaFen.Designer;
using ObtaFen.Helpers;
using ObtaFen.PropertyGrid;
using Stimulsoft.Report.Gauge;

namespace ObtaFen
{
    [DesignTimeVisible(false)]
    public sealed partial class StiGaugeDesignerWindow : StiWpfInplaceToolWindow
    {
        #region Fields
        /// <summary>
        /// Panel state returned by Lock in the constructor; it is handed back to Unlock when the
        /// window closes.
        /// </summary>
        private StiPanelsState windowState;
        private StiGauge gauge;
        /// <summary>
        /// Copy of the gauge taken before any edits; it is put back in place of the edited gauge
        /// when the window closes without OK.
        /// </summary>
        private StiGauge cloneGauge;
        private StiGaugeControl gaugeControl;
        #endregion

        #region Properties
        public StiDesignerControl DesignerControl { get; }

        /// <summary>
        /// Window DialogResult flag
        /// </summary>
        public bool ResDialogResult { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Localize the form content
        /// </summary>
        public override void Localize()
        {
            LocalizeInternal();
        }

        private void LocalizeInternal()
        {
            Title = StiLocalization.Get("Gauge", "GaugeEditorForm");
            // WPF button content does not treat an ampersand as an access-key marker, so it is
            // stripped from the localized captions instead of being shown literally.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        public void RefreshElementView()
        {
            DesignerControl?.Refresh();
            DesignerControl.SimpleRedraw();
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Unsubscribing makes the setup below run only on the first load, so a later load
            // cannot insert a second gauge control or subscribe to ValueChanged twice.
            Loaded -= This_Loaded;

            gaugeControl?.CheckStatePropertyGrid();

            gaugeControl = new StiGaugeControl(this, gauge, DesignerControl.PropertiesPanelService.PropertyGridShell);
            pageGaugePanel.Children.Insert(0, gaugeControl);

            // The shared property grid loses the designer's previous selection; the ValueChanged
            // subscription added here is removed again in This_Closed.
            DesignerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
            DesignerControl.PropertiesPanelService.PropertyGridShell.ValueChanged += PropertyGrid_ChangeValue;
        }

        private void This_Closed(object sender, System.EventArgs e)
        {
            DesignerControl.PropertiesPanelService.PropertyGridShell.ValueChanged -= PropertyGrid_ChangeValue;
            DesignerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;
            DesignerControl.Unlock(this.windowState);

            // Any close without OK, including Cancel, Escape or the window's close box, swaps the
            // snapshot taken in the constructor back into the parent at the gauge's index, so the
            // edits made in this dialog are discarded.
            if (!ResDialogResult)
            {
                // IndexOf needs the gauge to still be a child of its parent; the clone takes the
                // same index so the component order is kept, and it is then selected and swapped
                // into the designer's view.
                int i = gauge.Parent.Components.IndexOf(gauge);
                gauge.Parent.Components[i] = cloneGauge;
                cloneGauge.Select();
                DesignerControl.SimpleReplaceAndRedraw(gauge, cloneGauge);
            }
        }

        public StiGaugeDesignerWindow(StiDesignerControl designerControl, StiGauge gauge)
        {
            InitializeComponent();

            // In the XAML designer only the markup is built, with no clone, lock or property-grid
            // change.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            DesignerControl = designerControl;
            this.Icon = StiDesignerIconHelper.Get();

            // The snapshot is taken before the window can edit anything, so closing without OK
            // returns the gauge as it was when the window opened.
            cloneGauge = ((StiService)gauge).Clone() as StiGauge;
            this.gauge = gauge;
            windowState = DesignerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            // Marks the property grid as not the main one while this window uses it; This_Closed
            // sets it back to true.
            DesignerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            LocalizeInternal();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without setting ResDialogResult, so it behaves like Cancel and the
            // snapshot is restored.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void PropertyGrid_ChangeValue(object sender, PropertyGridValueArgs e)
        {
            // Each edit in the property grid rebuilds the gauge control so its preview follows the
            // new values, then the designer surface is refreshed and redrawn.
            gaugeControl?.Build();
            RefreshElementView();
        }
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Set before Close so that This_Closed sees it and keeps the edited gauge instead of
            // restoring the snapshot.
            ResDialogResult = true;
            Close();
        }
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            Close();
        }
        #endregion
    }
}
