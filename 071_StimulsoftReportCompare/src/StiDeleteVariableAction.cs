#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	/// <summary>
	/// Removes the variable passed as element1 from report1's dictionary variables. Any element
	/// that is not a StiVariable is ignored after ActionEvent has fired, and the second report is
	/// not used.
	/// </summary>
	public class StiDeleteVariableAction : StiAction
	{
		#region Methods.StiAction
		public override string Name
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "Delete");
			}
		}

		public override string Description
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "StiDeleteVariableActionDescription");
			}
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiVariable variable1 = element1 as StiVariable;
			if (variable1 != null)
				report1.Dictionary.Variables.Remove(variable1);
		}
		#endregion Methods.StiAction
	}
}
