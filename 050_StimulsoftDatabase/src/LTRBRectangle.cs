/*
 * Holds a rectangle as four edge coordinates; Right and Bottom are Rectangle's X+Width and
 * Y+Height.
 */
using System.Drawing;

namespace Stimulsoft.Database
{
internal struct LTRBRectangle
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
		public LTRBRectangle(Rectangle r)
		{
			this.Left = r.Left;
			this.Top = r.Top;
			this.Right = r.Right;
			this.Bottom = r.Bottom;
		}

	}
}
