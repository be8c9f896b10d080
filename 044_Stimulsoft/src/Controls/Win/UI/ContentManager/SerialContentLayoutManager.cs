using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Controls.Win.UI.ContentManager
{
	/// <summary>
	/// Lays blocks out one after another, in one line or in several, along the content orientation.
	/// </summary>
	public class SerialContentLayoutManager
	{
		#region Fields
		private eContentAlignment m_ContentAlignment=eContentAlignment.Left;
		private eContentVerticalAlignment m_ContentVerticalAlignment=eContentVerticalAlignment.Top;
		private eContentVerticalAlignment m_BlockLineAlignment=eContentVerticalAlignment.Top;
		private eContentOrientation m_ContentOrientation=eContentOrientation.Horizontal;
		private int m_BlockSpacing=0;
		private bool m_EvenHeight=false;
		private bool m_FitContainerOversize=true;
		private bool m_OversizeDistribute=false;
		private bool m_MultiLine=false;
		private bool m_RightToLeft=false;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the horizontal alignment of the content inside the container.
		/// </summary>
		public eContentAlignment ContentAlignment
		{
			get {return m_ContentAlignment;}
			set {m_ContentAlignment=value;}
		}

		/// <summary>
		/// Gets or sets the vertical alignment of the content inside the container.
		/// </summary>
		public eContentVerticalAlignment ContentVerticalAlignment
		{
			get {return m_ContentVerticalAlignment;}
			set {m_ContentVerticalAlignment=value;}
		}

		/// <summary>
		/// Gets or sets the alignment of a block inside its line, across the content orientation
		/// (Top is the near side, Bottom the far side).
		/// </summary>
		public eContentVerticalAlignment BlockLineAlignment
		{
			get {return m_BlockLineAlignment;}
			set {m_BlockLineAlignment=value;}
		}

		/// <summary>
		/// Gets or sets the direction in which the blocks follow each other.
		/// </summary>
		public eContentOrientation ContentOrientation
		{
			get {return m_ContentOrientation;}
			set {m_ContentOrientation=value;}
		}

		/// <summary>
		/// Gets or sets the space between two blocks of a line.
		/// </summary>
		public int BlockSpacing
		{
			get {return m_BlockSpacing;}
			set {m_BlockSpacing=value;}
		}

		/// <summary>
		/// Gets or sets whether all blocks get the size of the largest one across the orientation.
		/// </summary>
		public bool EvenHeight
		{
			get {return m_EvenHeight;}
			set {m_EvenHeight=value;}
		}

		/// <summary>
		/// Gets or sets whether a line longer than the container is shrunk to fit it.
		/// </summary>
		public bool FitContainerOversize
		{
			get {return m_FitContainerOversize;}
			set {m_FitContainerOversize=value;}
		}

		/// <summary>
		/// Gets or sets whether, with FitContainerOversize, a line shorter than the container is also widened to fill it.
		/// </summary>
		public bool OversizeDistribute
		{
			get {return m_OversizeDistribute;}
			set {m_OversizeDistribute=value;}
		}

		/// <summary>
		/// Gets or sets whether blocks that do not fit the line go on to a new line.
		/// </summary>
		public bool MultiLine
		{
			get {return m_MultiLine;}
			set {m_MultiLine=value;}
		}

		/// <summary>
		/// Gets or sets whether a horizontal layout runs from right to left.
		/// </summary>
		public bool RightToLeft
		{
			get {return m_RightToLeft;}
			set {m_RightToLeft=value;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sizes the blocks with the block layout manager and positions them inside the container.
		/// </summary>
		/// <returns>The bounds that all visible blocks take together.</returns>
		public Rectangle Layout(Rectangle containerBounds, IBlock[] contentBlocks, IBlockLayoutManager blockLayout)
		{
			bool vertical=m_ContentOrientation==eContentOrientation.Vertical;
			// The layout runs along X; a vertical layout works on transposed rectangles.
			Rectangle container=vertical?Transpose(containerBounds):containerBounds;

			List<IBlock> blocks=new List<IBlock>();
			List<Rectangle> rects=new List<Rectangle>();
			foreach(IBlock block in contentBlocks)
			{
				if(block==null || !block.Visible)
					continue;
				blockLayout.Layout(block,containerBounds.Size);
				Size size=block.Bounds.Size;
				blocks.Add(block);
				rects.Add(new Rectangle(0,0,vertical?size.Height:size.Width,vertical?size.Width:size.Height));
			}
			if(blocks.Count==0)
				return Rectangle.Empty;

			if(m_EvenHeight)
			{
				int maxHeight=0;
				foreach(Rectangle r in rects)
					maxHeight=Math.Max(maxHeight,r.Height);
				for(int i=0;i<rects.Count;i++)
					rects[i]=new Rectangle(0,0,rects[i].Width,maxHeight);
			}

			// Break the blocks into lines.
			List<List<int>> lines=new List<List<int>>();
			List<int> line=new List<int>();
			int lineLength=0;
			for(int i=0;i<rects.Count;i++)
			{
				int length=line.Count==0?rects[i].Width:lineLength+m_BlockSpacing+rects[i].Width;
				if(m_MultiLine && line.Count>0 && length>container.Width)
				{
					lines.Add(line);
					line=new List<int>();
					length=rects[i].Width;
				}
				line.Add(i);
				lineLength=length;
			}
			lines.Add(line);

			// Fit each line to the container and measure it.
			int[] lineLengths=new int[lines.Count];
			int[] lineHeights=new int[lines.Count];
			for(int l=0;l<lines.Count;l++)
			{
				List<int> items=lines[l];
				int spacing=m_BlockSpacing*(items.Count-1);
				int sum=0;
				foreach(int i in items)
					sum+=rects[i].Width;
				if(m_FitContainerOversize && (sum+spacing>container.Width || m_OversizeDistribute && sum+spacing<container.Width) && sum>0)
				{
					int available=Math.Max(0,container.Width-spacing);
					int used=0;
					for(int k=0;k<items.Count;k++)
					{
						int i=items[k];
						int width=k==items.Count-1?available-used:(int)((long)rects[i].Width*available/sum);
						used+=width;
						rects[i]=new Rectangle(0,0,width,rects[i].Height);
					}
					sum=available;
				}
				lineLengths[l]=sum+spacing;
				foreach(int i in items)
					lineHeights[l]=Math.Max(lineHeights[l],rects[i].Height);
			}

			int totalHeight=0;
			foreach(int h in lineHeights)
				totalHeight+=h;

			int mainAlign=vertical?Align(m_ContentVerticalAlignment):Align(m_ContentAlignment);
			int crossAlign=vertical?Align(m_ContentAlignment):Align(m_ContentVerticalAlignment);
			int blockAlign=Align(m_BlockLineAlignment);

			// Lines that need more room than the container has start at its near side, so the first line stays in it.
			int y=totalHeight>container.Height?container.Y:Offset(container.Y,container.Height,totalHeight,crossAlign);
			for(int l=0;l<lines.Count;l++)
			{
				int x=Offset(container.X,container.Width,lineLengths[l],mainAlign);
				foreach(int i in lines[l])
				{
					Rectangle r=rects[i];
					r.X=x;
					r.Y=Offset(y,lineHeights[l],r.Height,blockAlign);
					rects[i]=r;
					x+=r.Width+m_BlockSpacing;
				}
				y+=lineHeights[l];
			}

			Rectangle bounds=Rectangle.Empty;
			for(int i=0;i<blocks.Count;i++)
			{
				Rectangle r=vertical?Transpose(rects[i]):rects[i];
				if(m_RightToLeft && !vertical)
					r.X=containerBounds.Left+containerBounds.Right-r.Right;
				blocks[i].Bounds=r;
				bounds=i==0?r:Rectangle.Union(bounds,r);
			}
			return bounds;
		}

		private static Rectangle Transpose(Rectangle r)
		{
			return new Rectangle(r.Y,r.X,r.Height,r.Width);
		}

		private static int Align(eContentAlignment alignment)
		{
			if(alignment==eContentAlignment.Center)
				return 1;
			if(alignment==eContentAlignment.Right)
				return 2;
			return 0;
		}

		private static int Align(eContentVerticalAlignment alignment)
		{
			if(alignment==eContentVerticalAlignment.Middle)
				return 1;
			if(alignment==eContentVerticalAlignment.Bottom)
				return 2;
			return 0;
		}

		/// <summary>
		/// Returns the start of a length placed near (0), centred (1) or far (2) in a span.
		/// </summary>
		private static int Offset(int start, int span, int length, int align)
		{
			if(align==1)
				return start+(span-length)/2;
			if(align==2)
				return start+span-length;
			return start;
		}
		#endregion
	}
}
