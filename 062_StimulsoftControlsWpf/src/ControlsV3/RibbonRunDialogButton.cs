/*
 * Adds a single Icon image source to a standard button. The constructor loads the V3 theme and
 * then fills Icon with the editor's run-dialog bitmap for the template to show.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class RibbonRunDialogButton : Button, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonRunDialogButton;
        }
        #endregion

        #region Properties
        public ImageSource Icon
        {
            get
            {
                return (ImageSource)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }
        #endregion

        #region Fields
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(ImageSource), typeof(RibbonRunDialogButton));
        #endregion

        #region Constructors
        public RibbonRunDialogButton() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            // Set as a local value, which outranks style setters, so the theme cannot replace this
            // icon; a caller can still overwrite it through Icon.
            SetValue(IconProperty, StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Editor.RunDialogButton()));
        }
        #endregion
    }
}
