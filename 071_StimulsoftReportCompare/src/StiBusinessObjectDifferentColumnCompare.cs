/*
 * Detects columns that exist in one business object but not in its counterpart in the other
 * report. Columns are matched by name and by exact runtime type. ProcessCompare scans in both
 * directions and creates one entry of this same class for each unmatched column. Each entry holds
 * the column, its owning business object and the two reports, ordered so that the report that has
 * the column comes first. Entries carry a High status and offer copy-all, copy-column and
 * delete-column actions.
 */
using System.Collections.Generic;
namespace Stimulsoft.Report.Compare
{
    public class StiBusinessObjectDifferentColumnCompare : StiBusinessObjectsCompare
    {
        #region Properties.Get
        /// <summary>
        /// The unmatched column; ProcessCompare stores it in Element1.
        /// </summary>
        private Dictionary.StiDataColumn DataColumn1
        {
            get
            {
                return this.Element1 as Report.Dictionary.StiDataColumn;
            }
        }

        /// <summary>
        /// The business object that owns the column, read from Element2; its name fills both the
        /// owner slot and the later object slot of the long message.
        /// </summary>
        private Dictionary.StiBusinessObject BusinessObject1
        {
            get
            {
                return this.Element2 as Report.Dictionary.StiBusinessObject;
            }
        }
        #endregion

        public override string ShortMessage
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiBusinessObjectDifferentColumnCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Each report is labeled by its value in the shared ReportsKeys map when its
                // ReportFile is a key there, otherwise by ReportName. Because the second scan
                // swaps Report1 and Report2, the first report named is always the one that holds
                // the column.
                return string.Format(Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiBusinessObjectDifferentColumnCompareLong"),
                    this.DataColumn1.Name,
                    this.BusinessObject1.Name,
                    StiCompare.ReportsKeys.ContainsKey(Report1.ReportFile) ? StiCompare.ReportsKeys[Report1.ReportFile] : Report1.ReportName,
                    this.BusinessObject1.Name,
                    StiCompare.ReportsKeys.ContainsKey(Report2.ReportFile) ? StiCompare.ReportsKeys[Report2.ReportFile] : Report2.ReportName);
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.BusinessObjectDifferentColumn;
            }
        }

        public override string Comment
        {
            get
            {
                return Stimulsoft.Report.Helper.StiLocalizationExt.Get("ReportComparer", "StiBusinessObjectDifferentColumnCompareComment");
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
        /// Returns true on the first column of bo2 that has the same name (ordinal, case-sensitive)
        /// and the same runtime type. A same-named column of another type counts as missing, so it
        /// is reported from both sides. An empty Columns collection yields false.
        /// </summary>
        public bool FindColumn(Dictionary.StiDataColumn column1, Dictionary.StiBusinessObject bo2)
        {
            foreach (Dictionary.StiDataColumn column2 in bo2.Columns)
            {
                if (column1.Name == column2.Name && column1.GetType() == column2.GetType())
                {
                    return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Expects both arguments to be business objects; the results of the casts are used without
        /// a null check. Example: columns {Id, Name} compared with {Id, Title} yield two entries,
        /// Name reported from report1 and Title from report2.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            #region Create result list
            List<StiCompare> result = new List<StiCompare>();
            #endregion

            #region Change in parents components
            var bo1 = object1 as Dictionary.StiBusinessObject;

            var bo2 = object2 as Dictionary.StiBusinessObject;

            foreach (Dictionary.StiDataColumn column1 in bo1.Columns)
            {
                if (!FindColumn(column1, bo2))
                {
                    StiBusinessObjectDifferentColumnCompare mistake = new StiBusinessObjectDifferentColumnCompare
                    {
                        Element1 = column1,
                        Element2 = bo1,
                        Report1 = report1,
                        Report2 = report2
                    };
                    mistake.Actions.Add(new StiCopyAllAction(report2));
                    mistake.Actions.Add(new StiCopyBusinessDataColumnActions());
                    mistake.Actions.Add(new StiDeleteBusinessDataColumnActions());
                    result.Add(mistake);
                }
            }

            // Reverse scan with the roles swapped, so columns present only in the second business
            // object are also caught; duplicates in either collection are each reported.
            foreach (Dictionary.StiDataColumn column2 in bo2.Columns)
            {
                if (!FindColumn(column2, bo1))
                {
                    StiBusinessObjectDifferentColumnCompare mistake = new StiBusinessObjectDifferentColumnCompare
                    {
                        Element1 = column2,
                        Element2 = bo2,
                        Report1 = report2,
                        Report2 = report1
                    };
                    mistake.Actions.Add(new StiCopyAllAction(report2));
                    mistake.Actions.Add(new StiCopyBusinessDataColumnActions());
                    mistake.Actions.Add(new StiDeleteBusinessDataColumnActions());
                    result.Add(mistake);
                }
            }
            #endregion

            return result;
        }
    }
}
