/*
 * Shows a clickable preview for each gauge style and applies the chosen style to the gauge being
 * edited in the cloud gauge designer. The constructor takes the gauge, property grid and designer
 * from the owning window and builds the first style list; the buttons are created once the control
 * has loaded. Hovering over a button applies that style to the real gauge at once, and the
 * previous style is kept in lastChartStyle. Leaving the button starts a short timer that restores
 * that style, unless another button is entered or one is checked first. Checking a button keeps
 * its style.
 */
#region Usings
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Gauge;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using TextBlock = System.Windows.Controls.TextBlock;
using Stimulsoft.Controls.Wpf.ControlsV3;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiCloudGaugeStylesControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudGaugeStylesControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning designer window, used to redraw its main gauge panel and to reach the original
        /// report's designer control.
        /// </summary>
        private StiCloudGaugeDesignerWindow cloudGaugeDesigner;
        private StiGauge gauge;
        private StiPropertyGrid propertyGrid;

        /// <summary>
        /// Cached second list: report gauge styles plus enabled style services other than XF25–27.
        /// GetGaugeStyles fills it on first use, and it is set back to null after the style
        /// designer runs.
        /// </summary>
        private List<StiGaugeStyleXF> gaugeStyles;
        /// <summary>
        /// First list shown: one wrapper for each gauge style in the report, followed by XF25, XF26
        /// and XF27, in that order.
        /// </summary>
        private List<StiGaugeStyleXF> gaugeStyle2013;

        /// <summary>
        /// Gauge style saved before the first hover preview. The timer restores it, and it is null
        /// when no preview is pending.
        /// </summary>
        private IStiGaugeStyle lastChartStyle;
        /// <summary>
        /// Delays the restore after the mouse leaves a button, so moving straight to the next
        /// button does not flash the saved style in between.
        /// </summary>
        private DispatcherTimer styleTimer;
        #endregion

        #region Methods
        public StiCloudGaugeStylesControl(StiCloudGaugeDesignerWindow cloudGaugeDesigner)
        {
            InitializeComponent();

            // In the visual designer there is no owning window, so no setup is done.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.cloudGaugeDesigner = cloudGaugeDesigner;
            this.gauge = cloudGaugeDesigner.Gauge;
            this.propertyGrid = cloudGaugeDesigner.PropertyGrid;

            this.styleTimer = new DispatcherTimer();
            // 70 ms is the window in which entering another button, which stops the timer, cancels
            // the restore.
            this.styleTimer.Interval = TimeSpan.FromMilliseconds(70);
            this.styleTimer.Tick += this.styleTimerTick;

            this.gaugeStyle2013 = new List<StiGaugeStyleXF>();
            this.FillDefaultStyles();

            this.gaugePanel.Gauge = gauge;
            // The buttons need the control in the tree, so they are built on the first Loaded
            // event and not here.
            this.Loaded += this.ThisLoaded;

            this.Localize();
        }

        private void Localize()
        {
            buttonAddGaugeStyle.Content = StiLocalization.Get("FormStyleDesigner", "title");
        }

        private void FillDefaultStyles()
        {
            // Cleared first so that running this again after the style designer does not leave
            // duplicate entries.
            gaugeStyle2013.Clear();

            var ss = gauge.Report.Styles;

            foreach (StiBaseStyle baseStyle in ss)
            {
                if (baseStyle is StiGaugeStyle)
                {
                    var customGaugeStyle = new StiCustomGaugeStyle((StiGaugeStyle)baseStyle);
                    gaugeStyle2013.Add(customGaugeStyle);
                }
            }

            gaugeStyle2013.Add(new StiGaugeStyleXF25());
            gaugeStyle2013.Add(new StiGaugeStyleXF26());
            gaugeStyle2013.Add(new StiGaugeStyleXF27());
        }

        private List<StiGaugeStyleXF> GetGaugeStyles()
        {
            // Built only once. Setting the field to null forces a rebuild that picks up report
            // styles added since.
            if (this.gaugeStyles == null)
            {
                this.gaugeStyles = new List<StiGaugeStyleXF>();


                var ss = gauge.Report.Styles;

                foreach (StiBaseStyle baseStyle in ss)
                {
                    if (baseStyle is StiGaugeStyle)
                    {
                        var customGaugeStyle = new StiCustomGaugeStyle((StiGaugeStyle)baseStyle);
                        gaugeStyles.Add(customGaugeStyle);
                    }
                }

                foreach (var style in StiOptions.Services.GaugeStyles.Where(s => s.ServiceEnabled))
                {
                    // These three are already in the first list, so they are skipped here to avoid
                    // showing them twice.
                    if (style is StiGaugeStyleXF27 || style is StiGaugeStyleXF26 || style is StiGaugeStyleXF25)
                        continue;

                    gaugeStyles.Add(style);
                }
            }

            return gaugeStyles;
        }

        private void CleanButtonPanel()
        {
            // Fewer than two children cannot include the separator and "more" pair, so there is
            // nothing to unhook.
            if (panelStyles.Children.Count < 2)
                return;

            // When the next-to-last child is the separator, the last two children are the
            // separator and the "more" button. They are removed first, so the loop below sees only
            // style buttons.
            if (panelStyles.Children[panelStyles.Children.Count - 2] is StiHorizontalSeparator)
            {
                panelStyles.Children.RemoveAt(panelStyles.Children.Count - 1);
                panelStyles.Children.RemoveAt(panelStyles.Children.Count - 1);
            }

            // Handlers are removed before the children are cleared, so old buttons do not keep
            // references to this control.
            foreach (StiItemRadioButton button in panelStyles.Children)
            {
                button.MouseEnter -= new MouseEventHandler(this.buttonStyleMouseEnter);
                button.MouseLeave -= new MouseEventHandler(this.buttonStyleMouseLeave);
                button.Checked -= new RoutedEventHandler(this.buttonStylesChecked);
            }

            panelStyles.Children.Clear();
        }

        /// <summary>
        /// The preview clones the gauge passed in as a parameter and applies the style to it. The
        /// button's Tag holds the original style object, which the hover and check handlers clone
        /// again before use.
        /// </summary>
        private StiItemRadioButton CreateButton(StiGauge gauge, StiGaugeStyleXF style)
        {
            var tempGauge = gauge.Clone() as StiGauge;
            tempGauge.Style = style.Clone() as StiGaugeStyleXF;
            tempGauge.ApplyStyle(tempGauge.Style);

            var panel = new StiGaugePanelControl
            {
                Width = 176,
                Height = 176,
                Gauge = tempGauge,
                Margin = new Thickness(4)
            };

            // Create the label
            var txt = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            txt.SetValue(Grid.RowProperty, 1);
            
            // Report-based styles are labelled with their report style name, and built-in ones
            // with their service name.
            if (style is StiCustomGaugeStyle)
                txt.Text = ((StiCustomGaugeStyle)style).Core.ReportStyleName;

            else
                txt.Text = style.ServiceName;

            var content = new Grid();
            content.RowDefinitions.Add(new RowDefinition());
            // The preview fills the first row, and the label sits in a fixed 16-pixel row under
            // it.
            content.RowDefinitions.Add(new RowDefinition { Height = new GridLength(16) });
            content.Children.Add(panel);
            content.Children.Add(txt);

            var button = new StiItemRadioButton
            {
                HorizontalContentAlignment = HorizontalAlignment.Center,
                Width = 180,
                Content = content,
                Tag = style
            };

            return button;
        }

        /// <summary>
        /// With showAll true, the default, both lists are always shown. With false, the second list
        /// is added only when the current style matches nothing in the first list; otherwise a
        /// "more styles" button is shown in its place.
        /// </summary>
        internal void BuildStyles(bool showAll = true)
        {
            CleanButtonPanel();

            progress.IsActive = true;

            // A single working clone is restyled for each entry and passed to CreateButton, which
            // clones it again, so the real gauge is never changed here.
            var tempGauge = this.gauge.Clone() as StiGauge;
            tempGauge.ApplyStyle(tempGauge.Style);


            var isChecked = false;

            var styleTempList = gaugeStyle2013;

            foreach (var style in styleTempList)
            {
                tempGauge.Style = style.Clone() as StiGaugeStyleXF;

                tempGauge.ApplyStyle(tempGauge.Style);

                var button = this.CreateButton(tempGauge, style);

                // Only the first style that compares equal to the gauge's current style is
                // checked. Later matches in either list stay unchecked.
                if (!isChecked && this.gauge.Style != null && style != null && this.gauge.Style.CompareGaugeStyle(style))
                {
                    button.IsChecked = true;
                    isChecked = true;
                }

                button.MouseEnter += new MouseEventHandler(this.buttonStyleMouseEnter);
                button.MouseLeave += new MouseEventHandler(this.buttonStyleMouseLeave);
                button.Checked += new RoutedEventHandler(this.buttonStylesChecked);

                this.panelStyles.Children.Add(button);
            }


            if (showAll)
            {
                // Resetting the flag makes the second list appear and lets one of its buttons be
                // checked, even if the first list already had a match.
                isChecked = false;
            }

            if (!isChecked)
            {
                styleTempList = this.GetGaugeStyles();

                foreach (var style in styleTempList)
                {
                    tempGauge.Style = style.Clone() as StiGaugeStyleXF;
                    // For a report-based style, the report style name is also copied into the
                    // clone before the style is applied.
                    if (style is StiCustomGaugeStyle customStyle)
                    {
                        tempGauge.CustomStyleName = customStyle.CustomCore.ReportGaugeStyle.Name;
                    }

                    tempGauge.ApplyStyle(tempGauge.Style);

                    var button = this.CreateButton(tempGauge, style);

                    if (!isChecked && this.gauge.Style != null && style != null && this.gauge.Style.CompareGaugeStyle(style))
                    {
                        button.IsChecked = true;
                        isChecked = true;
                    }

                    button.MouseEnter += new MouseEventHandler(this.buttonStyleMouseEnter);
                    button.MouseLeave += new MouseEventHandler(this.buttonStyleMouseLeave);
                    button.Checked += new RoutedEventHandler(this.buttonStylesChecked);

                    this.panelStyles.Children.Add(button);
                }
            }
            else
            {
                // The separator is added before this button. CleanButtonPanel and buttonMoreClick
                // both rely on these two being the last two children.
                var buttonMore = new StiButton
                {
                    Width = 180,
                    Content = StiLocalization.Get("FormStyleDesigner", "MoreStyles")
                };
                buttonMore.Click += this.buttonMoreClick;
                var moreSeparator = new StiHorizontalSeparator
                {
                    Width = 180,
                    Margin = new Thickness(0, 4, 0, 10)
                };

                this.panelStyles.Children.Add(moreSeparator);
                this.panelStyles.Children.Add(buttonMore);
            }

            progress.IsActive = false;
        }

        private void buttonMoreClick(object sender, RoutedEventArgs e)
        {
            // Removes the "more" button and then the separator, which are the last two children,
            // before adding the second list.
            this.panelStyles.Children.RemoveAt(this.panelStyles.Children.Count - 1);
            this.panelStyles.Children.RemoveAt(this.panelStyles.Children.Count - 1);

            var tempGauge = this.gauge.Clone() as StiGauge;
            tempGauge.ApplyStyle(tempGauge.Style);
            var styleTempList = this.GetGaugeStyles();

            foreach (var style in styleTempList)
            {
                tempGauge.Style = style.Clone() as StiGaugeStyleXF;
                if (style is StiCustomGaugeStyle customStyle)
                {
                    tempGauge.CustomStyleName = customStyle.CustomCore.ReportGaugeStyle.Name;
                }

                tempGauge.ApplyStyle(tempGauge.Style);

                var button = this.CreateButton(tempGauge, style);

                // Buttons added here are not compared with the current style, so none of them
                // start checked.
                button.MouseEnter += new MouseEventHandler(this.buttonStyleMouseEnter);
                button.MouseLeave += new MouseEventHandler(this.buttonStyleMouseLeave);
                button.Checked += new RoutedEventHandler(this.buttonStylesChecked);

                this.panelStyles.Children.Add(button);
            }
        }

        internal void CheckPropertyGridValue()
        {
            // Clearing the selection leaves the property grid with no object to show.
            this.propertyGrid.SelectedObjects = null;
        }

        private void styleTimerTick(object sender, EventArgs e)
        {
            // One-shot timer: it is stopped first so each mouse leave restores the style at most
            // once.
            this.styleTimer.Stop();

            if (this.lastChartStyle != null)
            {
                var style = (StiGaugeStyleXF)this.lastChartStyle;
                // Cleared before the restore, so the next hover saves a fresh baseline.
                this.lastChartStyle = null;

                this.gauge.Style = style;
                if (style is StiCustomGaugeStyle customStyle && customStyle.CustomCore.ReportGaugeStyle != null)
                {
                    this.gauge.CustomStyleName = customStyle.CustomCore.ReportGaugeStyle.Name;
                }

                this.gauge.ApplyStyle(this.gauge.Style);
                // Both this control's panel and the designer's main gauge panel show the same
                // gauge object, so both are redrawn.
                this.gaugePanel.InvalidateVisual();
                this.cloudGaugeDesigner.GaugeControl.gaugePanel.InvalidateVisual();
            }
        }

        private void buttonStyleMouseLeave(object sender, MouseEventArgs e)
        {
            this.styleTimer.Stop();
            // Stop followed by Start restarts the full 70 ms interval, even if the timer was
            // already running.
            this.styleTimer.Start();
        }

        private void buttonStyleMouseEnter(object sender, MouseEventArgs e)
        {
            this.styleTimer.Stop();
            var button = (StiItemRadioButton)sender;

            // Only the first hover in a sequence saves the style. Moving from button to button
            // keeps the style the gauge had before any preview, not an earlier preview.
            if (this.lastChartStyle == null)
                this.lastChartStyle = this.gauge.Style;

            // The style kept in Tag is cloned, so each preview works on its own copy and the list
            // entry is not changed.
            var style = ((StiGaugeStyleXF)button.Tag).Clone() as StiGaugeStyleXF;
            this.gauge.Style = style;
            if (style is StiCustomGaugeStyle customStyle)
            {
                this.gauge.CustomStyleName = customStyle.CustomCore.ReportGaugeStyle.Name;
            }

            this.gauge.ApplyStyle(this.gauge.Style);
            this.gaugePanel.InvalidateVisual();
            this.cloudGaugeDesigner.GaugeControl.gaugePanel.InvalidateVisual();
        }

        private void buttonStylesChecked(object sender, RoutedEventArgs e)
        {
            this.styleTimer.Stop();
            // Clearing the saved style stops a pending or later tick from undoing the chosen
            // style.
            this.lastChartStyle = null;

            var button = (StiItemRadioButton)sender;

            var style = ((StiGaugeStyleXF)button.Tag).Clone() as StiGaugeStyleXF;
            this.gauge.Style = style;
            if (this.gauge.Style is StiCustomGaugeStyle customStyle)
            {
                this.gauge.CustomStyleName = customStyle.CustomCore.ReportGaugeStyle.Name;
            }

            this.gauge.ApplyStyle(this.gauge.Style);
            this.gaugePanel.InvalidateVisual();
            this.cloudGaugeDesigner.GaugeControl.gaugePanel.InvalidateVisual();
        }

        private void buttonAddGaugetStyleClick(object sender, RoutedEventArgs e)
        {
            var designerControl = (StiWpfDesignerControl)cloudGaugeDesigner.OriginalGauge.Report.Designer.DesignerControl;
            // Opens the style designer for the original report. Afterwards both lists are rebuilt,
            // so new or changed report gauge styles appear.
            StiActions.Style.InvokeStyleDesigner(designerControl);

            this.gaugeStyles = null;
            this.FillDefaultStyles();
            this.CleanButtonPanel();
            this.BuildStyles();
        }

        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.ThisLoaded;
            // The handler is removed first, so the buttons are built only on the first load.
            this.BuildStyles();
        }
        #endregion
    }
}
