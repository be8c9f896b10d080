/*
 * A list box item type with no members of its own; both constructors pass straight to
 * StiWpfOneListBoxItem, so text items keep null Label and Value while wrapped items copy them.
 */
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiWpfOneRadioButtonListBoxItem : StiWpfOneListBoxItem
    {
        #region Constructor

        public StiWpfOneRadioButtonListBoxItem(string text) 
            : base(text)
        {
        }

        public StiWpfOneRadioButtonListBoxItem(Dashboard.Components.ListBox.StiListBoxItem item)
            : base(item)
        {
        }

        #endregion

    }
}
