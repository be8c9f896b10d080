/*
 * Writes the toolbar's left and right arrow images as raw HTML, both hidden at first, with ids
 * prefixed by the viewer id.
 */
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Stimulsoft.Report.MvcMobile
{
	#region class StiToolBarArrows
	internal class StiToolBarArrows : Panel
	{
		#region Fields
		private StiMvcMobileViewerOptions options;
		#endregion

		#region Methods
		protected override void Render(HtmlTextWriter writer)
		{
			// The base Render is not called, so only these two img tags are written, with their
			// sources taken from embedded web resources.
			writer.Write(string.Format(@"<img class=""stiToolBarArrow"" id=""{0}ArrowLeft"" style=""left: 1px; display: none;"" src=""{1}""><img class=""stiToolBarArrow"" id=""{0}ArrowRight"" style=""right: 1px; display: none;"" src=""{2}"">",
				options.ViewerID,
				StiMvcHelper.GetWebResourceUrl("Images.ArrowLeft.png"),
				StiMvcHelper.GetWebResourceUrl("Images.ArrowRight.png")));
		}

		/// <summary>
		/// Options must not be null, since Render reads ViewerID from them.
		/// </summary>
		public StiToolBarArrows(StiMvcMobileViewerOptions options)
		{
			this.options = options;
		}
		#endregion
	}
	#endregion
}
