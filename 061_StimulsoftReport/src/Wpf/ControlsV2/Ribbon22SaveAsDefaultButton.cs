using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22SaveAsDefaultButton : Button, IStiWpfV2Control
    {
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22SaveAsDefaultButton;
        }


        public Ribbon22SaveAsDefaultButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            this.Icon = Report.Wpf.Images.StiReportWpfImages.ToReportWpfImage(Report.Wpf.Images.StiReportWpfImages.Editor.SetAsDefault());
        }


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
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(object), typeof(Ribbon22SaveAsDefaultButton));
    }
}
