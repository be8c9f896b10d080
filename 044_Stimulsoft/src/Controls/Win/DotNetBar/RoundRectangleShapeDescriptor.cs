using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// A rectangle with rounded corners.
	/// </summary>
	public class RoundRectangleShapeDescriptor: IShapeDescriptor
	{
		public RoundRectangleShapeDescriptor()
		{
		}

		public RoundRectangleShapeDescriptor(int cornerSize)
		{
			TopLeft=TopRight=BottomLeft=BottomRight=cornerSize;
		}

		public int TopLeft { get; set; }
		public int TopRight { get; set; }
		public int BottomLeft { get; set; }
		public int BottomRight { get; set; }

		public GraphicsPath GetShape(Rectangle bounds)
		{
			var path=new GraphicsPath();
			var r=bounds;
			r.Width--;
			r.Height--;
			AddCorner(path, r.X, r.Y, TopLeft, 180);
			AddCorner(path, r.Right-TopRight*2, r.Y, TopRight, 270);
			AddCorner(path, r.Right-BottomRight*2, r.Bottom-BottomRight*2, BottomRight, 0);
			AddCorner(path, r.X, r.Bottom-BottomLeft*2, BottomLeft, 90);
			path.CloseFigure();
			return path;
		}

		private static void AddCorner(GraphicsPath path, int x, int y, int size, float angle)
		{
			if(size<=0)
			{
				var px=angle==270 || angle==0 ? x : x;
				path.AddLine(px, y, px, y);
				return;
			}
			path.AddArc(x, y, size*2, size*2, angle, 90);
		}
	}
}
