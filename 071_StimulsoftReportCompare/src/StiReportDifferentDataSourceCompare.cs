/*
 * Reports data sources defined in one report's dictionary whose name does not occur among the
 * other report's data sources, with ProcessCompare running the check in both directions. Each
 * missing source becomes a high-status entry with copy-all, copy and delete actions. Only names
 * are compared, so sources that share a name but differ in type or columns produce no entry.
 */
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Compare
{
    public class StiReportDifferentDataSourceCompare : StiReportCompare
    {
        #region Properties
        /// <summary>
        /// Element1 holds the data source; null for any other element.
        /// </summary>
        private StiDataSource DataSource
        {
            get
            {
                return this.Element1 as StiDataSource;
            }
        }
        #endregion

        #region Methods.Override

        public override string ShortMessage
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentDataSourceCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // The message names the source and the report lacking it, labelled through
                // StiCompare.ReportsKeys when its file has an entry and by report name otherwise.
                return string.Format(StiLocalizationExt.Get("ReportComparer", "StiReportDifferentDataSourceCompareLong"),
                    this.DataSource.Name,
                    StiCompare.ReportsKeys.ContainsKey(this.Report2.ReportFile) ? StiCompare.ReportsKeys[this.Report2.ReportFile] : this.Report2.ReportName);
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.ReportDifferentDataSource;
            }
        }

        public override string Comment
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentDataSourceCompareComment");
            }
        }

        public override StiCompareStatus Status
        {
            get
            {
                return StiCompareStatus.High;
            }
        }

        /// <summary>
        /// Each source of report1 is checked against all of report2's sources; an entry is made
        /// when none shares its name, with Report1 as the owner and Report2 as the report lacking
        /// it.
        /// </summary>
        private static List<StiCompare> DifferentDataSource(StiReport report1, StiReport report2)
        {
            #region Different DataSource in report1.
            StiDataSourcesCollection dataSource1 = report1.Dictionary.DataSources;
            StiDataSourcesCollection dataSource2 = report2.Dictionary.DataSources;

            List<StiCompare> differentDataSource = new List<StiCompare>();

            foreach (StiDataSource d1 in dataSource1)
            {
                bool isFind = false;

                // There is no break after a match, so the inner loop always runs to the end; the
                // outcome is the same because isFind is never reset.
                foreach (StiDataSource d2 in dataSource2)
                {
                    if (d1.Name == d2.Name)
                    {
                        isFind = true;
                    }
                }

                if (!isFind)
                {
                    StiReportDifferentDataSourceCompare compare = new StiReportDifferentDataSourceCompare()
                    {
                        Element1 = d1,
                        Report1 = report1,
                        Report2 = report2
                    };

                    compare.Actions.Add(new StiCopyAllAction(report2));
                    compare.Actions.Add(new StiCopyDataSourceAction());
                    compare.Actions.Add(new StiDeleteDataSourceAction());
                    differentDataSource.Add(compare);
                }
            }
            #endregion

            return differentDataSource;
        }

        /// <summary>
        /// Sources only in report1 come first in the result, followed by sources only in report2.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            #region Compare datasources
            List<StiCompare> compareList = new List<StiCompare>();
            List<StiCompare> compare1 = DifferentDataSource(report1, report2);
            compareList.AddRange(compare1);

            List<StiCompare> compare2 = DifferentDataSource(report2, report1);
            compareList.AddRange(compare2);            
            #endregion

            return compareList;
        }
        #endregion
    }
}
