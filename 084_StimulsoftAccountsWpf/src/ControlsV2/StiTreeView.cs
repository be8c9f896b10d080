/*
 * Themed TreeView whose generated item containers are StiTreeViewItem, and which exposes the
 * StiScrollViewer named in its template.
 */
using Stimulsoft.Accounts.Wpf;
using Stimulsoft.Base;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiTreeView : System.Windows.Controls.TreeView, IStiAccountV2Control
    {
        #region Fields
        private StiScrollViewer scrollViewer = null;
        #endregion

        #region IStiAccountV2Control.override

        public StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.StiTreeView;

        #endregion

        #region Methods
        public StiTreeView()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        /// <summary>
        /// Makes each top-level container a StiTreeViewItem, so those items get that class's theme
        /// and indentation logic.
        /// </summary>
        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            return new StiTreeViewItem();
        }

        // используется в StiBaseSearchExpandableControl. Размер items нужно считать без учета ListScrollViewer
        public StiScrollViewer GetScrollViewer()
        {
            // Looked up on first use and then cached. Before the template is applied, or if the
            // part is missing or of another type, the lookup gives null, which is not cached, so
            // the next call tries again.
            if (scrollViewer == null) scrollViewer = GetTemplateChild("_tv_scrollviewer_") as StiScrollViewer;
            return scrollViewer;
        }
        #endregion
    }
}
