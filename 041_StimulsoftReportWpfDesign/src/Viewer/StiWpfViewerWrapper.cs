using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.WpfDesign.Viewer
{
    /// <summary>
    /// Hidden from the property browser and the designer toolbox; this control only wraps the
    /// viewer.
    /// </summary>
    [BrowsableAttribute(false)]
    [DesignTimeVisible(false)]
    public class StiWpfViewerWrapper : UserControl
    {
        #region Fields
        private StiWpfViewerControl viewer;
        #endregion

        public StiWpfViewerControl Viewer
        {
            get
            {
                return viewer;
            }
        }

        public StiReport Report
        {
            get
            {
                return this.viewer.Report;
            }
            set
            {
                this.viewer.Report = value;
            }
        }

        public StiPreviewSettings PreviewSettings
        {
            get
            {
                return this.viewer.Settings;
            }
        }

        /// <summary>
        /// The viewer's members are called by name through reflection. If the name is not found,
        /// GetMethod returns null and Invoke throws.
        /// </summary>
        public void ApplyStyle(StiGuiStyle value)
        {
            var method = viewer.GetType().GetMethod("ApplyStyle");
            method.Invoke(viewer, new object[] { value });
        }

        public void SaveConfig()
        {
            var method = viewer.GetType().GetMethod("SaveConfig");
            method.Invoke(viewer, new object[] { });
        }

        public void LoadConfig()
        {
            var method = viewer.GetType().GetMethod("LoadConfig");
            method.Invoke(viewer, new object[] { });
        }

        public void Localize()
        {
            var method = viewer.GetType().GetMethod("Localize");
            method.Invoke(viewer, new object[] { });
        }

        internal void InitializeToolBarOptions()
        {
            // Unlike the other calls, a missing viewer or method is tolerated here and the call is
            // skipped.
            var method = viewer?.GetType().GetMethod("InitializeToolBarOptions");
            method?.Invoke(this.Viewer, null);
        }

        public StiWpfViewerWrapper() : this(null)
        {

        }

        public StiWpfViewerWrapper(StiReport report)
        {
            this.viewer = new StiWpfViewerControl(report);
            // Zero margin lets the viewer fill the whole wrapper.
            this.viewer.Margin = new Thickness(0);
            this.Content = this.viewer;
        }
    }
}
