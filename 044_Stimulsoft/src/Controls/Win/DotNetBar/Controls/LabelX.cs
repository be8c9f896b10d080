using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar.Controls
{
	/// <summary>
	/// A label with an element style.
	/// </summary>
	[ToolboxItem(true)]
	public class LabelX: Label
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		[DefaultValue(false)]
		public bool WordWrap { get; set; }
	}
}
