/*
 * A WPF control that draws HTML text as a tooltip. The constructor measures the text once and
 * sizes the control from that measurement. OnRender then draws Text into a rectangle of that size,
 * so changing Text later does not resize the control.
 */
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Color = System.Drawing.Color;

using System.Text.RegularExpressions;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Controls;

internal class StiHtmlToolTipControl : Control
{
    #region Properties
    public Color TextColor { get; set; } = Color.Black;
    #endregion

    #region Properties
    public string Text { get; set; }
    #endregion

    #region Methods
    private string GetPlainTextFromHtml(string text)
    {
        return string.IsNullOrWhiteSpace(text) 
            ? text 
            : Regex.Replace(text, "<.*?>", string.Empty);
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        base.OnRender(drawingContext);

        var innerRect = new RectangleD(0, 0, Width, Height);
        StiWpfAutoSizeHtmlTextHelper.Draw(drawingContext, innerRect, Text, new StiToolTipObject(), StiScale.System, TextColor, false);
    }
    #endregion

    #region Constructor
    public StiHtmlToolTipControl(string text)
    {
        Text = text;

        // Measures with Factor inside a scaled 200-unit width and a 10000-unit height cap, then
        // multiplies the result by System to get the control size.
        var htmlSize = StiWpfAutoSizeHtmlTextHelper.Measure(text, new RectangleD(0, 0, (double)StiScale.XXI(200), 10000), new StiToolTipObject(), StiScale.Factor);
        Width = htmlSize.Width * StiScale.System;
        Height = htmlSize.Height * StiScale.System;
    }
    #endregion
}
