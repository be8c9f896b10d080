/*
 * Switches the current thread's culture to English and back. Callers save the culture first, set
 * English, then pass the saved object back to restore it.
 */
using System.Globalization;
using System.Threading;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
	internal static class StiCultureHelper
	{		
		public static object SaveCulture()
		{
			return Thread.CurrentThread.CurrentCulture;
		}

		public static void SetEnCulture()
		{
            Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);		    
        }

		public static void RestoreCulture(object culture)
		{
			Thread.CurrentThread.CurrentCulture = (CultureInfo)culture;
        }
    }
}
