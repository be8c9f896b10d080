/*
 * A designer component that shows a table built from dimension and measure columns. It keeps its
 * own serialized infographics position and size, and it exposes a title, border and brush to the
 * property grid. RetriveUsedDataSourceNames reports the data sources its columns draw on. Painting
 * goes through the GDI painter registered for its type, and that painter also supplies the picture
 * when an export renders the table as an image. Docking and size limits are fixed and ignore
 * assignment, and a selected column is kept until the component is deselected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using System.Xml.Serialization;
using System.Resources;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Events;
using System.Windows.Forms.Design;
using Stimulsoft.Report.Data;
using System.Linq;

namespace Stimulsoft.Report.Components
{
    [StiToolbox(true)]
    [StiGdiPainter(typeof(StiInfographicsTableGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiInfographicsTableWpfPainter, Stimulsoft.Report.Wpf, Version=2017.1.7.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiInfographicsTable: StiComponent, IStiInfographicsSize, IStiExportImageExtended, IXUsedData, IStiBorder, IStiBrush
    {
        #region class StiExportData

        /// <summary>
        /// Holds what an export of the table needs: a dictionary from key to value array, a
        /// starting row index, and per-column widths and alignments. The ExportData field carries
        /// one instance.
        /// </summary>
        public class StiExportData
        {
            public Dictionary<object, object[]> Data;
            public int StartRow;
            public double[] ColumnsWidth;
            public StringAlignment[] Alignments;
        }

        #endregion

        #region IStiExportImageExtended

        public virtual System.Drawing.Image GetImage(ref float zoom)
        {
            // Delegates with StiExportFormat.None, so callers without a target format get the same
            // image as from the format-aware overload.
            return GetImage(ref zoom, StiExportFormat.None);
        }

        public virtual System.Drawing.Image GetImage(ref float zoom, StiExportFormat format)
        {
            // The painter is looked up by the runtime type, so a subclass with its own registered
            // GDI painter is drawn by that painter.
            StiPainter painter = StiPainter.GetPainter(this.GetType(), StiGuiMode.Gdi);
            return painter.GetImage(this, ref zoom, format);
        }

        [Browsable(false)]
        public override bool IsExportAsImage(StiExportFormat format)
        {
            // For PDF and SVG the component is not turned into an image. Every other format,
            // including None, takes the image path.
            if (format == StiExportFormat.Pdf)
                return false;

            if (format == StiExportFormat.ImageSvg)
                return false;

            return true;
        }

        #endregion

        #region Properties

        [Browsable(false)]
        public override StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiInfographicsTable;
            }
        }
        
        public override StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            IStiPropertiesHelper helper = propertyGrid.PropertiesHelper;

            StiPropertyCollection properties = new StiPropertyCollection();

            // The title goes under the Main category, while dimensions and measures share one
            // uncategorized group.
            properties.Add(StiPropertyCategories.Main, helper.InfographicsTitle());
                        
            properties.Add(StiPropertyCategories.WithoutCategory, helper.InfographicsTableDimensions(), helper.InfographicsTableMeasures());
                        
            return properties;
        }

        public override StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            // Returns null rather than an empty collection, so callers must check for null before
            // listing events.
            return null;
        }

        /// <summary>
        /// Collects the names of the data sources behind the dimension and measure columns, in
        /// first-seen order and without duplicates. Columns with an empty name are skipped, and so
        /// are columns whose data source the dictionary cannot resolve. Two columns from the same
        /// source yield that source's name once. Report must be set, because the dictionary is read
        /// from it.
        /// </summary>
        public List<string> RetriveUsedDataSourceNames()
        {
            var names = new List<string>();

            foreach (StiDimension dimension in this.dimensions)
            {
                if (string.IsNullOrEmpty(dimension.Column)) continue;

                var dataSource = StiDataColumn.GetDataSourceFromDataColumn(this.Report.Dictionary, dimension.Column);
                if (dataSource != null && !names.Contains(dataSource.Name))
                    names.Add(dataSource.Name);
            }

            foreach (StiMeasure measure in this.Measures)
            {
                if (string.IsNullOrEmpty(measure.Column)) continue;

                var dataSource = StiDataColumn.GetDataSourceFromDataColumn(this.Report.Dictionary, measure.Column);
                if (dataSource != null && !names.Contains(dataSource.Name))
                    names.Add(dataSource.Name);
            }

            return names;
        }

        private StiBorder border = new StiBorder();
        [StiSerializable]
        [StiOrder(120)]
        [Description("Gets or sets border of the component.")]
        [StiCategory("Appearance")]
        [StiPropertyLevel(StiLevel.Basic)]
        public StiBorder Border
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
            }
        }

        /// <summary>
        /// The brush defaults to transparent, so an unstyled table shows what lies beneath it.
        /// </summary>
        private StiBrush brush = new StiSolidBrush(Color.Transparent);
        [StiSerializable]
        [StiOrder(110)]
        [Description("Gets or sets a brush to fill a component.")]
        [StiCategory("Appearance")]
        [StiPropertyLevel(StiLevel.Basic)]
        public StiBrush Brush
        {
            get
            {
                return brush;
            }
            set
            {
                brush = value;
            }
        }

        /// <summary>
        /// These four values implement IStiInfographicsSize. They are serialized but hidden from
        /// both property grids, and they default to zero.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [StiBrowsable(false)]
        [DefaultValue(0.0)]
        public double InfographicsLeft { get; set; }

        [StiSerializable]
        [Browsable(false)]
        [StiBrowsable(false)]
        [DefaultValue(0.0)]
        public double InfographicsTop { get; set; }

        [StiSerializable]
        [Browsable(false)]
        [StiBrowsable(false)]
        [DefaultValue(0.0)]
        public double InfographicsWidth { get; set; }

        [StiSerializable]
        [Browsable(false)]
        [StiBrowsable(false)]
        [DefaultValue(0.0)]
        public double InfographicsHeight { get; set; }

        public override int ToolboxPosition
        {
            get
            {
                return 500;
            }
        }

        public override StiToolboxCategory ToolboxCategory
        {
            get
            {
                return StiToolboxCategory.Components;
            }
        }

        /// <summary>
        /// Docking is fixed at None and the setter discards assignments, so the table never docks.
        /// MinSize and MaxSize below are likewise fixed at empty, and none of the three is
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
        /// Reads and writes pass straight to the base, and the attribute keeps the rectangle out of
        /// serialization.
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

        public override string LocalizedCategory
        {
            get
            {
                return StiLocalization.Get("Report", "Components");
            }
        }

        public override string LocalizedName
        {
            get
            {
                return StiLocalization.Get("Components", "StiTable");
            }
        }

        /// <summary>
        /// The selected column, held as a plain object. IsSelected clears it when the component
        /// loses selection.
        /// </summary>
        internal object SelectedColumn;

        [Browsable(false)]
        public override RectangleD DefaultClientRectangle
        {
            get
            {
                // A new table defaults to 100 by 100 at the origin.
                return new RectangleD(0, 0, 100, 100);
            }
        }

        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                base.IsSelected = value;
                // Because the column is cleared on deselect, a later reselect starts with no
                // column selected.
                if (!value) this.SelectedColumn = null;
            }
        }

        #endregion

        #region Methods

        public override StiComponent CreateNew()
        {
            return new StiInfographicsTable();
        }

        /// <summary>
        /// Holds the StiExportData for this table. It is internal, so only this assembly reads or
        /// writes it.
        /// </summary>
        internal StiExportData ExportData;

        #endregion

        #region Properties.Infographics

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public StiDimensionCollection Dimensions
        {
            get
            {
                return this.dimensions;
            }
            set
            {
                this.dimensions = value;
            }
        }

        /// <summary>
        /// Both collections start empty rather than null, so RetriveUsedDataSourceNames can iterate
        /// them on a new table. The setters accept any value, including null.
        /// </summary>
        StiDimensionCollection dimensions = new StiDimensionCollection();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public StiMeasureCollection Measures
        {
            get
            {
                return this.measures;
            }
            set
            {
                this.measures = value;
            }
        }

        StiMeasureCollection measures = new StiMeasureCollection();

        /// <summary>
        /// Starts as an empty string, which matches its DefaultValue attribute.
        /// </summary>
        string infographicsTitle = string.Empty;
        [StiSerializable]
        [DefaultValue("")]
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

		#endregion

		public StiInfographicsTable()
            : this(RectangleD.Empty)
		{
		}

        public StiInfographicsTable(RectangleD rect)
			: base(rect)
		{
			// Shows the table in the toolbox, whereas StiInfographicsText sets the same flag to
			// false.
			this.PlaceOnToolbox = true;
		}
	}
}
