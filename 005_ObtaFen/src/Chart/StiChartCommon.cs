/*
 * Wraps one StiChart and exposes a set of its layout and data-binding properties, each getter and
 * setter forwarding straight to that chart, so the wrapper keeps no state beyond the chart
 * reference. Any value set here lands on the chart at once, and any read reflects the chart's
 * current value. DataSource, BusinessObject and DataRelation can only be read through this class.
 * Several properties carry a StiWpfEditor attribute naming the kind of editor they use. The chart
 * must be supplied and non-null before any property is used, because every accessor dereferences
 * it.
 */
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Chart
{
    public sealed class StiChartCommon
    {
        /// <summary>
        /// Public and writable, so assigning another chart here redirects every property of this
        /// wrapper to that chart.
        /// </summary>
        public StiChart Chart;

        /// <summary>
        /// No null check: a null chart is accepted here and only fails later, when a property is
        /// read or written.
        /// </summary>
        public StiChartCommon(StiChart chart)
        {
            Chart = chart;
        }

        public bool AllowApplyStyle
        {
            get
            {
                return Chart.AllowApplyStyle;
            }
            set
            {
                Chart.AllowApplyStyle = value;
            }
        }

        public bool ProcessAtEnd
        {
            get
            {
                return Chart.ProcessAtEnd;
            }
            set
            {
                Chart.ProcessAtEnd = value;
            }
        }

        public int HorSpacing
        {
            get
            {
                return Chart.HorSpacing;
            }
            set
            {
                Chart.HorSpacing = value;
            }
        }

        public int VertSpacing
        {
            get
            {
                return Chart.VertSpacing;
            }
            set
            {
                Chart.VertSpacing = value;
            }
        }

        public StiImageRotation Rotation
        {
            get
            {
                return Chart.Rotation;
            }
            set
            {
                Chart.Rotation = value;
            }
        }


        /// <summary>
        /// DataSource has a getter only, so the binding can be read through this wrapper but not
        /// replaced from it.
        /// </summary>
        [StiWpfEditor(StiWpfEditorType.DataSource)]
        public StiDataSource DataSource
        {
            get
            {
                return Chart.DataSource;
            }
        }

        /// <summary>
        /// Read-only like DataSource; edited through the business object editor.
        /// </summary>
        [StiWpfEditor(StiWpfEditorType.BusinessObject)]
        public StiBusinessObject BusinessObject
        {
            get
            {
                return Chart.BusinessObject;
            }
        }

        [StiWpfEditor(StiWpfEditorType.DataRelation)]
        public StiDataRelation DataRelation
        {
            get
            {
                return Chart.DataRelation;
            }
        }

        /// <summary>
        /// Of the editor-tagged properties, only MasterComponent, Filters and Sort can also be set
        /// through this wrapper.
        /// </summary>
        [StiWpfEditor(StiWpfEditorType.MasterComponent)]
        public StiComponent MasterComponent
        {
            get
            {
                return Chart.MasterComponent;
            }
            set
            {
                Chart.MasterComponent = value;
            }
        }

        public int CountData
        {
            get
            {
                return Chart.CountData;
            }
            set
            {
                Chart.CountData = value;
            }
        }

        public bool FilterOn
        {
            get
            {
                return Chart.FilterOn;
            }
            set
            {
                Chart.FilterOn = value;
            }
        }

        /// <summary>
        /// The setter replaces the chart's whole filter collection with the one given; it does not
        /// merge.
        /// </summary>
        [StiWpfEditor(StiWpfEditorType.Filters)]
        public StiFiltersCollection Filters
        {
            get
            {
                return Chart.Filters;
            }
            set
            {
                Chart.Filters = value;
            }
        }

        /// <summary>
        /// The setter assigns the given array as the chart's sort setting, replacing the previous
        /// one.
        /// </summary>
        [StiWpfEditor(StiWpfEditorType.Sort)]
        public string[] Sort
        {
            get
            {
                return Chart.Sort;
            }
            set
            {
                Chart.Sort = value;
            }
        }
    }
}
