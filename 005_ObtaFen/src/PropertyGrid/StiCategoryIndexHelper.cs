using System;
using System.Collections.Generic;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// The place of a category in the property grid: the object's own kind first (text, image, chart…), then its
    /// data, page and column settings, position, appearance, behavior and design, the events after; a category not
    /// listed comes last, and the grid's stable sort keeps such categories in the order they are met.
    /// </summary>
    internal static class StiCategoryIndexHelper
    {
        private static readonly string[] Order =
        {
            "Main", "Text", "TextAdditional", "Image", "ImageAdditional", "BarCode", "BarCodeAdditional", "Check",
            "Shape", "Chart", "Map", "Gauge", "CrossTab", "Table", "SubReport", "ZipCode", "Title", "TableOfContents",
            "Button", "ComboBox", "DatePicker", "ListBox", "NumberBox", "RangeSelector", "TreeView", "Indicator",
            "Progress", "Argument", "Value", "Source", "Target", "Data", "Hierarchical", "Page", "PageAdditional",
            "Columns", "PageColumnBreak", "Position", "Appearance", "Colors", "Behavior", "Navigation", "Design",
            "Common", "Parameters", "Misc",
            "ValueEvents", "MouseEvents", "NavigationEvents", "PrintEvents", "RenderEvents"
        };

        private static readonly Dictionary<string, int> Indexes = CreateIndexes();

        private static Dictionary<string, int> CreateIndexes()
        {
            var indexes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (var index = 0; index < Order.Length; index++)
                indexes[Order[index]] = index;
            return indexes;
        }

        public static int GetCategoryIndex(string categoryName)
        {
            return categoryName != null && Indexes.TryGetValue(categoryName, out var index) ? index : Order.Length;
        }
    }
}
