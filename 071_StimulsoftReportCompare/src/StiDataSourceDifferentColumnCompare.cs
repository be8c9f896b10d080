/*
 * Detects columns that exist in one data source but not in its counterpart in the other report.
 * Columns are matched by name and exact runtime type. ProcessCompare scans both directions and
 * creates one entry of this class per unmatched column. Each entry holds the column and its data
 * source, with the report that has the column placed first. Entries carry a High status and offer
 * copy-all, copy-column and delete-column actions.
 */
using System.Collections.Generic;
namespace Stimulsoft.Report.Compare
{
    public class StiDataSourceDifferentColumnCompare : StiDataSourceCompare
    {
        #region Properties.Get
        /// <summary>
        /// The unmatched column, stored in Element1 by ProcessCompare.
        /// </summary>
        private Dictionary.StiDataColumn DataColumn1
        {
            get
            {
                return this.Element1 as Report.Dictionary.StiDataColumn;
            }
        }

        /// <summary>
        /// Derived from the column's own DataSource rather than from Element2, so the message names
        /// whichever data source the column reports as its owner; its name fills two slots of the
        /// message.
        /// </summary>
        private Dictionary.StiDataSource DataSource1
        {
            get
            {
				var dataColumm = DataColumn1;
				var ds = dataColumm.DataSource;

                return ds;
            }
        }
        #endregion

        #region Properties.Override
        public override string ShortMessage
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiDataSourceDifferentColumnCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Reports are labeled by their ReportsKeys value when their ReportFile is a key
                // there, else by ReportName. The second scan swaps Report1 and Report2, so the
                // report named first always holds the column.
                return string.Format(Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiDataSourceDifferentColumnCompareLong"),
                    this.DataColumn1.Name,
                    this.DataSource1.Name,
                    StiCompare.ReportsKeys.ContainsKey(Report1.ReportFile) ? StiCompare.ReportsKeys[Report1.ReportFile] : Report1.ReportName,
                    this.DataSource1.Name,
                    StiCompare.ReportsKeys.ContainsKey(Report2.ReportFile) ? StiCompare.ReportsKeys[Report2.ReportFile] : Report2.ReportName);
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.DataSourceDifferentColumn;
            }
        }

        public override string Comment
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiDataSourceDifferentColumnCompareComment");
            }
        }

        public override StiCompareStatus Status
        {
            get
            {
                return StiCompareStatus.High;
            }
        }
        #endregion

        /// <summary>
        /// Returns true on the first column with the same name (ordinal, case-sensitive) and the
        /// same runtime type. A same-named column of another type counts as missing and is reported
        /// from both sides, and an empty collection yields false.
        /// </summary>
        public bool FindColumn(Dictionary.StiDataColumn column1, Dictionary.StiDataSource dataSource2)
        {
            foreach (Dictionary.StiDataColumn column2 in dataSource2.Columns)
            {
                if (column1.Name == column2.Name && column1.GetType() == column2.GetType())
                {
                    return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Expects both arguments to be data sources; the cast results are used without a null
        /// check. Example: columns {Id, Price} against {Id, Cost} yield two entries, Price from
        /// report1 and Cost from report2.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            #region Create result list
            List<StiCompare> result = new List<StiCompare>();
            #endregion

            #region Change in parents components
            var ds1 = object1 as Dictionary.StiDataSource;

            var ds2 = object2 as Dictionary.StiDataSource;

            foreach (Dictionary.StiDataColumn column1 in ds1.Columns)
            {
                if (!FindColumn(column1, ds2))
                {
                    StiDataSourceDifferentColumnCompare mistake = new StiDataSourceDifferentColumnCompare
                    {
                        Element1 = column1,
                        Element2 = ds1,
                        Report1 = report1,
                        Report2 = report2
                    };
                    mistake.Actions.Add(new StiCopyAllAction(report2));
                    mistake.Actions.Add(new StiCopyDataColumnAction());
                    mistake.Actions.Add(new StiDeleteDataColumnAction());
                    result.Add(mistake);
                }
            }

            // Reverse scan with the roles swapped, so columns present only in the second data
            // source are also reported.
            foreach (Dictionary.StiDataColumn column2 in ds2.Columns)
            {
                if (!FindColumn(column2, ds1))
                {
                    StiDataSourceDifferentColumnCompare mistake = new StiDataSourceDifferentColumnCompare
                    {
                        Element1 = column2,
                        Element2 = ds2,
                        Report1 = report2,
                        Report2 = report1
                    };
                    mistake.Actions.Add(new StiCopyAllAction(report2));
                    mistake.Actions.Add(new StiCopyDataColumnAction());
                    mistake.Actions.Add(new StiDeleteDataColumnAction());
                    result.Add(mistake);
                }
            }
            #endregion

            return result;
        }
    }
}
