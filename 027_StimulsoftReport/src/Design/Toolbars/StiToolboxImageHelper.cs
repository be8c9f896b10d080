/*
 * Looks up toolbox icons for a component type by asking the designer for an image under a chosen
 * name, with small and large variants that follow the same lookup order. A
 * StiToolboxImageNameAttribute on the type supplies the name when present. Otherwise the type's
 * own name is used. Names ending in "UI" first try a "Control" substitute and then an "Element"
 * one.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using System;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Report.Design.Toolbars
{
    public static class StiToolboxImageHelper
    {
        public static Image GetToolBoxImageType(StiDesignerControl designer, Type type)
        {
            // Inherited attributes are included in the search. Only the first match is used, and
            // its name takes precedence over any name derived from the type.
            var attribute = type.GetCustomAttributes(typeof(StiToolboxImageNameAttribute), true).FirstOrDefault() as StiToolboxImageNameAttribute;
            if (attribute != null)
                return designer.GetToolBoxImageType(attribute.Name, typeof(StiComponent), false);

            if (type.Name.EndsWithInvariant("UI"))
            {
                // Replace swaps every "UI" in the name, not only the suffix, so "ChartUI" becomes
                // "ChartControl". A null result falls through to the "Element" name, here
                // "ChartElement".
                var image = designer.GetToolBoxImageType(type.Name.Replace("UI", "Control"), typeof(StiComponent), false);
                if (image != null) return image;

                return designer.GetToolBoxImageType(type.Name.Replace("UI", "Element"), typeof(StiComponent), true);
            }

            return designer.GetToolBoxImageType(type.Name, typeof(StiComponent), true);
        }

        /// <summary>
        /// Mirrors GetToolBoxImageType step by step but asks the designer for the large image set.
        /// </summary>
        public static Image GetBigToolBoxImageType(StiDesignerControl designer, Type type)
        {
            var attribute = type.GetCustomAttributes(typeof(StiToolboxImageNameAttribute), true).FirstOrDefault() as StiToolboxImageNameAttribute;
            if (attribute != null)
                return designer.GetBigToolBoxImageType(attribute.Name, typeof(StiComponent), false);

            if (type.Name.EndsWithInvariant("UI"))
            {
                var image = designer.GetBigToolBoxImageType(type.Name.Replace("UI", "Control"), typeof(StiComponent), false);
                if (image != null)
                    return image;

                return designer.GetBigToolBoxImageType(type.Name.Replace("UI", "Element"), typeof(StiComponent), true);
            }

            return designer.GetBigToolBoxImageType(type.Name, typeof(StiComponent), true);
        }
    }
}
