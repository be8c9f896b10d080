/*
 * Batch action that replays the individual copy actions of many comparison results at once. Invoke
 * takes the list of StiCompare results in element1 and a full type name in element2. For each
 * result of that exact type, it runs the result's qualifying copy actions, passing the result's
 * own reports and elements.
 */
#region Using
using System.Collections.Generic;
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Compare
{
    /// <summary>
    /// Represents the action's copy of all differences.
    /// </summary>
    public class StiCopyAllAction : StiAction
    {
        private StiReport report;

        private StiReport Report
        {
            get { return report; }
            set { report = value; }
        }

        #region Properties
        public override string Name
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "CopyAll");
			}
		}

		public override string Description
		{
			get
			{
                // The report's file is the key into StiCompare.ReportsKeys, and the text found
                // there fills the localized template.
                return string.Format(StiLocalizationExt.Get("ReportComparer", "StiCopyAllActionDescription"), StiCompare.ReportsKeys[report.ReportFile]);
			}
		}
		#endregion

		#region Methods.StiAction

		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			string classTypeFullName = element2 as string;
			base.Invoke(report1, element1, report2, element2);
			
			foreach (StiCompare compareElement in element1 as List<StiCompare>)
			{
				if (compareElement.GetType().ToString() == classTypeFullName)
				{
					foreach (StiAction action in compareElement.Actions)
					{
						// Only enabled actions whose class name starts with StiCopy, but not
						// StiCopyAll, run, and only for results whose Report1 is the report passed
						// in; this keeps batch actions from invoking one another.
						if ((action.GetType().Name.StartsWith("StiCopy")) &&
							!(action.GetType().Name.StartsWith("StiCopyAll")) &&
							action.Enabled &&
							compareElement.Report1 == report1)
							action.Invoke(compareElement.Report1, compareElement.Element1, compareElement.Report2, compareElement.Element2);

					}
				}
			}
		}
		#endregion

        #region Constructors
        public StiCopyAllAction(StiReport report1)
        {
            report = report1;
        }		 
		#endregion
     }
}
