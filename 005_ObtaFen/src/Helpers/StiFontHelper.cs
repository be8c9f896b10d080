/*
 * Returns a fresh array of 31 font sizes in ascending order from 5 to 100, so callers can change
 * it without affecting later calls.
 */
#region Using directives

using System.Windows.Controls;
using Stimulsoft.Base.Localization;
#endregion

namespace ObtaFen.Helpers
{
    internal static class StiFontHelper
    {
        public static float[] GetSizesFont()
        {
            return new[]
            {
                5f, 6f, 7f, 8f, 9f, 10f, 11f, 12f, 13f, 14f, 15f, 16f, 17f, 18f, 19f, 20f, 22f, 24f, 26f, 28f,
                32f, 36f, 40f, 44f, 48f, 52f, 56f, 60f, 72f, 86f, 100f
            };
        }
    }
}
