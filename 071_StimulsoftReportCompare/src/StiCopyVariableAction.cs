/*
 * Copies a variable into the second report. When element1 is a StiVariable, its clone is added to
 * report2's dictionary variables. Any other element leaves report2 unchanged, though ActionEvent
 * has already been raised.
 */
#region Using
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiCopyVariableAction : StiAction
	{
		#region Properties
		public override string Name
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "Copy");
			}
		}

		public override string Description
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "StiCopyVariableActionDescription");
			}
		}
		#endregion

		#region Methods.StiAction
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiVariable variable1 = element1 as StiVariable;
			if (variable1 != null)
			{
			    var variable2 = (StiVariable)variable1.Clone();
				report2.Dictionary.Variables.Add(variable2);
			}
		}
		#endregion
	}
}
