/*
 * Orders StiFormatService objects by ascending Position for non-generic sorts such as
 * ArrayList.Sort, through one shared static instance.
 */
using System;
using System.Collections;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	public class StiTextFormatPositionComparer : IComparer
	{		
		#region IComparer Members

		public static StiTextFormatPositionComparer Comparer = new StiTextFormatPositionComparer();

		public int Compare(object x, object y)
		{
			StiFormatService x0 = x as StiFormatService;
			StiFormatService y0 = y as StiFormatService;
			// A null argument, or one of another type, counts as equal to anything.
			if (x0 == null || y0 == null) return 0;
			return x0.Position.CompareTo(y0.Position);
		}

		#endregion
	}
}
