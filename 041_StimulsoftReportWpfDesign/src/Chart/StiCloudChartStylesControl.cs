/*
 * Shows a gallery of chart-style previews as radio buttons. The Office 2015 styles come first,
 * followed by a button that appends the remaining styles when clicked. SetProperties supplies the
 * chart and the style list before UpdateStylesAsync runs. For each preview a clone of the style is
 * put on the chart and drawn at 170×170; the chart's original style and zoom are saved before each
 * batch and restored after it. Checking a button raises SelectionChanged with the style stored in
 * its Tag. When AllowDoubleClick is set, a double-click calls the wizard window's next-step
 * handler.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using System;
using System.Collections.Generic;
using System.Linq;
using WpfSystem = System.Windows;
using WpfMedia = System.Windows.Media;
using WpfAnimation = System.Windows.Media.Animation;
using WpfInput = System.Windows.Input;
using WpfInterop = System.Windows.Interop;
using WpfControls = System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Chart;

using StiChartStyle = Stimulsoft.Report.Chart.StiChartStyle;

/// <summary>
/// Interaction logic for StiCloudChartStylesControl.xaml
/// </summary>
[System.ComponentModel.DesignTimeVisible(false)]
public sealed partial class StiCloudChartStylesControl : WpfControls.UserControl
{
    #region Fields
    private StiChart tmpChartStyle;
    /// <summary>
    /// Source list; its items are stored in button Tags and compared by reference with
    /// selectedStyle.
    /// </summary>
    List<StiChartStyle> chartStyles;
    /// <summary>
    /// Used only by the double-click handler; while it is null, a double-click does nothing.
    /// </summary>
    public StiCloudChartWizardWindow WizardWindow;

    /// <summary>
    /// Checked against each button's style by reference when the button is created, so it must be
    /// an instance taken from chartStyles.
    /// </summary>
    private StiChartStyle selectedStyle;
    #endregion

    #region Properties
    /// <summary>
    /// Read when each button is created, so a change affects only buttons added later.
    /// </summary>
    public bool AllowDoubleClick { get; set; }

    public StiChartStyle SelectedStyle
    {
        get
        {
            return this.selectedStyle;
        }
        set
        {
            this.selectedStyle = value;
        }
    }
    #endregion

    #region Events
    public event StiCloudSeriesStylesEventHandler SelectionChanged;
    #endregion

    public StiCloudChartStylesControl()
    {
        InitializeComponent();
    }

    internal void SetProperties(StiChart chartStyle, List<StiChartStyle> chartStyles)
    {
        this.chartStyles = chartStyles;
        this.tmpChartStyle = chartStyle;
    }

    /// <summary>
    /// No null check here: both callers pass a bitmap they have just created.
    /// </summary>
    private static WpfControls.Image ConvertImageToWpfImage(System.Drawing.Bitmap bmp)
    {
        var wpfImage = new WpfControls.Image();
        var bitmapSource = Stimulsoft.Controls.Wpf.Helpers.StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bmp);
        wpfImage.Source = bitmapSource;
        wpfImage.Loaded += StiFreezeHelper.FreezeImageLoaded;

        return wpfImage;
    }

    internal void UpdateStylesAsync()
    {
        // Legend and axes are hidden so the previews show only the series; they stay hidden on the
        // chart after the call.
        tmpChartStyle.Legend.Visible = false;
        var areaAxis = tmpChartStyle.Area as StiAxisArea;
        if (areaAxis != null)
        {
            areaAxis.XAxis.Visible = false;
            areaAxis.XTopAxis.Visible = false;
            areaAxis.YAxis.Visible = false;
            areaAxis.YRightAxis.Visible = false;
        }

        var zoom = tmpChartStyle.Report.Info.Zoom;
        tmpChartStyle.Report.Info.Zoom = 1;

        scrollViewer.ScrollToTop();

        wrapPanelStyles.Children.Clear();
        // Saved because AddStyleButton replaces the chart's style with a clone for every preview;
        // it is restored near the end of this method.
        var currentStyle = (StiChartStyle)tmpChartStyle.Style;
        // Defaults to 7 buttons fading in before layout. Otherwise it is two per 185 pixels of
        // width; for example, ActualWidth 600 gives 3 × 2 = 6.
        var allowAnimate = 7;
        if (ActualWidth > 0 && ActualHeight > 0)
            allowAnimate = ((int)(ActualWidth / 185)) * 2;

        IEnumerable<StiChartStyle> query = from x in chartStyles where x.IsOffice2015Style select x;
        foreach (var style in query)
        {
            this.AddStyleButton(style, allowAnimate > 0);
            allowAnimate--;
        }

        // The "more styles" button always comes after the first batch, and it removes itself when
        // clicked.
        var moreStylesButton = new StiButton();
        moreStylesButton.Width = 150;
        moreStylesButton.Height = 30;
        moreStylesButton.Content = StiLocalization.Get("FormStyleDesigner", "MoreStyles");
        moreStylesButton.Click += this.OnMoreStylesClick;
        wrapPanelStyles.Children.Add(moreStylesButton);

        tmpChartStyle.Style = currentStyle;
        tmpChartStyle.Report.Info.Zoom = zoom;
    }

    /// <summary>
    /// Puts a space before a trailing two-digit number and drops a leading zero. For example,
    /// "Style05" becomes "Style 5" and "Style24" becomes "Style 24". Names shorter than 3
    /// characters, or without a numeric ending, are returned unchanged.
    /// </summary>
    string GetStyleName(string name)
    {
        if (name.Length < 3) return name;
        var sub = name.Substring(name.Length - 2);
        if (Int32.TryParse(sub, out int val))
        {
            var s = name.Substring(0, name.Length - 2);
            if (!s.EndsWith(" "))
                s += " ";
            if (sub[0] == '0')
                sub = sub.Substring(1, 1);
            return s + sub;
        }
        else
            return name;
    }

    private void AddStyleButton(StiChartStyle style, bool allowAnimate)
    {
        // The clone, not the listed style, is applied to the chart, so applying and drawing change
        // only the copy, while Tag keeps the listed instance.
        this.tmpChartStyle.Style = (StiChartStyle)style.Clone();
        if (style is StiCustomStyle)
        {
            tmpChartStyle.CustomStyleName = ((StiCustomStyle)style).CustomCore.ReportChartStyle.Name;
        }
        this.tmpChartStyle.Core.ApplyStyle(tmpChartStyle.Style);

        var rectangle = new System.Drawing.RectangleF(0, 0, 170, 170);
        var baseBmp = new System.Drawing.Bitmap(170, 170);
        var gr = System.Drawing.Graphics.FromImage(baseBmp);
        tmpChartStyle.DrawChart(gr, rectangle, false, false);

        var image = ConvertImageToWpfImage(baseBmp);
        baseBmp.Dispose();
        baseBmp = null;
        image.Stretch = WpfMedia.Stretch.None;
        image.Margin = new WpfSystem.Thickness(4);
        image.IsHitTestVisible = false;
        var button = new StiItemRadioButton
        {
            HorizontalContentAlignment = WpfSystem.HorizontalAlignment.Center,
            Width = 180,
            Margin = new WpfSystem.Thickness(2),
            Content = image,
            ToolTip = GetStyleName(((StiChartStyle)style).ServiceName),
            Tag = style
        };

        
        // The button is checked before its Checked handler is attached, so the initial selection
        // does not raise SelectionChanged.
        if (style == this.selectedStyle)
            button.IsChecked = true;

        if (allowAnimate)
        {
            button.Opacity = 0;
            button.BeginAnimation(OpacityProperty, new WpfAnimation.DoubleAnimation(1, System.TimeSpan.FromMilliseconds(400)));
        }
        this.wrapPanelStyles.Children.Add(button);
        button.Checked += this.buttonStylesChecked;

        if (this.AllowDoubleClick)
        {
            button.MouseDoubleClick += this.buttonMouseDoubleClick;
        }
    }

    /// <summary>
    /// Passes null for both arguments, so the wizard handler must not depend on them.
    /// </summary>
    private void buttonMouseDoubleClick(object sender, WpfInput.MouseButtonEventArgs e)
    {
        if (WizardWindow != null)
            WizardWindow.buttonNextClick(null, null);
    }

    /// <summary>
    /// Removes the clicked button, then appends every style that is not an Office 2015 style. Only
    /// the first 7 of these fade in, whatever the width. The style and zoom are saved and restored
    /// as in UpdateStylesAsync.
    /// </summary>
    private void OnMoreStylesClick(object sender, WpfSystem.RoutedEventArgs e)
    {
        var button = (StiButton)sender;
        wrapPanelStyles.Children.Remove(button);

        var index = 7;
        var currentStyle = (StiChartStyle)tmpChartStyle.Style;
        var zoom = tmpChartStyle.Report.Info.Zoom;
        tmpChartStyle.Report.Info.Zoom = 1;
        IEnumerable<StiChartStyle> query = from x in chartStyles where !x.IsOffice2015Style select x;
        foreach (var style in query)
        {
            this.AddStyleButton(style, index > 0);
            index--;
        }
        tmpChartStyle.Style = currentStyle;
        tmpChartStyle.Report.Info.Zoom = zoom;
    }

    /// <summary>
    /// Tag holds the listed style instance, not the clone that was drawn.
    /// </summary>
    private void buttonStylesChecked(object sender, WpfSystem.RoutedEventArgs e)
    {
        if (this.SelectionChanged != null)
        {
            var button = (StiItemRadioButton)sender;
            this.SelectionChanged(this, (StiChartStyle)button.Tag);
        }
    }
}
