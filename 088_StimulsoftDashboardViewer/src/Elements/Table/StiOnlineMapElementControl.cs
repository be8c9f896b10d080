/*
 * Shows an online map element by loading generated map script into a WebBrowser inside a
 * scrollable container. CreateChild builds the container and a hidden browser, which becomes
 * visible once its document finishes loading. It also forwards mouse activity on the container to
 * RefreshActionButtons. RefreshChild clears the cached map data, recalculates it from the new data
 * table through MapData, and sets the browser's DocumentText to the provider's script.
 * DisposeChild detaches the mouse handlers again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Viewer.Elements.Table
{
    [ToolboxItem(false)]
    public class StiOnlineMapElementControl : StiElementControl
    {
        #region Fields
        /// <summary>
        /// Backing cache for MapData; RefreshChild sets it to null so the next read recalculates
        /// it.
        /// </summary>
        private Hashtable mapData;
        #endregion

        #region Properties
        private WebBrowser ContainerControl { get; set; }

        protected StiOnlineMapElement OnlineMapElement =>
            this.Element as StiOnlineMapElement;

        /// <summary>
        /// Calculated lazily from the current DataTable and element on first read, then reused
        /// until mapData is cleared.
        /// </summary>
        internal Hashtable MapData
        {
            get
            {
                if (this.mapData == null)
                    this.mapData = StiOnlineMapHelper.CalculateMapData(this.DataTable, this.OnlineMapElement);

                return this.mapData;
            }
        }
        #endregion

        #region Methods
        public override StiDataTable GetOrCreateData() =>
            StiElementDataCache.GetOrCreate(this.Element, StiDataRequestOption.All);

        public override void CreateChild()
        {
            this.Child = new StiScrollableControl(this.Element) { Dock = DockStyle.Fill };

            // The browser starts hidden and suppresses script errors; the DocumentCompleted
            // handler below shows it once the page has loaded.
            this.ContainerControl = new WebBrowser()
            {
                ScrollBarsEnabled = false,
                ScriptErrorsSuppressed = true,
                Location = new Point(0, 0),
                Dock = DockStyle.Fill,
                Visible = false
            };
            this.Child.Controls.Add(this.ContainerControl);

            // Mouse entering, leaving or moving over the container all refresh the action buttons.
            this.Child.MouseEnter += new EventHandler(this.Child_RefreshActionButtons);
            this.Child.MouseLeave += new EventHandler(this.Child_RefreshActionButtons);
            this.Child.MouseMove += new MouseEventHandler(this.Child_RefreshActionButtons);

            this.ContainerControl.DocumentCompleted += (s, e) => this.ContainerControl.Visible = true;

            base.Controls.Add(this.Child);
        }

        public override void DisposeChild()
        {
            base.DisposeChild();

            if (this.Child != null)
            {
                // Removal works with new delegate instances because delegates compare equal by
                // target and method.
                this.Child.MouseEnter -= new EventHandler(this.Child_RefreshActionButtons);
                this.Child.MouseLeave -= new EventHandler(this.Child_RefreshActionButtons);
                this.Child.MouseMove -= new MouseEventHandler(this.Child_RefreshActionButtons);
            }
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);
            this.DataTable = dataTable;
            this.IsShowNoResult = dataTable == null;
            this.IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            // On missing or empty data the browser's document is left unchanged.
            if (this.IsShowNoResult || this.IsShowEmptyData)
                return;

            // Clearing the cache first makes MapData recalculate from the table just assigned
            // instead of returning the previous result.
            this.mapData = null;
            var mapCode = StiOnlineMapProvider.GetScript(this.OnlineMapElement, this.MapData);
            // Assigning DocumentText loads the script; its DocumentCompleted event then makes the
            // browser visible.
            this.ContainerControl.DocumentText = mapCode;
        }

        protected override void Dispose(bool disposing)
        {
            // The child's handlers are detached only on explicit disposal, not during
            // finalization.
            if (disposing)
                this.DisposeChild();

            base.Dispose(disposing);
        }

        private void Child_RefreshActionButtons(object sender, EventArgs e)
        {
            this.RefreshActionButtons();
        }
        #endregion

        public StiOnlineMapElementControl(IStiElement element) : base(element)
        {
        }
    }
}
