using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiListBoxItemWithActions : StiListBoxItem
    {
        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiListBoxItemWithActions;
        }
        #endregion
        #endregion

        #region Properties
        public static readonly DependencyProperty ActionsProperty = DependencyProperty.Register("Actions", typeof(object), typeof(StiListBoxItemWithActions));
        public object Actions
        {
            get
            {
                return GetValue(ActionsProperty);
            }
            set
            {
                SetValue(ActionsProperty, value);
            }
        }
        #endregion
    }
}
