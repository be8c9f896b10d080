/*
 * Abstract base for the ribbon caption buttons. It adds a CornerRadius dependency property,
 * default 0, which the close buttons and the window border set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public abstract class StiRibbonWindowButtonBaseV2 : Button
    {
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(CornerRadius), typeof(StiRibbonWindowButtonBaseV2),
            new PropertyMetadata(new CornerRadius(0)));
    }
}
