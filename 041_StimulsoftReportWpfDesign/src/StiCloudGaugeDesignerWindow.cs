/*
 * A WPF dialog that edits a cloned gauge and, on OK, puts the clone into the original gauge's
 * parent collection in its place. The constructor makes the working copy and hosts a secondary
 * property grid. On first activation the window shows either a type picker (when the original has
 * no scales) or the gauge editor. Picking a type replaces the working copy with a clone of the
 * chosen template. The styles page is built lazily when its tab is first selected, and Cancel
 * closes the window without touching the original.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Controls.Wpf.ControlsV3;

#pragma warning disable CA1416 // Suppress WPF code analysis warnings

// ReSharper disable once CheckNamespace
namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiCloudGaugeDesignerWindow.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiCloudGaugeDesignerWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Properties

        internal Stimulsoft.Report.Gauge.StiGauge OriginalGauge;
        internal Stimulsoft.Report.Gauge.StiGauge Gauge;

        internal StiPropertyGrid PropertyGrid { get; }
        internal StiCloudGaugeControl GaugeControl;
        StiCloudGaugeTypesControl typesControl;
        StiCloudGaugeStylesControl stylesControl;

        #endregion

        public StiCloudGaugeDesignerWindow(Stimulsoft.Report.Gauge.StiGauge gauge)
        {
            InitializeComponent();

            // When hosted in a XAML designer, construction stops here, so the property grid, help
            // link and gauge fields stay unset.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            this.PropertyGrid = new StiPropertyGrid(gauge.Report.Designer.DesignerControl as StiWpfDesignerControl) { IsMainPropertyGrid = false };
            this.propertyGridPresenter.Content = this.PropertyGrid;
            this.HelpUrl = StiHelpProvider.Designer.GaugeEditor;
            // Edits go to this clone, so the original gauge is unchanged until OK replaces it.
            this.Gauge = gauge.Clone() as Stimulsoft.Report.Gauge.StiGauge;
            this.OriginalGauge = gauge;

            Localize();
        }

        #region Methods

        private void WindowActivated(object sender, System.EventArgs e)
        {
            // The handler unsubscribes itself, so this setup happens only on the first activation.
            this.Activated -= new System.EventHandler(WindowActivated);

            // The choice depends on the original, not the clone. An original with no scales gets
            // the type picker, and the editor waits for a selection.
            if (this.OriginalGauge.Scales.Count == 0)
            {
                this.typesControl = new StiCloudGaugeTypesControl(this.Gauge);
                this.typesControl.SelectionChanged += new System.EventHandler(TypesControl_SelectionChanged);
                this.pageGaugePanel.Children.Add(this.typesControl);
                return;
            }

            // The gauge and styles pages are enabled only on the paths that also create a gauge
            // control.
            this.pageGauge.IsEnabled = this.pageStyles.IsEnabled = true;
            this.GaugeControl = new StiCloudGaugeControl(this);
            this.pageGaugePanel.Children.Insert(0, this.GaugeControl);
        }

        private void TypesControl_SelectionChanged(object sender, System.EventArgs e)
        {
            this.typesControl.IsEnabled = false;
            this.typesControl.SelectionChanged -= new System.EventHandler(TypesControl_SelectionChanged);
            this.pageGaugePanel.Children.Remove(this.typesControl);
            this.typesControl = null;
            // The chosen item's Tag holds a template gauge. Cloning it leaves the template intact
            // and discards the clone made in the constructor.
            this.Gauge = ((sender as StiItemRadioButton).Tag as Stimulsoft.Report.Gauge.StiGauge).Clone() as Stimulsoft.Report.Gauge.StiGauge;
            this.GaugeControl = new StiCloudGaugeControl(this);
            this.pageGaugePanel.Children.Insert(0, this.GaugeControl);
            this.pageGauge.IsEnabled = this.pageStyles.IsEnabled = true;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Replacing at the same index keeps the edited gauge in the original's position. This
            // requires the original to still be in its parent's Components.
            var index = this.OriginalGauge.Parent.Components.IndexOf(this.OriginalGauge);
            this.OriginalGauge.Parent.Components[index] = this.Gauge;
            this.Gauge.Select();
            // Setting DialogResult closes a window shown as a dialog and reports acceptance to the
            // caller.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult leaves the original gauge in place and discards
            // the working copy.
            this.Close();
        }

        private void TabControl_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (this.pageGauge.IsSelected)
            {
                // GaugeControl stays null while the type picker is still showing.
                if (this.GaugeControl != null)
                    this.GaugeControl.CheckStatePropertyGrid();
            }
            else if(this.pageStyles.IsSelected)
            {
                // The styles control is created on the first visit to its tab. Later visits
                // rebuild its styles so they reflect edits made since.
                if (this.stylesControl == null)
                {
                    this.stylesControl = new StiCloudGaugeStylesControl(this);
                    this.pageStyles.Content = this.stylesControl;
                }
                else
                {
                    this.stylesControl.BuildStyles(true);
                }
                this.stylesControl.CheckPropertyGridValue();
            }
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("Gauge", "GaugeEditorForm");
            this.pageGauge.Header = StiLocalization.Get("Components", "StiGauge");
            this.pageStyles.Header = StiLocalization.Get("PropertyMain", "Styles");
            // Ampersands are removed from the localized button text.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        #endregion
    }
}
#pragma warning restore CA1416
