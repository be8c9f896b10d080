using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22RecentDocumentPinButton : Button, IStiWpfV2Control
    {
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22RecentDocumentPinButton;
        }


        public Ribbon22RecentDocumentPinButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }


        public bool ShowSelected
        {
            get
            {
                return (bool)GetValue(ShowSelectedProperty);
            }
            set
            {
                SetValue(ShowSelectedProperty, value);
            }
        }
        public static readonly DependencyProperty ShowSelectedProperty = DependencyProperty.Register(nameof(ShowSelected), typeof(bool), typeof(Ribbon22RecentDocumentPinButton));

        public object ImageNormal
        {
            get
            {
                return GetValue(ImageNormalProperty);
            }
            set
            {
                SetValue(ImageNormalProperty, value);
            }
        }
        public static readonly DependencyProperty ImageNormalProperty = DependencyProperty.Register(nameof(ImageNormal), typeof(object), typeof(Ribbon22RecentDocumentPinButton));

        public object ImageSelected
        {
            get
            {
                return GetValue(ImageSelectedProperty);
            }
            set
            {
                SetValue(ImageSelectedProperty, value);
            }
        }
        public static readonly DependencyProperty ImageSelectedProperty = DependencyProperty.Register(nameof(ImageSelected), typeof(object), typeof(Ribbon22RecentDocumentPinButton));
    }
}
