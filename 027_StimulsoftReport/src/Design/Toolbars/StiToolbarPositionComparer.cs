/*
 * Sorts StiToolbarService objects by ascending Position through IComparer; callers can reuse the
 * static Comparer instead of creating one.
 */
using System;
using System.Collections;

namespace Stimulsoft.Report.Design.Toolbars
{
	public class StiToolbarPositionComparer : IComparer
	{		
		#region IComparer Members

		public static StiToolbarPositionComparer Comparer = new StiToolbarPositionComparer();

		public int Compare(object x, object y)
		{
			StiToolbarService x0 = x as StiToolbarService;
			StiToolbarService y0 = y as StiToolbarService;
			// A null or differently typed argument yields 0, meaning equal.
			if (x0 == null || y0 == null) return 0;
			return x0.Position.CompareTo(y0.Position);
		}

		#endregion
	}
}
