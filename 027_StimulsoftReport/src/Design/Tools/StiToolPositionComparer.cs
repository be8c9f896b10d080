/*
 * Compares StiToolService objects by Position so that non-generic sorts put lower positions first,
 * through one shared static instance.
 */
using System;
using System.Collections;

namespace Stimulsoft.Report.Design.Tools
{
	public class StiToolPositionComparer : IComparer
	{		
		#region IComparer Members

		public static StiToolPositionComparer Comparer = new StiToolPositionComparer();

		public int Compare(object x, object y)
		{
			StiToolService x0 = x as StiToolService;
			StiToolService y0 = y as StiToolService;
			// Anything that is not an StiToolService, including null, compares as equal.
			if (x0 == null || y0 == null) return 0;
			return x0.Position.CompareTo(y0.Position);
		}

		#endregion
	}
}
