/*
 * Computes numeric column statistics for table elements: the value range used by data-bar,
 * color-scale and bubble columns, and the summary total for a column. Cells are converted with
 * TryToDecimal, and an empty table yields 0 in every case.
 */
using System;
using System.Linq;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components.Table;

namespace Stimulsoft.Dashboard.Helpers
{
	internal static class StiTableElementHelper
	{
		/// <summary>
		/// Other column types get 0 without reading the data.
		/// </summary>
		internal static decimal MinDataColumnValue(StiTableColumn column, StiDataTable dataTable, int columnIndex)
		{
			if (!(column is StiDataBarsColumn) && !(column is StiColorScaleColumn) && !(column is StiBubbleColumn))
				return 0;

			if (!dataTable.Rows.Any())
				return 0;

			return dataTable.Rows.Min(r => r[columnIndex].TryToDecimal());
		}

		internal static decimal MaxDataColumnValue(StiTableColumn column, StiDataTable dataTable, int columnIndex)
		{
			if (!(column is StiDataBarsColumn) && !(column is StiColorScaleColumn) && !(column is StiBubbleColumn))
				return 0;

			if (!dataTable.Rows.Any())
				return 0;

			return dataTable.Rows.Max(r => r[columnIndex].TryToDecimal());
		}


		/// <summary>
		/// A Sum over a percent-of-grand-total expression returns 1 without summing. Rows shorter
		/// than columnIndex add 0 to Sum, Min and Max and are skipped by Count.
		/// </summary>
		internal static decimal CalculateTotal(StiTableColumn column, int columnIndex, StiDataTable dataTable)
		{
			switch (column.SummaryType)
			{
				case Base.StiSummaryColumnType.Sum:
					if (column.Expression.IsPercentOfGrandTotal())
						return 1;

					return dataTable.Rows.Any()
						? dataTable.Rows.Sum(r => columnIndex < r.Length ? r[columnIndex].TryToDecimal() : 0)
						: 0;
				// Count includes only cells that are neither null nor DBNull.
				case Base.StiSummaryColumnType.Count:
					return dataTable.Rows.Any()
						? dataTable.Rows.Count(r => columnIndex < r.Length && r[columnIndex] != null && r[columnIndex] != DBNull.Value)
						: 0;
				case Base.StiSummaryColumnType.Min:
					return dataTable.Rows.Any()
						? dataTable.Rows.Min(r => columnIndex < r.Length ? r[columnIndex].TryToDecimal() : 0)
						: 0;
				case Base.StiSummaryColumnType.Max:
					return dataTable.Rows.Any()
						? dataTable.Rows.Max(r => columnIndex < r.Length ? r[columnIndex].TryToDecimal() : 0)
						: 0;
				// The full Sum is divided by the Count of non-null cells. For example, values 2
				// and 4 give 6 / 2 = 3.
				case Base.StiSummaryColumnType.Average:
					decimal sum = dataTable.Rows.Any()
						? dataTable.Rows.Sum(r => columnIndex < r.Length ? r[columnIndex].TryToDecimal() : 0)
						: 0;
					int count = dataTable.Rows.Any()
						? dataTable.Rows.Count(r => columnIndex < r.Length && r[columnIndex] != null && r[columnIndex] != DBNull.Value)
						: 0;
					return count != 0 ? sum / count : 0;

				// Any other summary type returns 0.
				default:
					return 0;
			}
		}
	}
}
