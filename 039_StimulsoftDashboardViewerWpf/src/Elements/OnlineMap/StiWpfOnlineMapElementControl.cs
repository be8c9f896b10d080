/*
 * Shows an online map element as an HTML page in a WebView2 browser. The constructor creates the
 * browser, subscribes to its initialization event, starts initialization without awaiting it and
 * shows the browser as content. When initialization succeeds, the handler hooks navigation
 * completion, sets the ensure flag and loads a script built from the element and freshly computed
 * map data. RefreshChild stores the new table and, once the flag is set, rebuilds and reloads the
 * script. Each completed navigation triggers a repaint.
 */
using System.Collections;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.OnlineMap
{
    public class StiWpfOnlineMapElementControl : StiWpfAtomElementControl
    {
        private Hashtable mapData;

        #region Properties
        private WebView2 ContainerControl { get; set; }

        protected StiOnlineMapElement? OnlineMapElement => this.Element as StiOnlineMapElement;

        /// <summary>
        /// Becomes true only after the browser core initializes successfully. Earlier refreshes
        /// just store the table, and the init handler renders whatever table is current when it
        /// runs.
        /// </summary>
        private bool ensure;

        internal Hashtable MapData
        {
            get
            {
                if (this.mapData == null)
                    this.mapData = Stimulsoft.Dashboard.Helpers.StiOnlineMapHelper.CalculateMapData(this.DataTable, this.OnlineMapElement);
                return this.mapData;
            }
        }
        #endregion

        #region Methods.Override
        public override Data.Engine.StiDataTable GetOrCreateData()
        {
            return Report.Dashboard.StiElementDataCache.GetOrCreate(this.Element, Data.Engine.StiDataRequestOption.All);
        }

        public override void RefreshChild(Data.Engine.StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            DataTable = dataTable;
            this.Atom.DataTable = dataTable;
            // Null and empty tables both show the no-result state and skip navigation.
            IsShowNoResult = dataTable == null || dataTable.IsEmpty;
            if (IsShowNoResult)
                return;

            if (this.ensure)
            {
                // Clearing the cache forces MapData to be rebuilt from the table just assigned
                // before the script is generated.
                this.mapData = null;
                var script = StiOnlineMapProvider.GetScript(this.Element, this.MapData);
                this.ContainerControl.NavigateToString(script);
            }
        }
        #endregion

        private void ContainerControl_CoreWebView2InitializationCompleted(object? sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // A failed initialization leaves ensure false, so later refreshes never navigate.
            if (!e.IsSuccess || this.ContainerControl.CoreWebView2 == null)
                return;

            this.ContainerControl.CoreWebView2.NavigationCompleted += CoreWebView2_NavigationCompleted;
            this.ensure = true;
            this.mapData = null;
            var script = StiOnlineMapProvider.GetScript(this.Element, this.MapData);
            this.ContainerControl.NavigateToString(script);
        }

        private void CoreWebView2_NavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            this.InvalidateVisual();
        }

        #region Ctor
        public StiWpfOnlineMapElementControl(StiWpfDashboardViewerControl viewer, Report.Dashboard.IStiElement element) : base(viewer, element)
        {
            ContainerControl = new WebView2();
            this.ContainerControl.CoreWebView2InitializationCompleted += ContainerControl_CoreWebView2InitializationCompleted;
            // The returned task is discarded; completion arrives through the
            // CoreWebView2InitializationCompleted handler.
            _ = this.ContainerControl.EnsureCoreWebView2Async();
            this.Content = this.ContainerControl;
        }
        #endregion
    }
}
