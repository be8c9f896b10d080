/*
 * Provides two designer state checks and the control's disposal. IsDictionaryPanelFocused asks the
 * dictionary panel service whether its control holds focus. IsPreview reports preview mode from
 * the ribbon's selected tab or, failing that, from whether a current page view exists. Dispose
 * releases designer state, then container components, then sets the refresh lock before base
 * disposal.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.Ribbon;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace Stimulsoft.Report.Design
{
    public partial class StiDesignerControl : UserControl, IStiDesignerBase, Base.Wpf.SaveLoad.IStiRibbonMenuDesignerControl
    {
        #region Properties
        internal bool IsDictionaryPanelFocused
        {
            get
            {
                var service = StiDictionaryPanelService.GetService(this);
                if (service == null) return false;

                // ContainsFocus is true when the dictionary control or any of its child controls
                // has focus.
                return service.DictionaryControl.ContainsFocus;

            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPreview
        {
            get
            {
                // The ribbon tab is checked only when a ribbon is present; otherwise the page view
                // alone decides.
                if (RibbonDesignerUserControl != null)
                {
                    if (RibbonDesignerUserControl.RibbonControl.SelectedRibbonTabItem == RibbonDesignerUserControl.RibbonTabPreview)
                        return true;
                }

                var pageView = PageView.GetCurrentPageView();

                // A missing page view counts as preview, so without a ribbon and with no page view
                // the result is true.
                if (pageView is null)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs on every call, whether disposing is true or false.
            this.DisposeDesigner();

            // Container components are released only on explicit disposal, not on the finalizer
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // The lock is set after the designer's own resources are released and before the base
            // UserControl disposes.
            this.LockRefreshDesigner = true;
            base.Dispose(disposing);
        }
        #endregion
    }
}
