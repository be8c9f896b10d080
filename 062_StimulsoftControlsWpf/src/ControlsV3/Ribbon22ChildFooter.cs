/*
 * A sealed content control that adds a CornerRadius dependency property, reports its control ID
 * through GetV3ID, and passes each new instance to the shared theme loader when it is constructed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22ChildFooter : ContentControl, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// No metadata is given, so the default is an all-zero CornerRadius, and setting the
        /// property invalidates neither layout nor rendering by itself.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(Ribbon22ChildFooter));
        #endregion

        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22ChildFooter;
        }
        #endregion

        #region Properties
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

        #region Constructors
        public Ribbon22ChildFooter()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
