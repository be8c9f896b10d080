/*
 * Warns about an image component whose picture is large while the report does not keep images in
 * resources. ProcessCheck sets Element so Check can read it. It returns either null or a new
 * instance for the same component that carries a delete-component action. It clears Element in
 * finally, even if Check throws.
 */
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Painters;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.Check
{
	public class StiBigSizeOfTheImageCheck : StiComponentCheck
	{
		#region Properties.override
        public override bool PreviewVisible
		{
			get
			{
				return false;
			}
		}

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
				return string.Format(StiLocalizationExt.Get("CheckComponent", "StiBigSizeOfTheImageCheckLong"), ElementName);
			}
		}

		public override StiCheckStatus Status
		{
			get
			{
				return StiCheckStatus.Warning;
			}
		}		
		#endregion

		#region Methods
		private bool Check()
		{
			var image = Element as StiImage;
            // The size test sums width and height: 800 by 300 gives 1100, which is over 1000, so
            // it warns.
            if (image != null && !image.Report.StoreImagesInResources && image.Image != null && 
                image.Image.Width + image.Image.Height > 1000)
			{
				return true;
			}

			return false;
		}

		public override object ProcessCheck(StiReport report, object obj)
		{
			Element = obj;

			try
			{
				if (Check())
				{
					var check = new StiBigSizeOfTheImageCheck();
					check.Element = obj;

					check.Actions.Add(new StiDeleteComponentAction());

					return check;
				}

				return null;
			}
			finally
			{
				Element = null;
			}
		}
		#endregion
	}
}
