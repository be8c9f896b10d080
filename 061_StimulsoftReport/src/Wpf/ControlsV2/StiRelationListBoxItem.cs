using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRelationListBoxItem : StiListBoxItem
    {
        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRelationListBoxItem;
        }
        #endregion
        #endregion

        #region Properties
        public static readonly DependencyProperty TextNumberProperty = DependencyProperty.Register("TextNumber", typeof(string), typeof(StiRelationListBoxItem));

        public string TextNumber
        {
            get
            {
                return (string)GetValue(TextNumberProperty);
            }
            set
            {
                SetValue(TextNumberProperty, value);
            }
        }
        #endregion
    }
}
