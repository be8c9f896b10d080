using System.Drawing;

namespace Stimulsoft.Controls.Win.UI.ContentManager
{
	/// <summary>
	/// Represents one block of content that a content layout manager positions.
	/// </summary>
	public interface IBlock
	{
		/// <summary>
		/// Gets or sets the bounds of the block. The block layout manager sets its size, the content layout manager its position.
		/// </summary>
		Rectangle Bounds{get;set;}

		/// <summary>
		/// Gets whether the block takes part in the layout.
		/// </summary>
		bool Visible{get;}
	}
}
