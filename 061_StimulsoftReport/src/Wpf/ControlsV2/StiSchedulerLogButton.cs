/*
 * A StiButton, so it inherits theme loading and the Windows 11 border and corner setup. It adds
 * SeparatorBrush and MouseOverBrush dependency properties for its template to bind and overrides
 * GetV2ID with its own identifier. Neither brush has a default, so both stay null until set.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiSchedulerLogButton : StiButton
    {
        #region Fields
        public static readonly DependencyProperty SeparatorBrushProperty =
            DependencyProperty.Register("SeparatorBrush", typeof(Brush), typeof(StiSchedulerLogButton));

        public static readonly DependencyProperty MouseOverBrushProperty =
            DependencyProperty.Register("MouseOverBrush", typeof(Brush), typeof(StiSchedulerLogButton));
        #endregion

        #region Properties
        public Brush SeparatorBrush
        {
            get { return (Brush)GetValue(SeparatorBrushProperty); }
            set { SetValue(SeparatorBrushProperty, value); }
        }

        public Brush MouseOverBrush
        {
            get { return (Brush)GetValue(MouseOverBrushProperty); }
            set { SetValue(MouseOverBrushProperty, value); }
        }
        #endregion

        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiSchedulerLogButton;
        }
        #endregion
    }
}
