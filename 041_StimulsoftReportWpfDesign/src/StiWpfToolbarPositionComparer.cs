/*
 * Comparer that sorts StiWpfToolbarService objects by ascending Position, through one shared
 * static instance.
 */
using System.Collections;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign
{
	public class StiWpfToolbarPositionComparer : IComparer
	{
		#region Fields
		public static StiWpfToolbarPositionComparer Comparer = new StiWpfToolbarPositionComparer();
		#endregion

		#region Methods
		public int Compare(object x, object y)
		{
            var ti1 = x as StiWpfToolbarService;
            var ti2 = y as StiWpfToolbarService;
            // Non-toolbar or null arguments return 0, so they compare as equal to anything.
            if (ti1 == null || ti2 == null) return 0;
            return ti1.Position.CompareTo(ti2.Position);
		}
		#endregion
	}
}
