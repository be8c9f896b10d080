using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A colour button that shows an icon (text colour, fill) above the bar of the colour picked.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiColorButtonWithIcon : StiColorButtonBase
    {
        #region Properties
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof(Image), typeof(StiColorButtonWithIcon));

        public Image Icon
        {
            get { return (Image)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        #endregion

        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiColorButtonWithIcon;
        }
    }
}
