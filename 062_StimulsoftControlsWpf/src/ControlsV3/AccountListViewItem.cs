/*
 * A ListViewItem that AccountListView uses as the container for its items; it reports its own V3
 * control ID and passes itself to the theme helper when constructed.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class AccountListViewItem : ListViewItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.AccountListViewItem;
        }

        #endregion

        #region Constructor

        public AccountListViewItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion
    }
}
