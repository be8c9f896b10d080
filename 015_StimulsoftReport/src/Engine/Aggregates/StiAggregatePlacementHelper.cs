using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine.Aggregates
{
	public static class StiAggregatePlacementHelper
	{
		#region Methods
		/// <summary>
		/// Determines whether a running total is evaluated per page.
		/// </summary>
		/// <remarks>
		/// The result is true when the component sits in a page header or page footer band, or in a header or footer band
		/// whose master data band has no master of its own. When such a header or footer is not printed on all pages,
		/// the total is no longer treated as a running total.
		/// </remarks>
		public static bool IsPageRunningTotal(StiReport report, StiComponent ownerComponent, ref bool isRunningTotal)
		{
			var isPageFunction = false;

			var parent = ownerComponent.Parent;
			// Finds the nearest page, header or footer above the component; other containers such
			// as panels are passed through.
			while (parent != null)
			{
				if (parent is StiPage ||
					parent is StiHeaderBand ||
					parent is StiFooterBand)
					break;

				parent = parent.Parent;
			}

			if (parent is StiHeaderBand || parent is StiFooterBand)
			{
				StiDataBand band = null;
				var headerBand = parent as StiHeaderBand;
				if (headerBand != null)
				{
					band = report.EngineVersion == StiEngineVersion.EngineV1
						? StiHeaderBandV1Builder.GetMaster(headerBand) as StiDataBand
						: StiHeaderBandV2Builder.GetMaster(headerBand);

					if (band != null && !headerBand.PrintOnAllPages)
					{
						band = null;
						isRunningTotal = false;
					}
				}

				var footerBand = parent as StiFooterBand;
				if (footerBand != null)
				{
					band = report.EngineVersion == StiEngineVersion.EngineV1
						? StiFooterBandV1Builder.GetMaster(footerBand) as StiDataBand
						: StiFooterBandV2Builder.GetMaster(footerBand);

					if (band != null && !footerBand.PrintOnAllPages)
					{
						band = null;
						isRunningTotal = false;
					}
				}

				// Only a header or footer of a top-level data band, one with no master, makes the
				// total per page.
				if (band != null && band.MasterComponent == null)
					isPageFunction = true;
			}

			// Looks at the direct parent only, unlike the walk above.
			if (ownerComponent.Parent is StiPageHeaderBand || ownerComponent.Parent is StiPageFooterBand)
				isPageFunction = true;

			return isPageFunction;
		}
		#endregion
	}
}
