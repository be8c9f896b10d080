/*
 * Gathers font names for the WPF designer from a report's embedded font resources and a shared
 * font collection, and keeps a short recent-fonts list in the designer settings. GetAllFonts picks
 * the font resources, and LoadFontsFromReportResources turns them into a deduplicated name list.
 * LoadRecentFonts checks stored recent names against that list and against installed system
 * families, and SaveRecentFonts rebuilds the list through LoadRecentFonts before writing it.
 * Separately, GetFontFromPath loads a WPF FontFamily for a file path and caches it in a static
 * table shared by all callers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Stimulsoft.Base;

namespace Stimulsoft.Report.Wpf.Helpers
{
    public static class StiFontResourceHelper
    {
        /// <summary>
        /// Maps a path string to the first FontFamily found there. Only successful lookups are
        /// stored, so a path with no families is loaded again on every call.
        /// </summary>
        private static Hashtable fontFamilyHash = new Hashtable();
        /// <summary>
        /// Number of recent-font slots read and written, named RecentFont0 through RecentFont2.
        /// </summary>
        private static readonly int maxRecentFontsCount = 3;

        public static FontFamily GetFontFromPath(string path)
        {
            try
            {
                var fontFamily = fontFamilyHash[path] as FontFamily;
                if (fontFamily != null)
                    return fontFamily;

                var fontFamilies = Fonts.GetFontFamilies(path);

                // Only the first family is cached and returned. If the path yields none, the loop
                // body never runs and null is returned.
                foreach (FontFamily fontFamilyItem in fontFamilies)
                {
                    fontFamilyHash[path] = fontFamilyItem;

                    return fontFamilyItem;
                }
            }
            catch
            {
                //not found
            }

            return null;
        }

        public static List<Dictionary.StiResource> GetAllFonts(StiReport report)
        {
            var result = new List<Dictionary.StiResource>();

            if (report == null)
                return result;

            foreach (Dictionary.StiResource res in report.Dictionary.Resources)
            {
                // A resource counts only if its type is a font type and it carries content.
                if (Stimulsoft.Report.Helpers.FontVHelper.IsFont(res.Type) && res.Content != null)
                {
                    result.Add(res);
                }
            }

            return result;
        }

        public static List<string> LoadFontsFromReportResources(StiReport report)
        {
            var result = new List<string>();
            if (report == null)
            {
                return result;
            }

            // Used as a set of names already added; the stored values are all null.
            var hashTable = new Hashtable();
            var resources = GetAllFonts(report);

            foreach (var resource in resources)
            {
                var resFontNames = report.GetResourceFontNames(resource.Name);
                foreach (var fontName in resFontNames)
                {
                    if (!hashTable.ContainsKey(fontName))
                    {
                        result.Add(fontName);
                        hashTable[fontName] = null;
                    }
                }
            }

            // Names from the shared font collection follow the resource names and skip any name
            // already taken from a resource.
            foreach (var fontFamily in StiFontCollection.Instance.Families)
            {
                if (!hashTable.ContainsKey(fontFamily.Name))
                {
                    result.Add(fontFamily.Name);
                }
            }

            return result;
        }

        public static List<string> LoadRecentFonts(StiReport report)
        {
            var resultList = new List<string>();
            var resFontsLst = LoadFontsFromReportResources(report);

            StiSettings.Load();
            // A missing slot gives null and a cleared slot gives an empty string. Neither matches
            // any name below, so such slots add nothing.
            for (int index = 0; index < maxRecentFontsCount; ++index)
            {
                string fontName = StiSettings.GetStr("StiDesigner", $"RecentFont{index}", null);

                // A stored name is kept only if it is among the report's fonts or is an installed
                // System.Drawing family, so fonts no longer available drop out.
                foreach (var fName in resFontsLst)
                {
                    if (fName.Equals(fontName))
                    {
                        resultList.Add(fontName);
                    }
                }

                foreach (System.Drawing.FontFamily systemFamily in System.Drawing.FontFamily.Families)
                {
                    if (systemFamily.Name.Equals(fontName))
                    {
                        resultList.Add(systemFamily.Name);
                        break;
                    }
                }
            }

            return resultList;
        }

        public static void SaveRecentFonts(StiReport report, string fontName)
        {
            var recentFonts = LoadRecentFonts(report);
            // The new name goes first, and deduplication keeps the first occurrence. For example,
            // recent A,B,C with B saved gives B,A,B,C, which becomes B,A,C.
            recentFonts.Insert(0, fontName);

            var withoutDiplicatesList = new List<string>();
            foreach (var font in recentFonts)
            {
                if (!withoutDiplicatesList.Contains(font))
                {
                    withoutDiplicatesList.Add(font);
                }
            }
            recentFonts = withoutDiplicatesList;

            // Settings are reloaded before the slots are written and saved once afterwards. Slots
            // past the end of the list are written as empty strings.
            StiSettings.Load();
            for (int index = 0; index < maxRecentFontsCount; ++index)
            {
                if (index < recentFonts.Count)
                {
                    StiSettings.Set("StiDesigner", $"RecentFont{index}", recentFonts[index]);
                }
                else
                {
                    StiSettings.Set("StiDesigner", $"RecentFont{index}", string.Empty);
                }
            }

            StiSettings.Save();
        }
    }
}
