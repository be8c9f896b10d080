/*
 * A list box item that holds either plain text or a dashboard list box item as its content, with
 * Label, Value and Checked as plain properties.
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
    public class StiWpfOneListBoxItem : ListBoxItem
    {
        #region Constructor

        public string Label { get; set; }

        public object Value { get; set; }

        public bool Checked { get; set; }

        public StiWpfOneListBoxItem(string text)
        {
            // For text items, Label and Value stay null and Checked stays false.
            Content = text;
        }

        public StiWpfOneListBoxItem(Dashboard.Components.ListBox.StiListBoxItem item)
        {
            // Label and Value are copied once; a null item throws when Label is read.
            Content = item;
            this.Label = item.Label;
            this.Value = item.Value;
        }

        #endregion
    }
}
