/*
 * Non-generic comparer that orders StiFormatService objects by ascending Position, exposed through
 * a shared static instance.
 */
using System.Collections;
using Stimulsoft.Report.Components.TextFormats;
using System.Collections.Generic;

namespace Stimulsoft.Report.WpfDesign
{
	public class StiTextFormatPositionComparer : IComparer
	{
		#region Fields
		public static StiTextFormatPositionComparer Comparer = new StiTextFormatPositionComparer();
		#endregion

		#region Methods
		public int Compare(object x, object y)
		{
            var ti1 = x as StiFormatService;
            var ti2 = y as StiFormatService;
            // If either argument is not a StiFormatService, the pair counts as equal instead of
            // throwing.
            if (ti1 == null || ti2 == null) return 0;
            return ti1.Position.CompareTo(ti2.Position);
		}
		#endregion
	}
}
