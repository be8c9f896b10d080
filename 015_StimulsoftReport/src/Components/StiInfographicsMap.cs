/*
 * Defines an infographics map component. It is a map with a title, four serializable infographics
 * coordinates and five optional data column dimensions for key, name, value, group and colour.
 * RetriveUsedDataSourceNames resolves whichever of those dimensions are set through the report
 * dictionary to list the data sources the map reads. The designer grid shows map options under
 * Main and the five column editors without a category, and docking and size limits are fixed off.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Design;
using System.Windows.Forms;

using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Report.Maps;
namespace Stimulsoft.Report.Components
{
    [StiWpfPainter("Stimulsoft.Report.Painters.StiInfographicsMapWpfPainter, Stimulsoft.Report.Wpf, Version=2017.1.7.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiToolbox(true)]
    public class StiInfographicsMap : StiMap, IStiInfographicsSize, Stimulsoft.Report.Data.IXUsedData
    {
        #region Properties

        /// <summary>
        /// Checks the five dimensions in a fixed order: key, name, value, group, colour. It skips
        /// any dimension that is null or has an empty Column, and any column that resolves to no
        /// data source. Names are kept once each in first-seen order; for example, key and value
        /// columns from one source plus a colour column from another give two names. A new map has
        /// all five dimensions null and returns an empty list.
        /// </summary>
        public List<string> RetriveUsedDataSourceNames()
        {
            var usedDatasNames = new List<string>();

            if (DataColumnKeyDimension != null && !string.IsNullOrEmpty(DataColumnKeyDimension.Column))
            {
                // Report must be set here, because its Dictionary resolves the column to a data
                // source.
                StiDataSource ds = StiDataColumn.GetDataSourceFromDataColumn(Report.Dictionary, DataColumnKeyDimension.Column);
                if (ds != null && !usedDatasNames.Contains(ds.Name)) usedDatasNames.Add(ds.Name);
            }
            if (DataColumnNameDimension != null && !string.IsNullOrEmpty(DataColumnNameDimension.Column))
            {
                StiDataSource ds = StiDataColumn.GetDataSourceFromDataColumn(Report.Dictionary, DataColumnNameDimension.Column);
                if (ds != null && !usedDatasNames.Contains(ds.Name)) usedDatasNames.Add(ds.Name);
            }
            if (DataColumnValueDimension != null && !string.IsNullOrEmpty(DataColumnValueDimension.Column))
            {
                StiDataSource ds = StiDataColumn.GetDataSourceFromDataColumn(Report.Dictionary, DataColumnValueDimension.Column);
                if (ds != null && !usedDatasNames.Contains(ds.Name)) usedDatasNames.Add(ds.Name);
            }
            if (DataColumnGroupDimension != null && !string.IsNullOrEmpty(DataColumnGroupDimension.Column))
            {
                StiDataSource ds = StiDataColumn.GetDataSourceFromDataColumn(Report.Dictionary, DataColumnGroupDimension.Column);
                if (ds != null && !usedDatasNames.Contains(ds.Name)) usedDatasNames.Add(ds.Name);
            }
            if (DataColumnColorDimension != null && !string.IsNullOrEmpty(DataColumnColorDimension.Column))
            {
                StiDataSource ds = StiDataColumn.GetDataSourceFromDataColumn(Report.Dictionary, DataColumnColorDimension.Column);
                if (ds != null && !usedDatasNames.Contains(ds.Name)) usedDatasNames.Add(ds.Name);
            }

            return usedDatasNames;
        }


        [Browsable(false)]
        public override StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiInfographicsMap;
            }
        }

        /// <summary>
        /// The level is ignored. Main gets the title, map id, map type, legend, value and stretch
        /// entries, and the five data column editors go without a category.
        /// </summary>
        public override StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            StiPropertyCollection propertys = new StiPropertyCollection();
            var p = propertyGrid.PropertiesHelper;

            StiPropertyObject[] props = new StiPropertyObject[] {
                p.InfographicsTitle(),
                p.InfographicsMapID(),
                p.InfographicsMapType(),
                p.InfographicsShowLegend(),
                p.InfographicsShowValue(),
                p.InfographicsStretch()
            };
            propertys.Add(StiPropertyCategories.Main, props);

            props = new StiPropertyObject[] {
                p.InfographicsMapDataColumnKeyDimension(),
                p.InfographicsMapDataColumnNameDimension(),
                p.InfographicsMapDataColumnValueDimension(),
                p.InfographicsMapDataColumnGroupDimension(),
                p.InfographicsMapDataColumnColorDimension()
            };
            propertys.Add(StiPropertyCategories.WithoutCategory, props);

            return propertys;
        }

        /// <summary>
        /// Returns null instead of an event collection, so this component lists no events of its
        /// own.
        /// </summary>
        public override StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            return null;
        }

        /// <summary>
        /// Position and size of the element in infographics coordinates. They are serialized,
        /// hidden from both property grids and 0 by default.
        /// </summary>
        [Browsable(false), StiBrowsable(false), DefaultValue(0.0)]
        [StiSerializable]
        public double InfographicsLeft { get; set; }

        [StiSerializable]
        [Browsable(false), StiBrowsable(false), DefaultValue(0.0)]
        public double InfographicsTop { get; set; }

        [StiSerializable]
        [Browsable(false), DefaultValue(0.0), StiBrowsable(false)]
        public double InfographicsWidth { get; set; }

        [Browsable(false), StiBrowsable(false), StiSerializable, DefaultValue(0.0)]
        public double InfographicsHeight { get; set; }

        /// <summary>
        /// The setter discards the value, so the map never docks, and the forced value is not
        /// serialized.
        /// </summary>
        [StiNonSerialized]
        public override StiDockStyle DockStyle
        {
            get
            {
                return StiDockStyle.None;
            }
            set
            {
            }
        }

        /// <summary>
        /// Both size limits read as SizeD.Empty and ignore assignments, so any limit set on this
        /// component is dropped.
        /// </summary>
        [StiNonSerialized]
        public override SizeD MinSize
        {
            get
            {
                return SizeD.Empty;
            }
            set
            {
            }
        }

        [StiNonSerialized]
        public override SizeD MaxSize
        {
            get
            {
                return SizeD.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// Passes straight through to the base rectangle; the override exists here only to carry
        /// StiNonSerialized.
        /// </summary>
        [StiNonSerialized]
        public override RectangleD ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
            set
            {
                base.ClientRectangle = value;
            }
        }

        #region IStiToolbox override
        /// <summary>
        /// Position in the toolbox; the infographics chart uses 501.
        /// </summary>
        public override int ToolboxPosition
        {
            get
            {
                return 502;
            }
        }

        public override StiToolboxCategory ToolboxCategory
        {
            get
            {
                return StiToolboxCategory.Components;
            }
        }

        public override string LocalizedCategory
        {
            get
            {
                return StiLocalization.Get("Report", "Components");
            }
        }
        #endregion
        #endregion

        #region Methods


        public override StiComponent CreateNew()
        {
            return new StiInfographicsMap();
        }
        #endregion

        /// <summary>
        /// Each dimension is serialized as a nested object and starts null, since nothing assigns
        /// it on construction. RetriveUsedDataSourceNames reads the Column of each one that is set.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class), Browsable(false)]
        public StiMapDimension DataColumnKeyDimension { get; set; }

        [StiSerializable(StiSerializationVisibility.Class), Browsable(false)]
        public StiMapDimension DataColumnNameDimension { get; set; }

        [StiSerializable(StiSerializationVisibility.Class), Browsable(false)]
        public StiMapDimension DataColumnValueDimension { get; set; }

        [StiSerializable(StiSerializationVisibility.Class), Browsable(false)]
        public StiMapDimension DataColumnGroupDimension { get; set; }

        [StiSerializable(StiSerializationVisibility.Class), Browsable(false)]
        public StiMapDimension DataColumnColorDimension { get; set; }

        /// <summary>
        /// Title text, empty by default and serialized, edited through the InfographicsTitle entry
        /// under Main.
        /// </summary>
        [StiSerializable, DefaultValue("")]
        public string InfographicsTitle
        {
            get
            {
                return this.infographicsTitle;
            }
            set
            {
                this.infographicsTitle = value;
            }
        }

        public StiInfographicsMap()
            : this(RectangleD.Empty)
        { }

        /// <summary>
        /// Only the base map is set up here, so the five dimensions stay null until they are
        /// assigned.
        /// </summary>
        public StiInfographicsMap(RectangleD rect)
            : base(rect)
        {

        }

        private string infographicsTitle = string.Empty;
    }
}
