using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Win.DotNetBar.Controls
{
	/// <summary>
	/// A check box with an element style and a value for its checked state.
	/// </summary>
	[ToolboxItem(true)]
	public class CheckBoxX: CheckBox
	{
		/// <summary>
		/// Gets or sets the style of the bars whose colors the control takes.
		/// </summary>
		public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2010;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		/// <summary>
		/// Gets or sets the value of the checked state: "Y" when checked, "N" when not, null when indeterminate.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CheckValue
		{
			get {return CheckState==CheckState.Checked ? "Y" : CheckState==CheckState.Unchecked ? "N" : null;}
			set
			{
				if(value is bool) Checked=(bool)value;
				else if(value==null) CheckState=CheckState.Indeterminate;
				else Checked=value.ToString()=="Y";
			}
		}
	}
}
