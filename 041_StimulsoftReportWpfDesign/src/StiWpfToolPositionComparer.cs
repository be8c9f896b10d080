/*
 * Orders StiWpfToolService objects by ascending Position, with a reusable static instance for
 * sorting.
 */
using System.Collections;

namespace Stimulsoft.Report.WpfDesign
{
	public class StiWpfToolPositionComparer : IComparer
	{
		#region Fields
		public static StiWpfToolPositionComparer Comparer = new StiWpfToolPositionComparer();
		#endregion

		#region Methods
		public int Compare(object x, object y)
		{
            var ti1 = x as StiWpfToolService;
            var ti2 = y as StiWpfToolService;
            // Arguments of any other type, or null, compare as equal.
            if (ti1 == null || ti2 == null) return 0;
            return ti1.Position.CompareTo(ti2.Position);
		}
		#endregion
	}
}
