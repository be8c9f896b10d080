/*
 * Provides a zoom toolbar whose slider and percentage label are kept in step with the designer's
 * zoom. Init builds the toolbar and, when ShowZoomSlider is on, places the label and slider either
 * on the dark status bar or on the toolbar itself. It then subscribes to RefreshDesigner. Slider
 * changes push value/100 to the designer, while a refresh pushes Zoom*100 back with lockZoom set,
 * so the round trip does not call SetZoom again. ShowZoomModes and ShowZoomSlider read and write
 * global designer options, so every instance shares them.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfZoomToolbarService : StiWpfToolbarService
    {

        #region Fields

        /// <summary>
        /// True only while OnRefreshDesigner writes the slider, so slider_ValueChanged then updates
        /// the label without setting the zoom again.
        /// </summary>
        private bool lockZoom;
        internal StiRibbonSliderV2 sliderZoom;
        private TextBlock labelZoom;

        #endregion

        #region Properties

        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("FormViewer", "Zoom");
            }
        }

        public override int Position
        {
            get
            {
                return 6;
            }
        }

        public override int DefaultDockLine
        {
            get
            {
                return 0;
            }
        }

        public override Dock DefaultDock
        {
            get
            {
                return Dock.Bottom;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowZoomModes
        {
            get
            {
                return StiOptions.Designer.Toolbars.ZoomToolbar.ShowZoomModes;
            }
            set
            {
                StiOptions.Designer.Toolbars.ZoomToolbar.ShowZoomModes = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowZoomSlider
        {
            get
            {
                return StiOptions.Designer.Toolbars.ZoomToolbar.ShowZoomSlider;
            }
            set
            {
                StiOptions.Designer.Toolbars.ZoomToolbar.ShowZoomSlider = value;
            }
        }

        #endregion

        #region Handlers

        private void OnRefreshDesigner(object sender, EventArgs e)
        {
            if (Designer.Report == null || sliderZoom == null) return;

            this.lockZoom = true;
            // The report stores zoom as a factor; for example, 1.25 shows as 125 on the slider.
            sliderZoom.Value = Designer.Report.Info.Zoom * 100;
            this.lockZoom = false;
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Double> e)
        {
            // The label updates even while locked. Math.Round uses banker's rounding, so 87.6
            // shows "88%" and 86.5 shows "86%".
            if (!lockZoom) StiActions.Zoom.SetZoom(Designer, sliderZoom.Value / 100);
            this.labelZoom.Text = Math.Round(sliderZoom.Value, 0).ToString() + "%";
        }
        #endregion

        #region Methods.Static

        public static StiWpfZoomToolbarService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Without a designer the global toolbar list is searched for the exact type, so subclasses
        /// are not matched. With a designer, OfType also matches subclasses. Either path returns
        /// null when none is found.
        /// </summary>
        public static StiWpfZoomToolbarService GetService(StiWpfDesignerControl designer)
        {
            if (designer == null)
                return StiWpfDesignerOptions.Toolbars.FirstOrDefault(c => c.GetType() == typeof(StiWpfZoomToolbarService)) as StiWpfZoomToolbarService;

            return designer.Services.GetServices(typeof(StiWpfToolbarService))
                .OfType<StiWpfZoomToolbarService>()
                .FirstOrDefault();
        }
        #endregion

        #region Methods
        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);

            CreateToolbar();

            // The dock position set here is Right, on the toolbar element itself, separate from
            // the DefaultDock of Bottom reported by the service.
            ToolBar.SetValue(DockPanel.DockProperty, Dock.Right);

            // The label and slider exist only when ShowZoomSlider is on; otherwise sliderZoom
            // stays null and OnRefreshDesigner skips it.
            if (ShowZoomSlider)
            {
                this.labelZoom = new TextBlock
                {
                    Width = 50,
                    Foreground = Brushes.White,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Text = "100%"
                };

                if (designer.IsStatusBarPresent)
                {
                    designer.statusBarDark.Items.Add(this.labelZoom);
                }
                else
                {
                    ToolBar.Items.Add(this.labelZoom);
                }

                // The slider spans 20% to 180% zoom and starts at 100, matching the label's
                // initial "100%".
                this.sliderZoom = new StiRibbonSliderV2
                {
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Value = 100,
                    Maximum = 180,
                    Minimum = 20,
                    LargeChange = 10,
                    SmallChange = 1
                };

                // The handler is attached after the initial value is set, so creating the slider
                // does not trigger SetZoom.
                this.sliderZoom.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slider_ValueChanged);

                if (designer.IsStatusBarPresent)
                {
                    this.sliderZoom.Margin = new System.Windows.Thickness(0, 0, 10, 0);
                    designer.statusBarDark.Items.Add(this.sliderZoom);
                }
                else
                {
                    ToolBar.Items.Add(this.sliderZoom);
                }
            }

            AddToolbarToDockSite();

            designer.RefreshDesigner += new EventHandler(OnRefreshDesigner);
        }

        public override void Dispose()
        {
            base.Dispose();
            // With the slider cleared, OnRefreshDesigner returns early on any later refresh.
            this.sliderZoom = null;
        }
        #endregion
    }
}
