/*
 * Orders tool services by their Position values through one shared static comparer instance. A
 * pair in which either item is not a tool service compares as equal.
 */
#region Using directives

using System;
using System.Collections;
using System.Windows.Forms;
using Stimulsoft.Base.Serializing;

#endregion

namespace Stimulsoft.Report.Design.Tools
{
	/// <summary>
	/// Summary description for StiToolPositionComparer.
	/// </summary>
	public class StiToolPositionComparer : IComparer
	{
		
		#region IComparer Members
		public static StiToolPositionComparer Comparer = new StiToolPositionComparer();

		public int Compare(object x, object y)
		{
			StiToolService tool1 = x as StiToolService;
			StiToolService tool2 = y as StiToolService;

			if(tool1 == null || tool2 == null) return 0;

			return tool1.Position.CompareTo(tool2.Position);
		}
		#endregion
	}
}
