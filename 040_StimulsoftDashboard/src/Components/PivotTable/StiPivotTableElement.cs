using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    /// <summary>
    /// The pivot table element.
    /// </summary>
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiPivotTableElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Dashboard.Visualizers.StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiPivotTableElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Report.Painters.StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiPivotTableElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiPivotTableElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Dashboard.Visualizers.StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiPivotTableElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Dashboard.Export.StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiPivotTableElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiPivotTableElement : StiElement, IStiPivotTableElement
    {
        #region IStiDashboardElementStyle
        private StiElementStyleIdent style = StiElementStyleIdent.Auto;
        /// <summary>
        /// The style of the element: a built-in one, its dashboard's (Auto) or the report style that CustomStyleName
        /// names (Custom). A built-in style drops the custom name.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Auto)]
        [Browsable(false)]
        public StiElementStyleIdent Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
                if (value != StiElementStyleIdent.Custom)
                    this.CustomStyleName = string.Empty;
            }
        }

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName { get; set; } = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// The fonts and colors of the pivot table's cells.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiPivotTableCells Cells { get; set; } = new StiPivotTableCells();

        /// <summary>
        /// The conditions of the pivot table's cells (kept in JSON, not in an XML file).
        /// </summary>
        [Browsable(false)]
        public List<IStiPivotTableElementCondition> PivotTableConditions { get; set; } = new List<IStiPivotTableElementCondition>();

        /// <summary>
        /// The dimensions whose values make the rows of the pivot.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiMeterListConverter))]
        [Browsable(false)]
        public List<StiPivotRow> Rows { get; set; } = new List<StiPivotRow>();

        /// <summary>
        /// The dimensions whose values make the columns of the pivot.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiMeterListConverter))]
        [Browsable(false)]
        public List<StiPivotColumn> Columns { get; set; } = new List<StiPivotColumn>();

        /// <summary>
        /// The measures summed in the cells of the pivot.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiMeterListConverter))]
        [Browsable(false)]
        public List<StiPivotSummary> Summaries { get; set; } = new List<StiPivotSummary>();

        /// <summary>
        /// Whether several summaries stand one under another (UpToDown) or side by side.
        /// </summary>
        [StiSerializable]
        [DefaultValue(Stimulsoft.Report.CrossTab.Core.StiSummaryDirection.LeftToRight)]
        [Browsable(false)]
        public Stimulsoft.Report.CrossTab.Core.StiSummaryDirection SummaryDirection { get; set; } = Stimulsoft.Report.CrossTab.Core.StiSummaryDirection.LeftToRight;

        /// <summary>
        /// The text of the totals (empty: the localized "Total").
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string TotalLabel { get; set; } = string.Empty;

        [Browsable(false)]
        public IStiTitle Title { get; set; } = new StiTitle();

        /// <summary>
        /// Gets or sets whether the export is converting the pivot table into a cross-tab.
        /// </summary>
        [Browsable(false)]
        public bool IsPivotTableExporting { get; set; }
        #endregion

        #region Methods.Json
        /// <summary>
        /// The rows, columns and summaries, the cells, conditions, title and style of the pivot, as the table element writes its own.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyJObject(nameof(Rows), StiJsonReportObjectHelper.Serialize.JObjectCollection(Rows, mode));
            jObject.AddPropertyJObject(nameof(Columns), StiJsonReportObjectHelper.Serialize.JObjectCollection(Columns, mode));
            jObject.AddPropertyJObject(nameof(Summaries), StiJsonReportObjectHelper.Serialize.JObjectCollection(Summaries, mode));
            jObject.AddPropertyJObject(nameof(Cells), Cells.SaveToJsonObject(mode));
            jObject.AddPropertyJObject(nameof(PivotTableConditions), StiJsonReportObjectHelper.Serialize.JObjectCollection(PivotTableConditions, mode));
            jObject.AddPropertyJObject(nameof(Title), Title.SaveToJsonObject(mode));
            jObject.AddPropertyEnum(nameof(SummaryDirection), SummaryDirection, Stimulsoft.Report.CrossTab.Core.StiSummaryDirection.LeftToRight);
            jObject.AddPropertyStringNullOrEmpty(nameof(TotalLabel), TotalLabel);
            jObject.AddPropertyEnum(nameof(Style), Style, StiElementStyleIdent.Auto);
            jObject.AddPropertyStringNullOrEmpty(nameof(CustomStyleName), CustomStyleName);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Rows):
                        Rows = ((JObject)property.Value).Properties().Select(p => StiMeterLoader.LoadFromJson((JObject)p.Value)).OfType<StiPivotRow>().ToList();
                        break;

                    case nameof(Columns):
                        Columns = ((JObject)property.Value).Properties().Select(p => StiMeterLoader.LoadFromJson((JObject)p.Value)).OfType<StiPivotColumn>().ToList();
                        break;

                    case nameof(Summaries):
                        Summaries = ((JObject)property.Value).Properties().Select(p => StiMeterLoader.LoadFromJson((JObject)p.Value)).OfType<StiPivotSummary>().ToList();
                        break;

                    case nameof(Cells):
                        Cells.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(PivotTableConditions):
                        PivotTableConditions = ((JObject)property.Value).Properties().Select(p => StiPivotTableElementCondition.LoadFromJson((JObject)p.Value) as IStiPivotTableElementCondition).ToList();
                        break;

                    case nameof(Title):
                        Title = StiTitle.CreateFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(SummaryDirection):
                        SummaryDirection = property.DeserializeEnum<Stimulsoft.Report.CrossTab.Core.StiSummaryDirection>();
                        break;

                    case nameof(TotalLabel):
                        TotalLabel = property.DeserializeString();
                        break;

                    case nameof(Style):
                        Style = property.DeserializeEnum<StiElementStyleIdent>();
                        break;

                    case nameof(CustomStyleName):
                        CustomStyleName = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The copy gets copies of the meters, so it shares no list with this element.
        /// </summary>
        public override object Clone(bool cloneProperties)
        {
            var element = (StiPivotTableElement)base.Clone(cloneProperties);
            element.Rows = Rows.Select(m => (StiPivotRow)m.Clone()).ToList();
            element.Columns = Columns.Select(m => (StiPivotColumn)m.Clone()).ToList();
            element.Summaries = Summaries.Select(m => (StiPivotSummary)m.Clone()).ToList();
            return element;
        }

        public override List<IStiMeter> FetchAllMeters() => GetMeters();

        /// <summary>
        /// The names of the data that the columns, rows and summaries of the pivot read.
        /// </summary>
        public override List<string> RetrieveUsedDataNames() => Stimulsoft.Data.Helpers.StiUsedDataHelper.GetMany(GetMeters());

        /// <summary>
        /// The fonts of the data cells, the row and column headers and the totals.
        /// </summary>
        public System.Drawing.Font GetDataFont() => Cells.Data.Font;

        public System.Drawing.Font GetRowFont() => Cells.Rows.Font;

        public System.Drawing.Font GetColumnFont() => Cells.Columns.Font;

        public System.Drawing.Font GetTotalFont() => Cells.Totals.Font;

        /// <summary>
        /// The columns, rows and summaries of the pivot, as meters.
        /// </summary>
        public List<StiMeter> GetAllMeters() => GetMeters().Cast<StiMeter>().ToList();

        /// <summary>
        /// The columns, rows and summaries of the pivot, in a new list.
        /// </summary>
        public override List<IStiMeter> GetMeters()
        {
            var meters = new List<IStiMeter>();
            meters.AddRange(Columns);
            meters.AddRange(Rows);
            meters.AddRange(Summaries);
            return meters;
        }
        #endregion
    }
}
