/*
 * Chooses a table cell's default horizontal alignment from its data type: numbers right, dates
 * centered, everything else left.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Dashboard.Components.Table;

namespace Stimulsoft.Dashboard.Helpers
{
	internal static class StiTableAlignmentHelper
	{
		internal static StiHorAlignment GetHorAlign(IStiAppDataCell cell)
		{
			Type dataType = cell.ToDataType();

			if (dataType.IsNumericType())
				return StiHorAlignment.Right;
			else if (dataType.IsDateType())
				return StiHorAlignment.Center;
			else
				return StiHorAlignment.Left;
		}
	}
}
