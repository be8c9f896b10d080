/*
 * A StiButton variant reporting the PublishButtonMore ID. Unlike most siblings, it is not sealed.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class PublishButtonMore : StiButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PublishButtonMore;
        }
    }
}
