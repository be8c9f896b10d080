/*
 * A themed button whose Icon dependency property is filled in at construction with the editor's
 * set-as-default image; it reports its own control ID.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22SaveAsDefaultButton : Button, IStiWpfV3Control
    {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(object), typeof(Ribbon22SaveAsDefaultButton));

        #region Constructors
        public Ribbon22SaveAsDefaultButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            // The icon is assigned after the theme loads and as a local value, which outranks
            // style setters, so a theme style cannot replace this icon unless code sets Icon
            // again.
            Icon = StiControlsWpfImages.Editor.SetAsDefault().ToImage();
        }
        #endregion

        #region Methods.IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22SaveAsDefaultButton;
        }
        #endregion

        #region Properties
        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        #endregion
    }
}
