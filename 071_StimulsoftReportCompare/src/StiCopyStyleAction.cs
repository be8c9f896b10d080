/*
 * Copies a style from the first report by cloning element1 and adding the clone to report2's style
 * collection. If the clone is not a StiBaseStyle, nothing is added, though ActionEvent has already
 * been raised.
 */
#region Using
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiCopyStyleAction : StiAction
	{
		#region Methods.StiAction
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
				return StiLocalizationExt.Get("ReportComparer", "StiCopyStyleActionDescription");
			}
		}

		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiBaseStyle style = (element1 as StiBaseStyle).Clone() as StiBaseStyle;
			if (style != null)
                report2.Styles.Add(style);
		}
		#endregion Methods.StiAction
	}
}
