using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.QuickButtons
{
	/// <summary>
	/// A small button that a designer draws on a selected component; a click on it runs a quick
	/// action on the component (choose its data, its band, its image…).
	/// </summary>
	public abstract class StiQuickButton
	{
		#region Properties
		/// <summary>
		/// Gets the name of the button, shown as its hint.
		/// </summary>
		public abstract string Name { get; }

		/// <summary>
		/// Gets the image of the button.
		/// </summary>
		public virtual Image Image => null;

		/// <summary>
		/// Gets the image of the button while the mouse is over it.
		/// </summary>
		public virtual Image SelectedImage => Image;
		#endregion

		#region Methods
		/// <summary>
		/// Runs the action of the button on the component: pos is the point of the control
		/// where a menu of the button opens.
		/// </summary>
		public abstract void OnClick(Control control, Point pos, StiComponent component, IStiDesignerBase designer);
		#endregion
	}
}
