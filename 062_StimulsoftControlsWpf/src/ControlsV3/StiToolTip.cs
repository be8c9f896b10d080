using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3;

/// <summary>
/// The control, which is used in all the WPF Controls components as the equivalent of the ToolTip class.
/// </summary>
[DesignTimeVisible(false)]
public class StiToolTip : ToolTip, IStiWpfV3Control
{
    #region DependencyProperty
    /// <summary>
    /// A single double rounds all four corners equally, unlike the toolbar's per-corner
    /// CornerRadius.
    /// </summary>
    public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(double), typeof(StiToolTip), new PropertyMetadata((double)0));
    /// <summary>
    /// Defaults to 1, so the outline is drawn even when no theme sets a thickness.
    /// </summary>
    public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(StiToolTip), new PropertyMetadata((double)1));
    /// <summary>
    /// No default is given, so this stays null until set; a null dash array draws a solid outline.
    /// </summary>
    public static readonly DependencyProperty BorderStyleProperty = DependencyProperty.Register("BorderStyle", typeof(DoubleCollection), typeof(StiToolTip));
    #endregion

    #region Properties

    public double CornerRadius
    {
        get
        {
            return (double)GetValue(CornerRadiusProperty);
        }
        set
        {
            SetValue(CornerRadiusProperty, value);
        }
    }

    public double StrokeThickness
    {
        get
        {
            return (double)GetValue(StrokeThicknessProperty);
        }
        set
        {
            SetValue(StrokeThicknessProperty, value);
        }
    }

    /// <summary>
    /// Gets or sets a set of values that indicates a style of dots and dashes that is applied to the outline of a shape.
    /// </summary>
    public DoubleCollection BorderStyle
    {
        get
        {
            return (DoubleCollection)GetValue(BorderStyleProperty);
        }
        set
        {
            SetValue(BorderStyleProperty, value);
        }
    }

    #endregion

    #region Methods

    public StiToolTip()
    {
        // Loads the StiToolTip theme from the id below; the id is not virtual, so subclasses share
        // this theme.
        StiWpfV3ThemeHelper.LoadControlTheme(this);
    }

    #endregion

    public StiWpfV3ControlID GetV3ID() => StiWpfV3ControlID.StiToolTip;
}
