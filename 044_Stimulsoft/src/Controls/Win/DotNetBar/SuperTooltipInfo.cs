using System.Drawing;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The content of a super tooltip: a header, a body, a footer and their images.
	/// </summary>
	public class SuperTooltipInfo
	{
		public SuperTooltipInfo()
		{
		}

		public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
		{
			HeaderText=headerText;
			FooterText=footerText;
			BodyText=bodyText;
			BodyImage=bodyImage;
			FooterImage=footerImage;
			Color=color;
		}

		public string HeaderText { get; set; } = "";

		public string FooterText { get; set; } = "";

		public string BodyText { get; set; } = "";

		public Image BodyImage { get; set; }

		public Image FooterImage { get; set; }

		public eTooltipColor Color { get; set; } = eTooltipColor.System;
	}
}
