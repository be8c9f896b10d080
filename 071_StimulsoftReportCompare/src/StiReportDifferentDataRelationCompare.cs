/*
 * Lists data relations defined in one report's dictionary but absent by name from the other's,
 * each as a high-status comparison entry. ProcessCompare runs DifferentVariables in both
 * directions. Copy actions are offered only when CanCopy confirms three things in the other
 * report: the relation's child and parent data sources exist there (looked up by name through
 * FindDataSource), and every referenced column is present (checked by MatchColumns). The delete
 * action is always offered.
 */
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Compare
{
    public class StiReportDifferentDataRelationCompare : StiReportCompare
    {
        #region Properties
        /// <summary>
        /// Element1 holds the relation; null if it holds something else.
        /// </summary>
        private StiDataRelation DataRelation
        {
            get
            {
                return this.Element1 as StiDataRelation;
            }
        }

        private StiReport Report
        {
            get
            {
                return this.Element2 as StiReport;
            }
        }

        #endregion

        #region Methods.Override

        public override string ShortMessage
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentDataRelationCompareShort");
            }
        }

        public override string Comment
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentDataRelationCompareComment");
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.ReportDifferentDataRelation;
            }
        }

        public override string LongMessage
        {
            get
            {
                // Fills the template with the relation name, its child and parent sources, and the
                // label of the report lacking it, taken from StiCompare.ReportsKeys or else the
                // report name.
                return string.Format(StiLocalizationExt.Get("ReportComparer", "StiReportDifferentDataRelationCompareLong"),
                    DataRelation.Name,
                    DataRelation.ChildSource,DataRelation.ParentSource,
                    StiCompare.ReportsKeys.ContainsKey(this.Report2.ReportFile) ? StiCompare.ReportsKeys[this.Report2.ReportFile] : this.Report2.ReportName);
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
        /// Walks report1's data relations; each one with no same-named relation in report2 becomes
        /// an entry whose Report2 is the report lacking it.
        /// </summary>
        private static List<StiCompare> DifferentVariables(StiReport report1, StiReport report2)
        {
            #region Different Variables in report1.
            StiDataRelationsCollection dataRelation1 = report1.Dictionary.Relations;
            StiDataRelationsCollection dataRelation2 = report2.Dictionary.Relations;

            List<StiCompare> differentRelations = new List<StiCompare>();

            foreach (StiDataRelation r1 in dataRelation1)
            {
                bool isFind = false;
                foreach (StiDataRelation r2 in dataRelation2)
                {
                    // Only names are compared, so a same-named relation with other sources or
                    // columns counts as present; the loop stops at the first match.
                    if (r1.Name == r2.Name)
                    {
                        isFind = true;
                        break;
                    }
                }

                if (!isFind)
                {
                    StiReportDifferentDataRelationCompare compare = new StiReportDifferentDataRelationCompare()
                    {
                        Element1 = r1,
                        Report1 = report1,
                        Report2 = report2
                    };

                    // When the sources or columns are not available in report2, only the delete
                    // action is offered.
                    if (CanCopy(r1, report2))
                    {
                        compare.Actions.Add(new StiCopyAllAction(report2));
                        compare.Actions.Add(new StiCopyDataRelationAction());
                    }

                    compare.Actions.Add(new StiDeleteDataRelationAction());
                    differentRelations.Add(compare);
                }
            }
            #endregion

            return differentRelations;
        }

        /// <summary>
        /// True only when both sources are set, report2 has data sources with the same names, and
        /// each column list matches in the corresponding report2 source. A relation with a null
        /// source is never copyable.
        /// </summary>
        private static bool CanCopy(StiDataRelation dataRelation1, StiReport report2)
        {
            StiDataSource childSource = dataRelation1.ChildSource;
            StiDataSource parentSource = dataRelation1.ParentSource;

            string[] childColumns = dataRelation1.ChildColumns;
            string[] parentColumns = dataRelation1.ParentColumns;

            if (childSource != null && parentSource != null)
            {
                StiDataSource childSource2 = FindDataSource(childSource, report2);
                StiDataSource parentSource2 = FindDataSource(parentSource, report2);

                if (childSource2 != null && parentSource2 != null)
                {
                    if (MatchColumns(childColumns, childSource2.Columns) && MatchColumns(parentColumns, parentSource2.Columns))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns report2's first data source with the same name, or null; type and columns are
        /// not compared here.
        /// </summary>
        private static StiDataSource FindDataSource(StiDataSource dataSource1, StiReport report2)
        {
            foreach (StiDataSource d in report2.Dictionary.DataSources)
            {
                if (dataSource1.Name == d.Name)
                {
                    return d;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts how many of the given names occur among the collection's column names and
        /// succeeds when every one was found. An empty array gives 0 == 0 and passes. Example:
        /// names Id and Name checked against columns Id and Code count 1 of 2, so the result is
        /// false.
        /// </summary>
        private static bool MatchColumns(string[] dataColumnsCollection1, StiDataColumnsCollection dataColumnsCollection2)
        {
            int count = dataColumnsCollection1.Length;
            int result = 0;
            foreach (string s in dataColumnsCollection1)
            {
                foreach (StiDataColumn c in dataColumnsCollection2)
                {
                    if (s == c.Name)
                    {
                        result++;
                        break;
                    }
                }
            }

            if (count == result)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Relations only in report1 come first, then those only in report2.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            #region Compare relations
            List<StiCompare> compareList = new List<StiCompare>();
            List<StiCompare> compare1 = DifferentVariables(report1, report2);
            compareList.AddRange(compare1);

            List<StiCompare> compare2 = DifferentVariables(report2, report1);
            compareList.AddRange(compare2);      
            #endregion

            return compareList;
        }
        #endregion
    }
}
