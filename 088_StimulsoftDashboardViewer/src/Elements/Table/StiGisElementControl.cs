/*
 * Shows dashboard GIS map data in a WinForms map control. CreateChild builds the control from the
 * online map element's provider and GIS settings, sets its initial zoom and caching, and adds it
 * as this element's Child. RefreshChild stores the new data table. For each meter kind (location,
 * color, line size, description) it pulls that meter's column from the rows and passes the four
 * lists to InitGeoCommands. GetStringValues and GetObjectValues do the column extraction, and both
 * read the DataTable property, so it must be set before they are called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Serialization;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base.Gis;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Viewer.Elements.Table
{
    [ToolboxItem(false)]
    public class StiGisElementControl : StiElementControl
    {
        #region Properties
        /// <summary>
        /// Stays null when the factory returns no control, in which case no child is attached and
        /// RefreshChild skips pushing data.
        /// </summary>
        private IStiGisMapControl GisControl { get; set; }

        protected StiOnlineMapElement OnlineMapElement =>
            this.Element as StiOnlineMapElement;
        #endregion

        #region Methods
        public override StiDataTable GetOrCreateData() =>
            StiElementDataCache.GetOrCreate(this.Element, StiDataRequestOption.All);

        public override void CreateChild()
        {
            this.GisControl = StiGisMapRepaintHelper.CreateWinFormsControl();
            // With no map control, the element gets no Child and nothing is added to Controls.
            if (this.GisControl == null)
                return;
            this.GisControl.SetProviderType(
                this.OnlineMapElement.Provider,
                this.OnlineMapElement.GisSettings.Color,
                this.OnlineMapElement.GisSettings.Size,
                this.OnlineMapElement.GisSettings.ShowPlacemark,
                this.OnlineMapElement.GisSettings.Language,
                this.OnlineMapElement.GisSettings.Icon,
                this.OnlineMapElement.GisSettings.IconColor);
            // The initial zoom and local caching are set before any geo data is sent.
            this.GisControl.Zoom = 9;
            this.GisControl.AllowLocalCache = true;

            // The data table may not be assigned yet at creation time; the geo commands then
            // arrive only through RefreshChild.
            if (this.DataTable != null)
            {
                // Only the first meter of each type is used; if a kind is absent, FirstOrDefault
                // gives null and a null list is passed for it.
                var geo = GetStringValues(this.DataTable.Meters?.FirstOrDefault(f => f is StiGisMapMeter));
                var color = GetStringValues(this.DataTable.Meters?.FirstOrDefault(f => f is StiGisMapColorMeter));
                var lineSize = GetObjectValues(this.DataTable.Meters?.FirstOrDefault(f => f is StiGisMapLineSizeMeter));
                var description = GetStringValues(this.DataTable.Meters?.FirstOrDefault(f => f is StiGisMapDescriptionMeter));
                this.GisControl.InitGeoCommands(geo, color, lineSize, description);
            }

            this.Child = (Control)this.GisControl;
            base.Controls.Add((Control)this.GisControl);
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);
            // This must come before the meter lookups below, because GetStringValues and
            // GetObjectValues read this.DataTable, not the parameter.
            this.DataTable = dataTable;
            this.IsShowNoResult = dataTable == null;
            this.IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            // Missing or empty data returns before the map control is touched.
            if (this.IsShowNoResult || this.IsShowEmptyData)
                return;

            if (this.GisControl != null)
            {
                var geo = GetStringValues(this.DataTable?.Meters?.FirstOrDefault(f => f is StiGisMapMeter));
                var color = GetStringValues(this.DataTable?.Meters?.FirstOrDefault(f => f is StiGisMapColorMeter));
                var lineSize = GetObjectValues(this.DataTable?.Meters?.FirstOrDefault(f => f is StiGisMapLineSizeMeter));
                var description = GetStringValues(this.DataTable?.Meters?.FirstOrDefault(f => f is StiGisMapDescriptionMeter));
                this.GisControl.InitGeoCommands(geo, color, lineSize, description);
            }
        }

        /// <summary>
        /// The meter's position in Meters is used as the column index into Rows. For example, with
        /// meters [location, color], the color meter has index 1, so column 1 of each row becomes
        /// the list. Returns null when there is no table, no meter, or the meter is not in this
        /// table.
        /// </summary>
        protected List<string> GetStringValues(IStiMeter meter)
        {
            if (this.DataTable == null || meter == null)
                return null;
            var index = this.DataTable.Meters.IndexOf(meter);
            return index == -1 ? null : this.DataTable.Rows.GetStringArrayItem(index).ToList();
        }

        /// <summary>
        /// Uses the same lookup as GetStringValues but keeps the raw values; it is used for line
        /// sizes.
        /// </summary>
        protected List<object> GetObjectValues(IStiMeter meter)
        {
            if (this.DataTable == null || meter == null)
                return null;
            var index = this.DataTable.Meters.IndexOf(meter);
            return index == -1 ? null : this.DataTable.Rows.GetArrayItem(index).ToList();
        }
        #endregion

        public StiGisElementControl(IStiElement element) : base(element)
        {
        }
    }
}
