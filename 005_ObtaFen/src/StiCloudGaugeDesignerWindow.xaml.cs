/*
 * A WPF dialog that edits a cloned copy of a report gauge and, on OK, swaps that copy into the
 * original gauge's slot in its parent's component list. The constructor locks the designer's
 * panels and marks the shared property grid as non-main, and the Closed handler reverses both
 * steps. On load, a gauge with no scales gets a type picker first: choosing a template replaces
 * the working copy and creates the editing control. While the window is open, every property-grid
 * value change rebuilds that editing control.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen
{
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudGaugeDesignerWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// The state returned by Lock in the constructor, handed back to Unlock when the window
        /// closes.
        /// </summary>
        StiPanelsState windowState;
        /// <summary>
        /// The gauge that sits in the report; it is only read until OK replaces it in its parent.
        /// </summary>
        internal StiGauge OriginalGauge;
        /// <summary>
        /// The working copy that is edited; Cancel or Escape discard it and leave OriginalGauge as
        /// it was.
        /// </summary>
        internal StiGauge Gauge;
        internal StiCloudGaugeControl GaugeControl;
        StiCloudGaugeTypesControl typesControl;
        StiCloudGaugeStylesControl stylesControl;
        StiDesignerControl designerControl;
        bool resDialogResult;
        #endregion

        #region Properties
        public StiDesignerControl DesignerControl => designerControl;

        public bool ResDialogResult
        {
            // Setting a value also closes the window, so assigning true is how OK ends the dialog;
            // Cancel and Escape close without it and leave the result false.
            get
            {
                return resDialogResult;
            }
            set
            {
                this.resDialogResult = value;
                Close();
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            Title = StiLocalization.Get("Gauge", "GaugeEditorForm");

            pageGauge.Header = StiLocalization.Get("Components", "StiGauge");
            pageStyles.Header = StiLocalization.Get("PropertyMain", "Styles");

            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself so the setup runs only on the first Loaded event.
            e.Handled = true;
            Loaded -= OnLoaded;

            // A gauge without scales is treated as new, so the pages are enabled only after a type
            // is picked in TypesControl_SelectionChanged.
            if (OriginalGauge.Scales.Count == 0)
            {
                this.typesControl = new StiCloudGaugeTypesControl(this.Gauge);
                this.typesControl.SelectionChanged += TypesControl_SelectionChanged;
                this.pageGaugePanel.Children.Add(this.typesControl);
            }
            else
            {
                pageGauge.IsEnabled = pageStyles.IsEnabled = true;

                this.GaugeControl = new StiCloudGaugeControl(this, this.DesignerControl.PropertiesPanelService.propertyGridShell);
                this.pageGaugePanel.Children.Insert(0, GaugeControl);
            }

            // Clearing the selection first means the grid shows nothing from the main designer;
            // the ValueChanged subscription is undone in StiWindow_Closed.
            this.DesignerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;
            this.DesignerControl.PropertiesPanelService.propertyGridShell.ValueChanged += propertyGridChangeValue;
        }
        
        private void StiWindow_Closed(object sender, EventArgs e)
        {
            // This undoes the constructor's changes to the shared property grid and designer, in
            // reverse order, whichever way the window closed.
            this.DesignerControl.PropertiesPanelService.propertyGridShell.ValueChanged -= propertyGridChangeValue;
            this.DesignerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = true;
            this.designerControl.Unlock(this.windowState);
        }

        private void OnWndKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void propertyGridChangeValue(object sender, ObtaFen.PropertyGrid.PropertyGridValueArgs e)
        {
            // GaugeControl is still null while the type picker is shown, so edits made then
            // trigger no rebuild.
            if (this.GaugeControl != null)
            {
                this.GaugeControl.Build();
            }
        }

        private void TypesControl_SelectionChanged(object sender, EventArgs e)
        {
            // The picker is used once: it is unsubscribed, disabled and removed before the editor
            // replaces it.
            this.typesControl.SelectionChanged -= TypesControl_SelectionChanged;
            this.typesControl.IsEnabled = false;
            this.pageGaugePanel.Children.Remove(this.typesControl);
            this.typesControl = null;

            // The chosen button's Tag holds a template gauge. The working copy becomes a clone of
            // it, so the template itself is never edited and the clone made in the constructor is
            // dropped.
            this.Gauge = ((StiGauge)((CloudRadioButton)sender).Tag).Clone() as StiGauge;

            this.GaugeControl = new StiCloudGaugeControl(this, this.DesignerControl.PropertiesPanelService.propertyGridShell);
            this.pageGaugePanel.Children.Insert(0, GaugeControl);

            this.pageGauge.IsEnabled = true;
            this.pageStyles.IsEnabled = true;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Putting the edited gauge at the original's index keeps its position in the parent's
            // component order.
            var index = OriginalGauge.Parent.Components.IndexOf(OriginalGauge);
            OriginalGauge.Parent.Components[index] = this.Gauge;
            this.Gauge.Select();
            // The property setter also closes the window.
            this.ResDialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        void TabControl_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (pageGauge.IsChecked == true)
            {
                if (this.GaugeControl != null)
                {
                    this.GaugeControl.CheckStatePropertyGrid();
                }
            }
            else if (pageStyles.IsChecked == true)
            {
                // The styles control is created on the first visit to the tab; later visits
                // rebuild its styles for the current gauge.
                if (this.stylesControl == null)
                {
                    this.stylesControl = new StiCloudGaugeStylesControl(this);
                    this.pageStyles.Body = this.stylesControl;
                }
                else
                    this.stylesControl.BuildStyles(true);

                this.stylesControl.CheckPropertyGridValue();
            }
        }
        #endregion

        #region Constructor
        public StiCloudGaugeDesignerWindow(StiDesignerControl designerControl, StiGauge gauge)
        {
            InitializeComponent();
            // In the visual designer the constructor stops here, so no gauge is cloned and the
            // designer is not locked.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.designerControl = designerControl;
            this.HelpUrl = "server-manual/index.html?reports_designer_gauge_editor.htm";

            this.Gauge = gauge.Clone() as StiGauge;
            this.OriginalGauge = gauge;
            
            // The returned state must be kept so Unlock can restore the panels on close.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);

            this.designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = false;
            Localize();
        }
        #endregion
    }
}
