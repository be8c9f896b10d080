/*
 * Shows an online map element through a GIS map control instead of a browser page. CreateChild
 * gets the WPF map control from a repaint helper and configures it from the element's provider and
 * GIS settings. When data exists, it sends four columns to the control, picked by meter type:
 * region, color, line size and description. RefreshChild swaps in a new data table, drops the
 * cached map data and sends the same four columns again to the control that already exists.
 * MapData is computed from the current table on first read and kept until the next refresh.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Gis;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Data.Extensions;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.OnlineMap
{
    public class StiWpfGisMapElementControl : StiWpfAtomElementControl
    {
        /// <summary>
        /// Backing cache for MapData; null means it has not been computed yet or was cleared by
        /// RefreshChild.
        /// </summary>
        private Hashtable mapData;

        #region Properties
        /// <summary>
        /// Set in CreateChild; it stays null when the helper returns no control, and RefreshChild
        /// then skips sending data.
        /// </summary>
        private IStiGisMapControl? GisControl { get; set; }

        protected StiOnlineMapElement? OnlineMapElement => this.Element as StiOnlineMapElement;

        /// <summary>
        /// Computed lazily from DataTable and the element, so a read after RefreshChild reflects
        /// the new table.
        /// </summary>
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
            // Asks the element data cache for the element's table with every request option.
            return Report.Dashboard.StiElementDataCache.GetOrCreate(this.Element, Data.Engine.StiDataRequestOption.All);
        }

        public override void CreateChild()
        {
            var font = StiWpfV3ThemeHelper.Resources.GetStimulsoftFontFamily();
            // The helper may return null, in which case neither Child nor Content is assigned.
            GisControl = Base.Gis.StiGisMapRepaintHelper.CreateWpfControl(font);
            if (GisControl == null)
                return;

            GisControl.SetProviderType(
                this.OnlineMapElement.Provider,
                this.OnlineMapElement.GisSettings.Color,
                this.OnlineMapElement.GisSettings.Size,
                this.OnlineMapElement.GisSettings.ShowPlacemark,
                this.OnlineMapElement.GisSettings.Language,
                this.OnlineMapElement.GisSettings.Icon,
                this.OnlineMapElement.GisSettings.IconColor);

            // The starting zoom is fixed at 9 and does not come from the element's settings.
            GisControl.Zoom = 9;
            GisControl.AllowLocalCache = true;

            if (DataTable != null)
            {
                // Each role uses the first meter of that type; a missing meter yields a null list
                // for that argument.
                var region = GetStringValues(this.DataTable.Meters?.FirstOrDefault(f => f is StiGisMapMeter));
                var color = GetStringValues(this.DataTable.Meters?.FirstOrDefault(f => f is StiGisMapColorMeter));
                var lineSize = GetObjectValues(this.DataTable.Meters?.FirstOrDefault(f => f is StiGisMapLineSizeMeter));
                var description = GetStringValues(this.DataTable.Meters?.FirstOrDefault(f => f is StiGisMapDescriptionMeter));

                GisControl.InitGeoCommands(region, color, lineSize, description);
            }

            // The same control instance serves as both Child and Content.
            Child = (UIElement)GisControl;

            this.Content = this.GisControl;
        }

        public override void RefreshChild(Data.Engine.StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // DataTable must be assigned before the lookups below, because GetStringValues and
            // GetObjectValues read this.DataTable.
            DataTable = dataTable;
            this.Atom.DataTable = dataTable;
            // Clearing the cache makes the next MapData read recompute from the new table.
            this.mapData = null;
            // Only a null table counts as no result here; an empty table still reaches
            // InitGeoCommands.
            IsShowNoResult = DataTable == null;
            if (IsShowNoResult)
                return;

            if (GisControl != null)
            {
                var region = GetStringValues(this.DataTable?.Meters?.FirstOrDefault(f => f is StiGisMapMeter));
                var color = GetStringValues(this.DataTable?.Meters?.FirstOrDefault(f => f is StiGisMapColorMeter));
                var lineSize = GetObjectValues(this.DataTable?.Meters?.FirstOrDefault(f => f is StiGisMapLineSizeMeter));
                var description = GetStringValues(this.DataTable?.Meters?.FirstOrDefault(f => f is StiGisMapDescriptionMeter));

                GisControl.InitGeoCommands(region, color, lineSize, description);
            }
        }

        /// <summary>
        /// Uses the meter's position in Meters as the column index into every row. For example,
        /// with meters [region, color] and rows [["A","red"],["B","blue"]], the color meter has
        /// index 1 and gives ["red","blue"]. Returns null when there is no table or meter, or when
        /// the meter is not in Meters.
        /// </summary>
        protected List<string> GetStringValues(Base.Meters.IStiMeter meter)
        {
            if (this.DataTable == null || meter == null)
                return null;
            var index = this.DataTable.Meters.IndexOf(meter);
            if (index == -1)
                return null;
            // Rows is cast to a list of object arrays, one array per row, before the column is
            // extracted.
            return ((List<object[]>)this.DataTable.Rows).GetStringArrayItem(index).ToList();
        }

        /// <summary>
        /// Same lookup as GetStringValues, but keeps the raw objects; it is used for the line-size
        /// column.
        /// </summary>
        protected List<object> GetObjectValues(Base.Meters.IStiMeter meter)
        {
            if (this.DataTable == null || meter == null)
                return null;
            var index = this.DataTable.Meters.IndexOf(meter);
            if (index == -1)
                return null;
            return ((List<object[]>)this.DataTable.Rows).GetArrayItem(index).ToList();
        }
        #endregion

        #region Ctor
        public StiWpfGisMapElementControl(StiWpfDashboardViewerControl viewer, Report.Dashboard.IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
