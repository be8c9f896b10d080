#region Using directives

using System.Windows;
using System.Windows.Controls;

#endregion

namespace ObtaFen.Toolbars
{
    /// <summary>
    /// The zoom of the status bar: a slider in percent (10 to 1000, as the designer's zoom limits) at the
    /// right of the footer; moving it sets the designer's zoom, and a zoom set elsewhere (the page view's
    /// Ctrl+wheel, the ribbon) moves it.
    /// </summary>
    public sealed class StiCloudZoomToolbarService : StiCloudToolbarService
    {
        #region Properties
        public Slider SliderZoom { get; private set; }
        #endregion

        #region Methods
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            this.SliderZoom = new Slider
            {
                Minimum = 10,
                Maximum = 1000,
                Width = 120,
                Margin = new Thickness(4, 0, 4, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Value = designer.Report != null ? designer.Report.Info.Zoom * 100 : 100
            };
            this.SliderZoom.ValueChanged += OnSliderZoomValueChanged;
            designer.ZoomChanged += OnDesignerZoomChanged;

            DockPanel.SetDock(this.SliderZoom, Dock.Right);
            designer.panelFooter.Children.Add(this.SliderZoom);
        }

        private void OnSliderZoomValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.Designer.Report != null && this.Designer.Report.Info.Zoom * 100 != e.NewValue)
                this.Designer.SetZoom(e.NewValue / 100);
        }

        private void OnDesignerZoomChanged(object sender, System.EventArgs e)
        {
            if (this.Designer.Report != null)
                this.SliderZoom.Value = this.Designer.Report.Info.Zoom * 100;
        }

        public override void Dispose()
        {
            if (this.Designer != null)
                this.Designer.ZoomChanged -= OnDesignerZoomChanged;
            base.Dispose();
        }
        #endregion
    }
}
