using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Wpf.Images;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class TrendLinesListBoxItem : StiListBoxItem
    {
        #region Methods
        private TrendLinesListBox owner;

        public TrendLinesListBoxItem()
        {
        }

        public TrendLinesListBoxItem(TrendLinesListBox owner)
        {
            this.owner = owner;
        }

        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.TrendLinesListBoxItem;
        }
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var buttonClose = this.GetTemplateChild("buttonClose") as Button;
            if (buttonClose != null)
            {
                buttonClose.Click += ButtonClose_Click;
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            owner?.InvokeDeleteItem(this);
        }
        #endregion
    }
}
