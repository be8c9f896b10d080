/*
 * Orders StiCTService objects by ascending Position for IComparer-based sorting, through one
 * shared static instance.
 */
using System;
using System.Collections;

namespace Stimulsoft.Report.Design.ContextTools
{
	public class StiCTPositionComparer : IComparer
	{		
		#region IComparer Members

		public static StiCTPositionComparer Comparer = new StiCTPositionComparer();

		public int Compare(object x, object y)
		{
			StiCTService x0 = x as StiCTService;
			StiCTService y0 = y as StiCTService;
			// Nulls and objects that are not StiCTService compare as equal to any item.
			if (x0 == null || y0 == null) return 0;
			return x0.Position.CompareTo(y0.Position);
		}

		#endregion
	}
}
