#region Using directives

using System.ComponentModel;
using System.Windows;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Colour button that shows an icon above its colour bar (text colour, fill, border colour of the
    /// designers' tool bars); the base colour button supplies the palette and the selected colour.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiColorButtonWithIcon : StiColorButtonBase
    {
        #region Properties
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof(object), typeof(StiColorButtonWithIcon));

        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        #endregion

        #region Methods.override
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiColorButtonWithIcon;
        }
        #endregion Methods.override
    }
}
