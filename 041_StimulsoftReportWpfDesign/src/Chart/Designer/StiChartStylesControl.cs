/*
 * Draws a gallery of chart style previews and tracks which preview is selected. SetProperties must
 * be called before UpdateStyles to supply the working chart and the style list. UpdateStyles
 * renders each style through that one chart into a 170x170 bitmap, wraps it with the style name in
 * a bordered panel, then puts back the chart's Style and zoom. A control-level preview click
 * handler maps the clicked panel to its index, and SetSelectedItem highlights it and raises the
 * bubbling SelectionChanged event with that index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Chart.Design;

namespace Stimulsoft.Report.WpfDesign.Chart.Designer
{
    using StiChartStyle = Stimulsoft.Report.Chart.StiChartStyle;

    [DesignTimeVisible(false)]
    public partial class StiChartStylesControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Chart used only as a drawing surface; UpdateStyles changes its Style and report zoom for
        /// the length of the loop.
        /// </summary>
        private StiChart tmpChartStyle;
        private List<StiChartStyle> chartStyles;
        internal StiChartEditorWindow window;
        /// <summary>
        /// Highlighted panel; its parent Border is a child of wrapPanelStyles, which is how its
        /// index is found.
        /// </summary>
        private StackPanel selectedItem;
        #endregion

        #region Properties
        public int SelectedIndex
        {
            get
            {
                // Expects a selection to exist; gives -1 if the selected border is no longer in
                // the wrap panel.
                return this.wrapPanelStyles.Children.IndexOf(this.selectedItem.Parent as Border);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Stores both references, which UpdateStyles reads.
        /// </summary>
        internal void SetProperties(StiChart chartStyle, List<StiChartStyle> chartStyles)
        {
            this.chartStyles = chartStyles;
            this.tmpChartStyle = chartStyle;
        }

        private static Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
        {
            if (bmp == null) return null;

            var img = new Image();
            // The helper deletes the GDI bitmap handle it makes; the Bitmap is never disposed.

            img.Source = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
            return img;
        }

        internal void UpdateStyles()
        {
            // The selection is kept by position across the rebuild: if index 2 was selected, the
            // new third preview is highlighted again without raising the event.
            var selectedIndex = this.selectedItem == null ? -1 : this.wrapPanelStyles.Children.IndexOf(this.selectedItem.Parent as Border);
            var zoom = this.tmpChartStyle.Report.Info.Zoom;
            // Zoom is forced to 1 so previews draw at the fixed bitmap scale whatever the designer
            // zoom is; the old value is put back after the loop.
            this.tmpChartStyle.Report.Info.Zoom = 1f;

            this.wrapPanelStyles.Children.Clear();
            var oldStyle = this.tmpChartStyle.Style as StiChartStyle;

            foreach (var chartStyle in this.chartStyles)
            {
                // A clone of each style is assigned, so the objects in chartStyles are not
                // themselves set as the chart's style.
                this.tmpChartStyle.Style = chartStyle.Clone() as StiChartStyle;
                // Custom styles also carry the name of the report chart style they wrap.
                if (chartStyle is StiCustomStyle) this.tmpChartStyle.CustomStyleName = ((StiCustomStyle)chartStyle).CustomCore.ReportChartStyle.Name;
                this.tmpChartStyle.Core.ApplyStyle(this.tmpChartStyle.Style);

                var img = new Image();
                var pageRect = new System.Drawing.RectangleF(0, 0, 170, 170);
                var bmp = new System.Drawing.Bitmap(170, 170);
                var graph = System.Drawing.Graphics.FromImage(bmp);

                // The page rectangle matches the bitmap size, so the whole chart fills the
                // preview.
                this.tmpChartStyle.DrawChart(graph, pageRect, false, false);
                img = ConvertImageToWpfImage(bmp);
                img.Stretch = Stretch.None;
                img.Margin = new Thickness(4);

                var cname = new TextBlock
                {
                    Text = chartStyle.ServiceName,
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 4, 0, 4)
                };

                var panel = new StackPanel();
                panel.Children.Add(cname);
                panel.Children.Add(img);

                // Square corners for the Office 2013 theme, 3 px for the others.
                var corner = StiOptions.Wpf.CurrentTheme == StiOptions.Wpf.Themes.Office2013Theme ? 0 : 3;
                // The transparent 3 px border keeps room for the highlight colour, so selecting a
                // panel does not shift the layout.
                var panelBorder = new Border
                {
                    CornerRadius = new CornerRadius(corner),
                    BorderThickness = new Thickness(3),
                    BorderBrush = Brushes.Transparent,
                    Child = panel
                };

                this.wrapPanelStyles.Children.Add(panelBorder);
            }

            this.tmpChartStyle.Style = oldStyle;
            this.tmpChartStyle.Report.Info.Zoom = zoom;

            // With no earlier selection, the first preview is selected and the event is raised so
            // listeners learn the initial choice.
            if (selectedIndex != -1)
                this.SetSelectedItem(selectedIndex, false);
            else
                this.SetSelectedItem(0, true);
        }

        private void SetSelectedItem(int index, bool startEvent)
        {
            // An empty gallery leaves the selection as it was.
            if (this.wrapPanelStyles.Children.Count == 0) return;

            var border = this.wrapPanelStyles.Children[index] as Border;
            if (border == null) return;

            var panel = border.Child as StackPanel;

            // Clicking the current panel again changes nothing and raises no event.
            if (this.selectedItem == panel) return;

            if (this.selectedItem is StackPanel)
            {
                this.selectedItem.Background = Brushes.White;
                if (this.selectedItem.Parent is Border)
                    ((Border)this.selectedItem.Parent).BorderBrush = Brushes.Transparent;
            }

            // Theme brushes are looked up against the editor window, falling back to white and
            // gray.
            panel.Background = StiThemesHelper.GetBrush("ButtonBackgroundMouseOver", this.window, Brushes.White);
            ((Border)panel.Parent).BorderBrush = StiThemesHelper.GetBrush("ButtonBorderBrushMouseOver", this.window, Brushes.Gray);
            
            this.selectedItem = panel;

            if (startEvent)
            {
                // The index is passed as the event args' source, which handlers read.
                var newEventArgs = new RoutedEventArgs(StiChartStylesControl.SelectionChangedEvents, index);
                this.RaiseEvent(newEventArgs);
            }
        }
        #endregion

        #region Events
        private void panel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The click can land on the name TextBlock, the Image or the panel itself; one step up
            // the parent chain reaches the panel. A click on the border itself finds no panel and
            // is ignored.
            var element = e.OriginalSource as FrameworkElement;
            StackPanel panel = null;
            if (element is StackPanel)
                panel = element as StackPanel;
            else if (element != null)
                panel = element.Parent as StackPanel;

            if (panel != null)
                SetSelectedItem(this.wrapPanelStyles.Children.IndexOf(panel.Parent as Border), true);
        }

        public event RoutedEventHandler SelectionChanged
        {
            add
            {
                this.AddHandler(StiChartStylesControl.SelectionChangedEvents, value);
            }

            remove
            {
                this.RemoveHandler(StiChartStylesControl.SelectionChangedEvents, value);
            }
        }

        public static readonly RoutedEvent SelectionChangedEvents = EventManager.RegisterRoutedEvent("SelectionChanged",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiChartStylesControl));
        #endregion

        #region Methods
        public StiChartStylesControl()
        {
            this.InitializeComponent();
            // In the XAML designer no click handling is wired.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // A preview handler on the control sees clicks before the child elements do.
            this.AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(this.panel_PreviewMouseLeftButtonDown));                
        }
        #endregion
    }
}
