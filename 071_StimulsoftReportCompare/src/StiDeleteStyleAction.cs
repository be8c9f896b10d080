#region Using
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	/// <summary>
	/// Removes the style passed as element1 from report1's style collection. If element1 is not a
	/// StiBaseStyle, nothing changes, though ActionEvent has already been raised.
	/// </summary>
	public class StiDeleteStyleAction : StiAction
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
				return StiLocalizationExt.Get("ReportComparer", "StiDeleteStyleActionDescription");
			}
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiBaseStyle style = element1 as StiBaseStyle;
            if (style != null)
                report1.Styles.Remove(style);
		}
		#endregion Methods.StiAction
	}
}
