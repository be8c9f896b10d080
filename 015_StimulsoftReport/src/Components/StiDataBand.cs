using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed once for each row of its data: a data source, a business object, or
    /// a fixed number of rows. A data band can be the detail of a master component.
    /// </summary>
    [Stimulsoft.Report.Components.Design.StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfDataBandDesigner, Stimulsoft.Report.WpfDesign")]
    public class StiDataBand : StiDynamicBand,
        IStiDataSource,
        IStiBusinessObject,
        IStiDataRelation,
        IStiMasterComponent,
        IStiPrintIfDetailEmpty,
        IStiSort,
        IStiFilter,
        IStiKeepGroupTogether,
        IStiKeepHeaderTogether,
        IStiKeepFooterTogether,
        IStiKeepChildTogether,
        IStiKeepDetailsTogether,
        IStiPrintOnAllPages,
        IStiStartNewPage,
        IStiOddEvenStyles
    {
        #region ICloneable
        public override object Clone(bool cloneProperties, bool cloneComponents)
        {
            var band = (StiDataBand)base.Clone(cloneProperties, cloneComponents);

            band.Sort = this.Sort?.Clone() as string[];
            band.filters = this.filters?.Clone() as StiFiltersCollection;

            return band;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty("DataSourceName", DataSourceName);
            jObject.AddPropertyStringNullOrEmpty("BusinessObjectGuid", BusinessObjectGuid);
            jObject.AddPropertyStringNullOrEmpty("DataRelationName", DataRelationName);
            jObject.AddPropertyStringNullOrEmpty("MasterComponent", MasterComponent?.Name);
            jObject.AddPropertyStringArray("Sort", Sort);
            if (filters != null)
                jObject.AddPropertyJObject("Filters", filters.SaveToJsonObject(mode));
            jObject.AddPropertyEnum("FilterMode", FilterMode, StiFilterMode.And);
            jObject.AddPropertyEnum("FilterEngine", FilterEngine, StiFilterEngine.ReportEngine);
            jObject.AddPropertyBool("FilterOn", FilterOn, true);
            jObject.AddPropertyBool("PrintIfDetailEmpty", PrintIfDetailEmpty);
            jObject.AddPropertyBool("PrintOnAllPages", PrintOnAllPages, true);
            jObject.AddPropertyBool("KeepGroupTogether", KeepGroupTogether);
            jObject.AddPropertyBool("KeepHeaderTogether", KeepHeaderTogether, true);
            jObject.AddPropertyBool("KeepFooterTogether", KeepFooterTogether, true);
            jObject.AddPropertyBool("KeepChildTogether", KeepChildTogether, true);
            jObject.AddPropertyEnum("KeepDetails", KeepDetails, StiKeepDetails.None);
            jObject.AddPropertyStringNullOrEmpty("EvenStyle", EvenStyle);
            jObject.AddPropertyStringNullOrEmpty("OddStyle", OddStyle);
            jObject.AddPropertyInt("Columns", Columns);
            jObject.AddPropertyDouble("ColumnWidth", ColumnWidth);
            jObject.AddPropertyDouble("ColumnGaps", ColumnGaps);
            jObject.AddPropertyInt("MinRowsInColumn", MinRowsInColumn);
            jObject.AddPropertyEnum("ColumnDirection", ColumnDirection, StiColumnDirection.AcrossThenDown);
            jObject.AddPropertyBool("RightToLeft", RightToLeft);
            jObject.AddPropertyInt("CountData", CountData);
            jObject.AddPropertyBool("CalcInvisible", CalcInvisible);
            jObject.AddPropertyBool("ResetDataSource", ResetDataSource, true);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "DataSourceName":
                        this.DataSourceName = jProp.Value.ToObject<string>();
                        break;

                    case "BusinessObjectGuid":
                        this.BusinessObjectGuid = jProp.Value.ToObject<string>();
                        break;

                    case "DataRelationName":
                        this.DataRelationName = jProp.Value.ToObject<string>();
                        break;

                    case "MasterComponent":
                        this.jsonMasterComponentName = jProp.Value.ToObject<string>();
                        break;

                    case "Sort":
                        this.Sort = jProp.Value.ToObject<string[]>();
                        break;

                    case "Filters":
                        this.Filters.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "FilterMode":
                        this.FilterMode = (StiFilterMode)Enum.Parse(typeof(StiFilterMode), jProp.Value.ToObject<string>());
                        break;

                    case "FilterEngine":
                        this.FilterEngine = (StiFilterEngine)Enum.Parse(typeof(StiFilterEngine), jProp.Value.ToObject<string>());
                        break;

                    case "FilterOn":
                        this.FilterOn = jProp.Value.ToObject<bool>();
                        break;

                    case "PrintIfDetailEmpty":
                        this.PrintIfDetailEmpty = jProp.Value.ToObject<bool>();
                        break;

                    case "PrintOnAllPages":
                        this.PrintOnAllPages = jProp.Value.ToObject<bool>();
                        break;

                    case "KeepGroupTogether":
                        this.KeepGroupTogether = jProp.Value.ToObject<bool>();
                        break;

                    case "KeepHeaderTogether":
                        this.KeepHeaderTogether = jProp.Value.ToObject<bool>();
                        break;

                    case "KeepFooterTogether":
                        this.KeepFooterTogether = jProp.Value.ToObject<bool>();
                        break;

                    case "KeepChildTogether":
                        this.KeepChildTogether = jProp.Value.ToObject<bool>();
                        break;

                    case "KeepDetails":
                        this.KeepDetails = (StiKeepDetails)Enum.Parse(typeof(StiKeepDetails), jProp.Value.ToObject<string>());
                        break;

                    case "EvenStyle":
                        this.EvenStyle = jProp.Value.ToObject<string>();
                        break;

                    case "OddStyle":
                        this.OddStyle = jProp.Value.ToObject<string>();
                        break;

                    case "Columns":
                        this.Columns = jProp.Value.ToObject<int>();
                        break;

                    case "ColumnWidth":
                        this.ColumnWidth = jProp.Value.ToObject<double>();
                        break;

                    case "ColumnGaps":
                        this.ColumnGaps = jProp.Value.ToObject<double>();
                        break;

                    case "MinRowsInColumn":
                        this.MinRowsInColumn = jProp.Value.ToObject<int>();
                        break;

                    case "ColumnDirection":
                        this.ColumnDirection = (StiColumnDirection)Enum.Parse(typeof(StiColumnDirection), jProp.Value.ToObject<string>());
                        break;

                    case "RightToLeft":
                        this.RightToLeft = jProp.Value.ToObject<bool>();
                        break;

                    case "CountData":
                        this.CountData = jProp.Value.ToObject<int>();
                        break;

                    case "CalcInvisible":
                        this.CalcInvisible = jProp.Value.ToObject<bool>();
                        break;

                    case "ResetDataSource":
                        this.ResetDataSource = jProp.Value.ToObject<bool>();
                        break;
                }
            }
        }

        /// <summary>
        /// The name of the master component read from JSON; the component is found by it when the
        /// master is asked for first, once the whole report is loaded.
        /// </summary>
        private string jsonMasterComponentName;
        #endregion

        #region IStiUnitConvert
        public override void Convert(StiUnit oldUnit, StiUnit newUnit, bool isReportSnapshot = false)
        {
            base.Convert(oldUnit, newUnit, isReportSnapshot);

            this.ColumnWidth = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.ColumnWidth));
            this.ColumnGaps = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.ColumnGaps));
        }
        #endregion

        #region IStiDataSource
        /// <summary>
        /// Gets or sets the name of the data source of the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public virtual string DataSourceName { get; set; } = string.Empty;

        /// <summary>
        /// Gets the data source of the band from the dictionary of its report, or null.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(100)]
        [Editor("Stimulsoft.Report.Components.Design.StiDataSourceEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.DataSource)]
        public virtual StiDataSource DataSource
        {
            get
            {
                if (string.IsNullOrEmpty(DataSourceName)) return null;
                return Report?.Dictionary?.DataSources[DataSourceName];
            }
        }

        /// <summary>
        /// Gets a value which indicates that the band has no data source.
        /// </summary>
        [Browsable(false)]
        public bool IsDataSourceEmpty => DataSource == null;
        #endregion

        #region IStiBusinessObject
        /// <summary>
        /// Gets or sets the unique identifier of the business object of the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        [StiOrder(110)]
        public virtual string BusinessObjectGuid { get; set; } = string.Empty;

        /// <summary>
        /// Gets the business object of the band from the dictionary of its report, or null.
        /// </summary>
        [Browsable(false)]
        public virtual StiBusinessObject BusinessObject
        {
            get
            {
                if (string.IsNullOrEmpty(BusinessObjectGuid)) return null;

                var businessObjects = Report?.Dictionary?.BusinessObjects;
                return businessObjects == null ? null : FindBusinessObject(businessObjects, BusinessObjectGuid);
            }
        }

        private static StiBusinessObject FindBusinessObject(StiBusinessObjectsCollection businessObjects, string guid)
        {
            foreach (StiBusinessObject businessObject in businessObjects)
            {
                if (businessObject.Guid == guid) return businessObject;

                var child = FindBusinessObject(businessObject.BusinessObjects, guid);
                if (child != null) return child;
            }
            return null;
        }

        /// <summary>
        /// Gets a value which indicates that the band has no business object.
        /// </summary>
        [Browsable(false)]
        public bool IsBusinessObjectEmpty => BusinessObject == null;
        #endregion

        #region IStiEnumerator
        private int position;

        /// <summary>
        /// Gets or sets the index of the current row of the data of the band.
        /// </summary>
        [Browsable(false)]
        public virtual int Position
        {
            get
            {
                if (DataSource != null) return DataSource.Position;
                if (BusinessObject != null) return BusinessObject.Position;
                return position;
            }
            set
            {
                if (DataSource != null) DataSource.Position = value;
                else if (BusinessObject != null) BusinessObject.Position = value;
                else position = value;
            }
        }

        /// <summary>
        /// Gets the number of rows of the data of the band; a band without data has CountData rows.
        /// </summary>
        [Browsable(false)]
        public virtual int Count
        {
            get
            {
                if (DataSource != null) return DataSource.Count;
                if (BusinessObject != null) return BusinessObject.Count;
                return CountData;
            }
        }

        private bool isEof;
        [Browsable(false)]
        public virtual bool IsEof
        {
            get
            {
                if (DataSource != null) return DataSource.IsEof;
                if (BusinessObject != null) return BusinessObject.IsEof;
                return isEof;
            }
            set
            {
                if (DataSource != null) DataSource.IsEof = value;
                else if (BusinessObject != null) BusinessObject.IsEof = value;
                else isEof = value;
            }
        }

        private bool isBof;
        [Browsable(false)]
        public virtual bool IsBof
        {
            get
            {
                if (DataSource != null) return DataSource.IsBof;
                if (BusinessObject != null) return BusinessObject.IsBof;
                return isBof;
            }
            set
            {
                if (DataSource != null) DataSource.IsBof = value;
                else if (BusinessObject != null) BusinessObject.IsBof = value;
                else isBof = value;
            }
        }

        [Browsable(false)]
        public virtual bool IsEmpty => Count == 0;

        public virtual void First()
        {
            if (DataSource != null) DataSource.First();
            else if (BusinessObject != null) BusinessObject.First();
            else
            {
                position = 0;
                isBof = true;
                isEof = CountData == 0;
            }
        }

        public virtual void Prior()
        {
            if (DataSource != null) DataSource.Prior();
            else if (BusinessObject != null) BusinessObject.Prior();
            else
            {
                isEof = false;
                if (position <= 0)
                {
                    position = 0;
                    isBof = true;
                }
                else
                    position--;
            }
        }

        public virtual void Next()
        {
            if (DataSource != null) DataSource.Next();
            else if (BusinessObject != null) BusinessObject.Next();
            else
            {
                isBof = false;
                if (position >= CountData - 1)
                {
                    position = Math.Max(0, CountData - 1);
                    isEof = true;
                }
                else
                    position++;
            }
        }

        public virtual void Last()
        {
            if (DataSource != null) DataSource.Last();
            else if (BusinessObject != null) BusinessObject.Last();
            else
            {
                position = Math.Max(0, CountData - 1);
                isEof = true;
                isBof = CountData == 0;
            }
        }
        #endregion

        #region IStiDataRelation
        /// <summary>
        /// Gets or sets the name of the relation which links the data of the band to the data of its master.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public virtual string DataRelationName { get; set; } = string.Empty;

        /// <summary>
        /// Gets the relation of the band from the dictionary of its report, or null.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(120)]
        [Editor("Stimulsoft.Report.Components.Design.StiDataRelationEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.DataRelation)]
        public virtual StiDataRelation DataRelation
        {
            get
            {
                if (string.IsNullOrEmpty(DataRelationName)) return null;
                return Report?.Dictionary?.Relations[DataRelationName];
            }
        }
        #endregion

        #region IStiMasterComponent
        /// <summary>
        /// Gets or sets the master component whose current row selects the rows of this band.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Reference, StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [DefaultValue(null)]
        [StiCategory("Data")]
        [StiOrder(130)]
        [Editor("Stimulsoft.Report.Components.Design.StiMasterComponentEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.MasterComponent)]
        public virtual StiComponent MasterComponent
        {
            get
            {
                return StiMasterComponentHelper.GetMasterComponent(Report, ref jsonMasterComponentName, ref masterComponent);
            }
            set
            {
                masterComponent = value;
                jsonMasterComponentName = null;
            }
        }
        private StiComponent masterComponent;
        #endregion

        #region IStiPrintIfDetailEmpty
        /// <summary>
        /// Gets or sets a value which indicates that the band is printed when its detail data is empty.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool PrintIfDetailEmpty { get; set; }
        #endregion

        #region IStiSort
        /// <summary>
        /// Gets or sets the sorting of the data: pairs of a direction ("ASC" or "DESC") and a column or expression.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [Editor("Stimulsoft.Report.Components.Design.StiSortEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.Sort)]
        public virtual string[] Sort { get; set; } = new string[0];
        #endregion

        #region IStiFilter
        private StiFiltersCollection filters;
        /// <summary>
        /// Gets or sets the filters of the data of the band.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Data")]
        [Editor("Stimulsoft.Report.Components.Design.StiFiltersCollectionEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.Filters)]
        public virtual StiFiltersCollection Filters
        {
            get
            {
                return filters ?? (filters = new StiFiltersCollection());
            }
            set
            {
                filters = value;
            }
        }

        /// <summary>
        /// Gets or sets how the filters are joined.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterMode.And)]
        [StiCategory("Data")]
        public virtual StiFilterMode FilterMode { get; set; } = StiFilterMode.And;

        /// <summary>
        /// Gets or sets a value which indicates that the filters are in force.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Data")]
        public virtual bool FilterOn { get; set; } = true;

        /// <summary>
        /// Gets or sets where the filters are applied: by the report engine or in the SQL query.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterEngine.ReportEngine)]
        [StiCategory("Data")]
        public virtual StiFilterEngine FilterEngine { get; set; } = StiFilterEngine.ReportEngine;
        #endregion

        #region Keep together
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool KeepGroupTogether { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool KeepHeaderTogether { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool KeepFooterTogether { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool KeepChildTogether { get; set; } = true;

        /// <summary>
        /// Gets or sets how the details of a row are kept on one page with it.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiKeepDetails.None)]
        [StiCategory("Behavior")]
        public virtual StiKeepDetails KeepDetails { get; set; } = StiKeepDetails.None;

        /// <summary>
        /// Gets or sets a value which indicates that the details of a row are kept on one page with it.
        /// </summary>
        [Browsable(false)]
        public bool KeepDetailsTogether
        {
            get
            {
                return KeepDetails == StiKeepDetails.KeepDetailsTogether;
            }
            set
            {
                KeepDetails = value ? StiKeepDetails.KeepDetailsTogether : StiKeepDetails.None;
            }
        }
        #endregion

        #region IStiPrintOnAllPages
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool PrintOnAllPages { get; set; } = true;
        #endregion

        #region IStiStartNewPage
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageColumnBreak")]
        public virtual bool StartNewPage { get; set; }

        [StiSerializable]
        [DefaultValue(100f)]
        [StiCategory("PageColumnBreak")]
        public virtual float StartNewPageIfLessThan { get; set; } = 100f;
        #endregion

        #region IStiOddEvenStyles
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Appearance")]
        public virtual string EvenStyle { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Appearance")]
        public virtual string OddStyle { get; set; } = string.Empty;
        #endregion

        #region Columns
        /// <summary>
        /// Gets or sets the number of columns in which the band is printed; 0 and 1 mean no columns.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [StiCategory("Columns")]
        public virtual int Columns { get; set; }

        /// <summary>
        /// Gets or sets the width of a column; 0 means the width is computed from the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [StiCategory("Columns")]
        public virtual double ColumnWidth { get; set; }

        /// <summary>
        /// Gets or sets the gap between columns.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [StiCategory("Columns")]
        public virtual double ColumnGaps { get; set; }

        /// <summary>
        /// Gets or sets the minimal number of rows in a column.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [StiCategory("Columns")]
        public virtual int MinRowsInColumn { get; set; }

        /// <summary>
        /// Gets or sets the order in which the columns are filled.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiColumnDirection.AcrossThenDown)]
        [StiCategory("Columns")]
        public virtual StiColumnDirection ColumnDirection { get; set; } = StiColumnDirection.AcrossThenDown;

        /// <summary>
        /// Gets or sets a value which indicates that the columns are filled from right to left.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Columns")]
        public virtual bool RightToLeft { get; set; }

        /// <summary>
        /// Returns the width of a column: the set column width, or the width of the band shared out among the columns.
        /// </summary>
        public double GetColumnWidth()
        {
            if (ColumnWidth != 0) return ColumnWidth;
            if (Columns < 2) return Width;

            return (Width - ColumnGaps * (Columns - 1)) / Columns;
        }
        #endregion

        #region Data
        /// <summary>
        /// Gets or sets the number of rows which a band without data source prints.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [StiCategory("Data")]
        public virtual int CountData { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the totals take the invisible rows into account.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Data")]
        public virtual bool CalcInvisible { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the data source is moved to its first row before the band is printed.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Data")]
        public virtual bool ResetDataSource { get; set; } = true;

        /// <summary>
        /// Gets or sets the number of the current line of the band in its group, from 1.
        /// </summary>
        [Browsable(false)]
        public int Line { get; set; } = 1;

        /// <summary>
        /// Gets or sets the number of the current line of the band through all its groups, from 1.
        /// </summary>
        [Browsable(false)]
        public int LineThrough { get; set; } = 1;

        /// <summary>
        /// Gets or sets the index of the selected line in the viewer; -1 means none.
        /// </summary>
        [Browsable(false)]
        public int SelectedLine { get; set; } = -1;
        #endregion

        #region Engine
        /// <summary>
        /// Gets what the second engine finds of the band in its container (its header bands).
        /// </summary>
        [Browsable(false)]
        public StiDataBandInfoV2 DataBandInfoV2 { get; } = new StiDataBandInfoV2();
        #endregion

        #region Render events
        /// <summary>
        /// Occurs when the rendering of the band begins.
        /// </summary>
        public event EventHandler BeginRender;

        /// <summary>
        /// Occurs when a row of the band is rendered.
        /// </summary>
        public event EventHandler Rendering;

        /// <summary>
        /// Occurs when the rendering of the band ends.
        /// </summary>
        public event EventHandler EndRender;

        public void InvokeBeginRender()
        {
            BeginRender?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeRendering()
        {
            Rendering?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeEndRender()
        {
            EndRender?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiDataBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiDataBand");

        public override StiComponentType ComponentType => MasterComponent != null ? StiComponentType.Detail : StiComponentType.Master;

        public override int Priority => 25;

        public override int ToolboxPosition => 25;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(225, 234, 247);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(162, 190, 230);
        #endregion

        #region Constructors
        public StiDataBand() : this(RectangleD.Empty)
        {
        }

        public StiDataBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
