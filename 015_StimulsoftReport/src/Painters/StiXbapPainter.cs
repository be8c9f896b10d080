/*
 * Finds the XBAP painter for a component's runtime type and asks it for the component's size at a
 * given width; painters that don't override Measure return an empty size.
 */
using System;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// Represents a base XBAP painter object.
	/// </summary>
	public abstract class StiXbapPainter : StiPainter
	{
		public static SizeD MeasureComponent(double width, StiComponent comp)
		{
			// A painter of another type becomes null here, so it also ends in the exception below.
			StiXbapPainter painter = StiPainter.GetPainter(comp.GetType(), StiGuiMode.Open) as StiXbapPainter;

			if (painter != null)
				return painter.Measure(width, comp);

			else
				throw new Exception("StiXbapPainter for component '" + comp.ToString() + "' is not found!");
		}

		public virtual SizeD Measure(double width, StiComponent comp)
		{
			return SizeD.Empty;
		}
	}
}
