using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Describes the outline an item is drawn in.
	/// </summary>
	public interface IShapeDescriptor
	{
		/// <summary>
		/// Gets the outline of the shape in the bounds.
		/// </summary>
		GraphicsPath GetShape(Rectangle bounds);
	}
}
