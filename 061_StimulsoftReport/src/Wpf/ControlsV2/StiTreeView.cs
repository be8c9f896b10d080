using Stimulsoft.Base.Helpers;
using Stimulsoft.Base;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Themed TreeView whose generated item containers are StiTreeViewItem.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTreeView : TreeView, IStiWpfV2Control
    {
        private StiScrollViewer scrollViewer;

        #region Methods
        public StiTreeView()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);

            // On Windows 11 the border is set to the scaled thickness.
            if (StiOSVersion.IsWindows11())
                BorderThickness = new Thickness(StiScale.ScaleThickness);
        }

        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiTreeView;
        #endregion

        #region Methods.override
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiTreeViewItem();
        }
        #endregion

        /// <summary>
        /// Looked up once and cached. Before the template is applied this returns null, and the
        /// next call looks again.
        /// </summary>
        public StiScrollViewer GetScrollViewer()
        {
            if (this.scrollViewer == null)
                this.scrollViewer = GetTemplateChild("_tv_scrollviewer_") as StiScrollViewer;

            return this.scrollViewer;
        }
    }
}
