using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;

namespace ObtaFen.Viewer
{
    /// <summary>
    /// The viewer that the preview settings window shows: a WPF viewer control filling the wrapper.
    /// </summary>
    [BrowsableAttribute(false)]
    [DesignTimeVisible(false)]
    public class StiDesignerViewerWrapper : UserControl
    {
        public StiWpfViewerControl Viewer { get; }

        public StiReport Report
        {
            get
            {
                return this.Viewer.Report;
            }
            set
            {
                this.Viewer.Report = value;
            }
        }

        internal void InitializeToolBarOptions()
        {
            var method = Viewer.GetType().GetMethod("InitializeToolBarOptions");
            method?.Invoke(this.Viewer, null);
        }

        public StiDesignerViewerWrapper()
        {
            this.Viewer = new StiWpfViewerControl(null) { Margin = new Thickness(0) };
            this.Content = this.Viewer;
        }
    }
}
