/*
 * Keeps two static font name lists for the ribbon. ResourceFontNames holds the fonts embedded in a
 * report plus the families in StiFontCollection.Instance. RecentFontNames holds up to three
 * recently used names, stored in the "StiDesigner" settings under RecentFont0 to RecentFont2. A
 * stored name is kept only if it matches a resource name or an installed family, so
 * LoadRecentFonts must run after LoadFontsFromReportResources for resource fonts to count.
 * SaveRecentFonts moves the chosen name to the front and writes the result back.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Themes;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Helpers;

namespace ObtaFen.Ribbon
{
    public static class StiCustomFontHelper
    {
        static private readonly int maxRecentFontsCount;

        static StiCustomFontHelper()
        {
            maxRecentFontsCount = 3;
            RecentFontNames = new List<string>();
            ResourceFontNames = new List<string>();

            // ResourceFontNames is still empty at this point, so this first load can only match
            // installed font families.
            LoadRecentFonts();
        }

        internal static List<string> RecentFontNames { get; }

        internal static List<string> ResourceFontNames { get; }

        internal static void LoadFontsFromReportResources(StiReport report)
        {
            // The list is cleared before the null check, so a null report leaves it empty rather
            // than holding the previous report's fonts.
            ResourceFontNames.Clear();
            if (report == null) return;

            var fontResources = StiFontResourceHelper.GetAllFonts(report);
            foreach (var fontResource in fontResources)
            {
                var name = report.GetResourceFontName(fontResource.Name);
                ResourceFontNames.Add(name);
            }
            foreach (var fontFamily in StiFontCollection.Instance.Families)
            {
                ResourceFontNames.Add(fontFamily.Name);
            }
        }

        internal static void LoadRecentFonts()
        {
            RecentFontNames.Clear();
            StiSettings.Load();
            for (int index = 0; index < maxRecentFontsCount; index++)
            {
                var fontName = StiSettings.GetStr("StiDesigner", $"RecentFont{index}", null);
                // A stored name is added once for each match it finds, in this list and in the
                // installed families; a missing key returns null, which matches no entry.
                foreach (var resourceFontName in ResourceFontNames)
                {
                    if (resourceFontName.Equals(fontName)) RecentFontNames.Add(fontName);
                }
                foreach (var fontFamily in FontFamily.Families)
                {
                    if (fontFamily.Name.Equals(fontName)) RecentFontNames.Add(fontFamily.Name);
                }
            }
        }

        internal static void SaveRecentFonts(string fontName)
        {
            // The new name goes first, so the duplicate filter below keeps it at the front: with
            // recent fonts [Arial, Tahoma, Verdana], saving Tahoma gives [Tahoma, Arial, Verdana].
            RecentFontNames.Insert(0, fontName);
            var fontNames = new List<string>();
            foreach (var fn in RecentFontNames)
            {
                if (!fontNames.Contains(fn)) fontNames.Add(fn);
            }

            StiSettings.Load();
            for (var index = 0; index < maxRecentFontsCount; index++)
            {
                if (index < fontNames.Count)
                {
                    StiSettings.Set("StiDesigner", $"RecentFont{index}", fontNames[index]);
                }
                else 
                {
                    // Unused slots are overwritten so that names from earlier saves do not stay in
                    // the settings.
                    StiSettings.Set("StiDesigner", $"RecentFont{index}", string.Empty);
                }
            }

            StiSettings.Save();
        }
    }
}
