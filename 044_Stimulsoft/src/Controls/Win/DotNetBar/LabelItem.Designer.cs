using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The space around the text of a label.
	/// </summary>
	public partial class LabelItem
	{
		[DefaultValue(0)]
		public virtual int PaddingTop { get; set; }

		[DefaultValue(0)]
		public virtual int PaddingBottom { get; set; }

		[DefaultValue(0)]
		public virtual int PaddingLeft { get; set; }

		[DefaultValue(0)]
		public virtual int PaddingRight { get; set; }
	}
}
