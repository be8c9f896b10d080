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

		/// <summary>
		/// Gets or sets whether the header is shown.
		/// </summary>
		public bool HeaderVisible { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the footer of the tooltip is shown.
		/// </summary>
		public bool FooterVisible { get; set; } = true;

		/// <summary>
		/// Gets or sets the help link of the tooltip.
		/// </summary>
		public string Hyperlink { get; set; }

		/// <summary>
		/// Gets or sets the size of the tooltip; empty takes the size of its texts.
		/// </summary>
		public Size CustomSize { get; set; } = Size.Empty;
	}
}
