using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22SaveAsMoreLocationsButton : Button, IStiWpfV2Control
    {
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22SaveAsMoreLocationsButton;
        }


        public Ribbon22SaveAsMoreLocationsButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }


        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(Ribbon22SaveAsMoreLocationsButton));
    }
}
