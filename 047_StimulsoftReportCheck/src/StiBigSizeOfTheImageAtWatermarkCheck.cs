/*
 * Reports, as information, a page whose watermark image is large while the report keeps images out
 * of resources. ProcessCheck stores the object in Element for Check to read, then returns a new
 * instance bound to it, or null.
 */
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Painters;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.Check
{
	public class StiBigSizeOfTheImageAtWatermarkCheck : StiPageCheck
	{
		#region Properties.override
        public override string ShortMessage
		{
			get
			{
				return StiLocalizationExt.Get("CheckComponent", "StiBigSizeOfTheImageCheckShort");
			}
		}

		public override string LongMessage
		{
			get
			{
				return string.Format(StiLocalizationExt.Get("CheckComponent", "StiBigSizeOfTheImageAtWatermarkCheckLong"), Element);
			}
		}

		public override StiCheckStatus Status
		{
			get
			{
				return StiCheckStatus.Information;
			}
		}		
		#endregion

		#region Methods
		private bool Check()
		{
			var page = Element as StiPage;
			// Any missing page, watermark or image yields false; size is width plus height, so 600
			// by 500 gives 1100 and is flagged.
			if (page != null && page.Watermark != null && page.Watermark.Image != null && !page.Report.StoreImagesInResources && 
				page.Watermark.Image.Width + page.Watermark.Image.Height > 1000)
			{
				return true;
			}

			return false;
		}


		public override object ProcessCheck(StiReport report, object obj)
		{
			Element = obj;

			if (Check())
			{
				var check = new StiBigSizeOfTheImageAtWatermarkCheck();
				check.Element = obj;

				return check;
			}

			return null;
		}
		#endregion
	}
}
