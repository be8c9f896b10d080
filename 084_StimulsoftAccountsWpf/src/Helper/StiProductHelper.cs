/*
 * Reports whether the current UTC time is more than 91 days past an expiration date.
 */
using System;

namespace Stimulsoft.Accounts.Wpf.Helper
{
	internal static class StiProductHelper
	{
		internal static bool IsGracePeriodOver(DateTime expirationDate)
		{
			var expirationDateRenewal = expirationDate.AddDays(91);
			var delta = (expirationDateRenewal - DateTime.UtcNow).TotalDays;
			return delta < 0;
		}
	}
}
