using System.Drawing;

namespace Stimulsoft.Controls.Win.UI.ContentManager
{
	/// <summary>
	/// Sizes single blocks for a content layout manager.
	/// </summary>
	public interface IBlockLayoutManager
	{
		/// <summary>
		/// Sets the size of the block (its Bounds.Size) from its content.
		/// </summary>
		/// <param name="block">Block to size.</param>
		/// <param name="availableSize">Size of the container the block is laid out in.</param>
		void Layout(IBlock block, Size availableSize);
	}
}
