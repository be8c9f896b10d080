/*
 * Hosts the report viewer used as the designer's preview. The constructor links the control and
 * the designer both ways. InitViewerControl creates the viewer lazily, copies the designer's web
 * address and page-loading mode into it, and applies any pending zoom settings. initZoom and
 * initInvokeZoom are read only while the viewer is first being created, so they must be set before
 * InitViewerControl runs.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SLDesign
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiSLDesignerPreviewControl : UserControl
    {
        #region Fields
        public StiSLViewerControl ViewerControl;
        public double? initZoom = null;
        public int? initInvokeZoom = null;
        private StiSLDesignerControl designer;
        #endregion

        #region Methods
        internal void InitViewerControl()
        {
            // Once ViewerControl exists, a second call does nothing.
            if (ViewerControl == null)
            {
                ViewerControl = new StiSLViewerControl();
                Content = ViewerControl;

                if (this.designer != null)
                {
                    if (designer.WebUri == null)
                    {
                        ViewerControl.WebUri = null;
                    }
                    else
                    {
                        // Every "&stimulsoft_designersl=" in the address becomes
                        // "&stimulsoft_viewersl=", and the rest is kept; an address without that
                        // text passes through unchanged.
                        ViewerControl.WebUri = designer.WebUri.Replace("&stimulsoft_designersl=", "&stimulsoft_viewersl=");
                    }
                    ViewerControl.PageLoadingMode = designer.PageLoadingMode;
                }

                if (initZoom != null)
                    ViewerControl.Zoom = (double)initZoom;
                // The values 1, 2 and 3 select one page, two pages and page width; any other value
                // is ignored. These run after initZoom has been applied.
                if (initInvokeZoom != null)
                {
                    if (initInvokeZoom == 1 && initInvokeZoom != null)
                        ViewerControl.InvokeZoomOnePage();
                    else if (initInvokeZoom == 2 && initInvokeZoom != null)
                        ViewerControl.InvokeZoomTwoPages();
                    else if (initInvokeZoom == 3 && initInvokeZoom != null)
                        ViewerControl.InvokeZoomPageWidth();
                }
            }
        }
        #endregion

        #region Constructors
        public StiSLDesignerPreviewControl()
            : this(null)
        {
        }

        /// <summary>
        /// Passing null, as the parameterless constructor does, skips the registration and leaves
        /// the viewer with its own WebUri and PageLoadingMode.
        /// </summary>
        public StiSLDesignerPreviewControl(StiSLDesignerControl designer)
        {
            this.designer = designer;
            if (this.designer != null)
                this.designer.DesignerPreviewControl = this;
        }
        #endregion
    }
}
