/*
 * A StiButton variant that adds two brush dependency properties, one for a separator and one for
 * mouse-over. It reports the StiSchedulerLogButton ID. Both brushes start as null, and the class
 * itself never reads them.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiSchedulerLogButton : StiButton
    {
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiSchedulerLogButton;
        }

        #region Properties
        public static readonly DependencyProperty SeparatorBrushProperty = DependencyProperty.Register("SeparatorBrush", typeof(Brush), typeof(StiSchedulerLogButton));
        public Brush SeparatorBrush
        {
            get
            {
                return (Brush)GetValue(SeparatorBrushProperty);
            }
            set
            {
                SetValue(SeparatorBrushProperty, value);
            }
        }

        public static readonly DependencyProperty MouseOverBrushProperty = DependencyProperty.Register("MouseOverBrush", typeof(Brush), typeof(StiSchedulerLogButton));
        public Brush MouseOverBrush
        {
            get
            {
                return (Brush)GetValue(MouseOverBrushProperty);
            }
            set
            {
                SetValue(MouseOverBrushProperty, value);
            }
        }
        #endregion
    }
}
