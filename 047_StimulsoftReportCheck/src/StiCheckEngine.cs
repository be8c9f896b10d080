#region Using
using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Runs the registered checks over a report: each check over the elements of its object type.
    /// A check runs when it is enabled in the user's settings and its switch of StiCheckOptions.Checks is on.
    /// </summary>
    public class StiCheckEngine
    {
        #region Fields
        private static List<StiCheck> checks;
        #endregion

        #region Properties
        /// <summary>
        /// One instance of each check; these instances act as the checkers.
        /// </summary>
        public static List<StiCheck> Checks
        {
            get
            {
                if (checks == null)
                {
                    checks = new List<StiCheck>
                    {
                        new StiSubReportPageZeroCheck(),
                        new StiBigSizeOfTheImageCheck(),
                        new StiBigSizeOfTheImageAtWatermarkCheck(),
                        new StiUserFunctionScriptAtInterpretationCheck()
                    };
                }
                return checks;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The switch of StiCheckOptions.Checks that turns the check on or off; a check without a switch is on.
        /// </summary>
        private static bool IsCheckOn(StiCheck check)
        {
            if (check is StiSubReportPageZeroCheck) return StiCheckOptions.Checks.SubReportPageZeroCheck;
            if (check is StiBigSizeOfTheImageAtWatermarkCheck) return StiCheckOptions.Checks.BigSizeOfTheImageAtWatermarkCheck;
            return true;
        }

        /// <summary>
        /// The elements of the report that checks of the object type look at.
        /// </summary>
        private static IEnumerable<object> GetElements(StiReport report, StiCheckObjectType objectType)
        {
            switch (objectType)
            {
                case StiCheckObjectType.Report:
                    yield return report;
                    break;

                case StiCheckObjectType.Page:
                    foreach (StiPage page in report.Pages)
                        yield return page;
                    break;

                case StiCheckObjectType.Component:
                    foreach (StiComponent component in report.GetComponents())
                        yield return component;
                    break;

                case StiCheckObjectType.UserFunction:
                    foreach (StiUserFunction function in report.Dictionary.UserFunctions)
                        yield return function;
                    break;
            }
        }

        /// <summary>
        /// Returns the problems found in the report, one check for each element with a problem.
        /// </summary>
        public List<StiCheck> CheckReport(StiReport report)
        {
            var result = new List<StiCheck>();
            if (report == null) return result;

            foreach (var check in Checks)
            {
                if (!IsCheckOn(check) || !check.Enabled) continue;

                foreach (var element in GetElements(report, check.ObjectType))
                {
                    var found = check.ProcessCheck(report, element) as StiCheck;
                    if (found != null) result.Add(found);
                }
            }

            return result;
        }
        #endregion
    }
}
