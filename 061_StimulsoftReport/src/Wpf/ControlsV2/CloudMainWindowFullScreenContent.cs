using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The content area of a CloudMainWindow that fills the whole window, with a footer (the designer's status bar)
    /// below its page.
    /// </summary>
    [DesignTimeVisible(false)]
    public class CloudMainWindowFullScreenContent : CloudMainWindowContent
    {
        public static readonly DependencyProperty FooterContentProperty = DependencyProperty.Register(
            "FooterContent", typeof(object), typeof(CloudMainWindowFullScreenContent));

        public object FooterContent
        {
            get
            {
                return GetValue(FooterContentProperty);
            }
            set
            {
                SetValue(FooterContentProperty, value);
            }
        }
    }
}
