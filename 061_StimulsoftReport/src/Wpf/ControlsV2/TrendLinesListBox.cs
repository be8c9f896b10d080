using Stimulsoft.Report;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class TrendLinesListBox : StiListBox
    {
        #region Methods
        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.TrendLinesListBox;
        }
        #endregion

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TrendLinesListBoxItem(this);
        }
        #endregion

        #region Events
        public event EventHandler DeleteItem;

        internal void InvokeDeleteItem(TrendLinesListBoxItem item)
        {
            DeleteItem?.Invoke(item, EventArgs.Empty);
        }
        #endregion
    }
}
