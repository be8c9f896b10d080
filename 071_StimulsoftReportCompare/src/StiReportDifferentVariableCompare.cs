/*
 * Finds dictionary variables whose name occurs in only one of two reports and reports each as a
 * high-status comparison entry with copy-all, copy and delete actions. ProcessCompare calls
 * DifferentVariables once per direction and concatenates the results. Matching is by name alone,
 * so variables with the same name but different types or values produce no entry.
 */
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Compare
{
    public class StiReportDifferentVariableCompare : StiReportCompare
    {
        #region Properties
        /// <summary>
        /// Element1 holds the variable; null for other elements.
        /// </summary>
        private StiVariable Variable
        {
            get
            {
                return this.Element1 as StiVariable;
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
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentVariableCompareShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                // The message shows the variable name and the report lacking it, labelled via
                // StiCompare.ReportsKeys or by its report name.
                return string.Format(StiLocalizationExt.Get("ReportComparer", "StiReportDifferentVariableCompareLong"),
                    this.Variable.Name,
                    StiCompare.ReportsKeys.ContainsKey(this.Report2.ReportFile) ? StiCompare.ReportsKeys[this.Report2.ReportFile] : this.Report2.ReportName);
            }
        }

        public override StiCompareType CompareType
        {
            get
            {
                return StiCompareType.ReportDifferentVariable;
            }
        }

        public override string Comment
        {
            get
            {
                return StiLocalizationExt.Get("ReportComparer", "StiReportDifferentVariableCompareComment");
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
        /// Each named variable of report1 with no same-named variable in report2 becomes an entry,
        /// with Report1 as the owner and Report2 as the report lacking it.
        /// </summary>
        private static List<StiCompare> DifferentVariables(StiReport report1, StiReport report2)
        {
            #region Different Variables in report1.
            StiVariablesCollection variable1 = report1.Dictionary.Variables;
            StiVariablesCollection variable2 = report2.Dictionary.Variables;

            List<StiCompare> differentVaribles = new List<StiCompare>();

            foreach (StiVariable v1 in variable1)
            {
                bool isFind = false;

                // Variables with a null or empty name are skipped entirely, so they never produce
                // an entry in either direction.
                if (!string.IsNullOrEmpty(v1.Name))
                {
                    foreach (StiVariable v2 in variable2)
                    {
                        if (v1.Name == v2.Name)
                        {
                            isFind = true;
                            // Stops at the first same-named variable, so duplicates in report2
                            // make no difference.
                            break;
                        }
                    }

                    if (!isFind)
                    {
                        StiReportDifferentVariableCompare compare = new StiReportDifferentVariableCompare()
                        {
                            Element1 = v1,
                            Report1 = report1,
                            Report2 = report2
                        };

                        compare.Actions.Add(new StiCopyAllAction(report2));
                        compare.Actions.Add(new StiCopyVariableAction());
                        compare.Actions.Add(new StiDeleteVariableAction());
                        differentVaribles.Add(compare);
                    }
                }
            }
            #endregion

            return differentVaribles;
        }

        /// <summary>
        /// Variables only in report1 come first, then those only in report2.
        /// </summary>
        public override object ProcessCompare(StiReport report1, object object1, StiReport report2, object object2)
        {
            #region Compare variables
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
