using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Panels;

namespace Stimulsoft.Report.Design
{
    public partial class StiDesignerControl : UserControl, IStiDesignerBase, Stimulsoft.Base.Wpf.SaveLoad.IStiRibbonMenuDesignerControl
    {
        #region Properties

        /// <summary>
        /// Gets the value, that indicates whether the dictionary has focus.
        /// </summary>
        internal bool IsDictionaryPanelFocused
        {
            get
            {
                // The dictionary panel may not exist, which counts as not focused.
                var panel = StiDictionaryPanelService.GetService(this);
                if (panel == null)
                    return false;

                // ContainsFocus is also true when a child control inside the dictionary has focus.
                return ((Control)panel.DictionaryControl).ContainsFocus;
            }
        }

        /// <summary>
        /// Gets a value indicating that the preview mode is enabled.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPreview
        {
            get
            {
                if (RibbonDesignerUserControl != null && RibbonDesignerUserControl.RibbonControl.SelectedRibbonTabItem == RibbonDesignerUserControl.RibbonTabPreview)
                    return true;

                // Having no current page view also counts as preview mode, so this is true even
                // when the preview tab is not selected.
                if (PageView.GetCurrentPageView() == null)
                    return true;

                return false;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the unmanaged resources used by the designer object and optionally releases the managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // This runs whether or not disposing is true.
            DisposeDesigner();

            // Managed components are released only on an explicit dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            LockRefreshDesigner = true;

            base.Dispose(disposing);
        }

        #endregion
    }
}
