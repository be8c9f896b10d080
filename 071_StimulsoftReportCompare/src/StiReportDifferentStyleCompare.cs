/*
 * Reports styles in one report's style collection that have no style of the same name and exact
 * class in the other. ProcessCompare does both passes itself, swapping Report1 and Report2 in the
 * second pass so that each entry's Report2 is the report lacking the style. Entries carry low
 * status and copy-all, copy and delete actions.
 */
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Compare
{
    public class StiReportDifferentStyleCompare : StiReportCompare
    {
        #region Properties
        private StiBaseStyle ReportStyle1
        {
            get
            {
                return this.Element1 as StiBaseStyle;
            }
        }

        /// <summary>
        /// Report2 of the entry, that is the report lacking the style; LongMessage uses it for the
        /// report label.
        /// </summary>
        private StiReport Report
        {
            get
            {
                return this.Report2;
            }
        }
        #endregion

        #region Methods.Override

        public override string ShortMessage
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentStyleCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // Falls back to the report name when StiCompare.ReportsKeys has no entry for the
                // report's file.
                return string.Format(StiLocalizationExt.Get("ReportComparer", "StiReportDifferentStyleCompareLong"),
                    this.ReportStyle1.Name,
                    StiCompare.ReportsKeys.ContainsKey(this.Report.ReportFile) ? StiCompare.ReportsKeys[this.Report.ReportFile] : this.Report.ReportName);
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.ReportDifferentStyle;
            }
        }

        public override string Comment
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentStyleCompareComment");
            }
        }

        public override StiCompareStatus Status
        {
            get
            {
                return StiCompareStatus.Low;
            }
        }

        /// <summary>
        /// Returns true when stylesCollection2 holds a style with the same name and the same
        /// runtime type, so callers treat false as missing. Example: a style named Header that
        /// exists in both reports but as different style classes fails the type test both ways,
        /// giving one entry per report.
        /// </summary>
        private static bool DifferentStyle(StiBaseStyle style1, StiStylesCollection stylesCollection2)
        {
            foreach (StiBaseStyle s in stylesCollection2)
            {
                if (style1.Name == s.Name && style1.GetType() == s.GetType())
                {
                    return true;
                }
            }
            return false;
        }

        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            #region Compare styles
            List<StiCompare> compareList = new List<StiCompare>();
            StiStylesCollection stylesCollection1 = report1.Styles;
            StiStylesCollection stylesCollection2 = report2.Styles;

            // First pass: styles of report1 missing from report2, with the copy-all action aimed
            // at report2.
            foreach (StiBaseStyle d1 in stylesCollection1)
            {
                if (!DifferentStyle(d1, stylesCollection2))
                {
                    StiReportDifferentStyleCompare compare = new StiReportDifferentStyleCompare()
                    {
                        Element1 = d1,
                        Report1 = report1,
                        Report2 = report2
                    };

                    compare.Actions.Add(new StiCopyAllAction(report2));
                    compare.Actions.Add(new StiCopyStyleAction());
                    compare.Actions.Add(new StiDeleteStyleAction());
                    compareList.Add(compare);
                }
            }

            // Second pass with roles swapped: the copy-all action targets report1, which lacks
            // these styles.
            foreach (StiBaseStyle d2 in stylesCollection2)
            {
                if (!DifferentStyle(d2, stylesCollection1))
                {
                    StiReportDifferentStyleCompare compare = new StiReportDifferentStyleCompare()
                    {
                        Element1 = d2,
                        Report1 = report2,
                        Report2 = report1
                    };

                    compare.Actions.Add(new StiCopyAllAction(report1));
                    compare.Actions.Add(new StiCopyStyleAction());
                    compare.Actions.Add(new StiDeleteStyleAction());
                    compareList.Add(compare);
                }
            }
            #endregion

            return compareList;
        }
        #endregion
    }
}
