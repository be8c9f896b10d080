/*
 * Flags a subreport component that has no subreport page and does not use an external report,
 * reporting it as an error that offers a delete-component action. ProcessCheck sets Element only
 * for the duration of the check and then clears it.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Helper;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.Check
{
	public class StiSubReportPageZeroCheck : StiComponentCheck
	{		
        public override bool PreviewVisible
        {
            get
            {
                return true;
            }
        }

        public override string ShortMessage
        {
            get
            {
                return StiLocalizationExt.Get("CheckComponent", "StiSubReportPageZeroCheckShort");
            }
        }

        public override string LongMessage
        {
            get
            {
                return string.Format(StiLocalizationExt.Get("CheckComponent", "StiSubReportPageZeroCheckLong"), this.ElementName);
            }
        }

		public override StiCheckStatus Status
		{
			get
			{
				return  StiCheckStatus.Error;
			}
		}

        #region Methods
        private bool Check()
        {
            var subReport = this.Element as StiSubReport;
            // True only for a StiSubReport whose SubReportPage is null and whose UseExternalReport
            // is false; any other object type yields false.
            if ((subReport != null) && (subReport.SubReportPage == null) && (!subReport.UseExternalReport)) return true;
            return false;
        }		

		public override object ProcessCheck(StiReport report, object obj)
		{
			this.Element = obj;
			
			try
			{
				bool ret = Check();
				if (ret)
				{
					// A separate instance is returned so the result keeps its own Element after
					// this instance's Element is cleared in the finally block.
					var newCheck = new StiSubReportPageZeroCheck();
					newCheck.Element = obj;
					newCheck.Actions.Add(new StiDeleteComponentAction());
					return newCheck;
				}
						
				return null;
			}
			finally
			{
				// Runs even if Check throws, so this instance holds no element reference between
				// calls.
				this.Element = null;
			}

		}
	
		#endregion
	}
}
