/*
 * A list box item type that adds nothing to StiWpfOneListBoxItem; the given text becomes Content,
 * while Label and Value stay null.
 */
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiWpfAllListBoxItem : StiWpfOneListBoxItem
    {
        #region Constructor

        public StiWpfAllListBoxItem(string text)
            : base(text)
        {
        }
        #endregion
    }
}
