/*
 * A link-style button that carries a vector geometry, an object-typed icon and a navigation string
 * as dependency properties. When its template is applied, it sizes the template's image part
 * according to whether an icon is set. It loads its theme on construction.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiLinkButton : Button, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public StiLinkButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiLinkButton;
        }
        #endregion

        #region Properties
        public static readonly DependencyProperty VectorProperty = DependencyProperty.Register("Vector", typeof(Geometry), typeof(StiLinkButton));
        public Geometry Vector
        {
            get
            {
                return (Geometry)GetValue(VectorProperty);
            }
            set
            {
                SetValue(VectorProperty, value);
            }
        }

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(StiLinkButton));
        public object Icon
        {
            get
            {
                return GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

        /// <summary>
        /// NavigateUri is stored as a plain string. Nothing in this class reads it or starts any
        /// navigation.
        /// </summary>
        public static readonly DependencyProperty NavigateUriProperty = DependencyProperty.Register("NavigateUri", typeof(string), typeof(StiLinkButton));
        public string NavigateUri
        {
            get
            {
                return (string)GetValue(NavigateUriProperty);
            }
            set
            {
                SetValue(NavigateUriProperty, value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The image part is sized 16 by 16 when Icon is non-null and 0 by 0 when it is null, so an
        /// absent icon takes no room. The check runs only here, so changing Icon later leaves the
        /// size as it was.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var image = this.Template.FindName("image", this) as Image;
            if (image != null)
                image.Width = image.Height = Icon != null ? 16 : 0;
        }
        #endregion
    }
}
