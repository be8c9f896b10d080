/*
 * A themed Button with an optional Icon. When the template is applied, the template's element
 * named image is sized 16 by 16 if an icon is set, and 0 by 0 if not, so a link without an icon
 * leaves no room for one.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiLinkButton : Button, IStiWpfV2Control
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(StiLinkButton));

        public object Icon
        {
            get { return (object) GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiLinkButton;
        }

        public StiLinkButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Icon is checked only here, so setting or clearing it after the template is applied
            // does not resize the image until the template is applied again.
            var image = Template.FindName("image", this) as Image;
            if (image != null)
                image.Width = image.Height = Icon != null ? 16 : 0;
        }
    }
}
