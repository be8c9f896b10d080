/*
 * Extends the WPF ToolBar with a theme loaded at construction, a CornerRadius dependency property
 * and a control ID that subclasses can replace.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3;

[DesignTimeVisible(false)]
public class StiToolBar : ToolBar, IStiWpfV3Control
{
    #region DependencyProperty

    /// <summary>
    /// Registered without metadata, so its default is a zero CornerRadius until a style or caller
    /// sets one.
    /// </summary>
    public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(StiToolBar));

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets a value that indicates rounding corners of a StiToolBar.
    /// </summary>
    public CornerRadius CornerRadius
    {
        get
        {
            return (CornerRadius)GetValue(CornerRadiusProperty);
        }
        set
        {
            SetValue(CornerRadiusProperty, value);
        }
    }

    #endregion

    #region Methods for Code

    public StiToolBar()
    {
        // Runs in every constructor chain, so derived toolbars load the theme too.
        StiWpfV3ThemeHelper.LoadControlTheme(this);
    }

    /// <summary>
    /// Virtual so derived toolbars report their own ID.
    /// </summary>
    public virtual StiWpfV3ControlID GetV3ID() => StiWpfV3ControlID.StiToolBar;

    #endregion

    #region Methods.Overrides

    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
    }
    #endregion
}
