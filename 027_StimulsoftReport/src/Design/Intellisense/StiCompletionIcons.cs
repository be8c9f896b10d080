/*
 * Supplies the images for completion entries and filter buttons, taken from the report dictionary
 * images, the design action images and keyed StiDataImages lookups. Lookups for a specific
 * resource, variable or column build a detailed key and fall back to the generic image when that
 * key yields null.
 */
using System;
using System.Drawing;

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.Design.Intellisense
{
    internal static class StiCompletionIcons
    {
        public static Image DataSources() => StiReportImages.GetDictionaryImage("DataSources");

        public static Image BusinessObjects() => StiReportImages.GetDictionaryImage("BusinessObject");

        // ----- member kinds -----

        public static Image Namespace() => Images.StiReportDesignImages.Actions.Namespace();
        /// <summary>
        /// Each member kind maps to its own design action image.
        /// </summary>
        public static Image Class() => Images.StiReportDesignImages.Actions.Class();
        public static Image Interface() => Images.StiReportDesignImages.Actions.Interface();
        public static Image Struct() => Images.StiReportDesignImages.Actions.Struct();
        public static Image Keyword() => Images.StiReportDesignImages.Actions.Keyword();
        public static Image Field() => Images.StiReportDesignImages.Actions.Field();
        public static Image Event() => Images.StiReportDesignImages.Actions.Events();
        public static Image Method() => Images.StiReportDesignImages.Actions.Method();
        public static Image Property() => Images.StiReportDesignImages.Actions.Property();

        // ----- custom kinds -----

        public static Image SystemVariable(string name) =>
            StiDataImages.Get("SystemVariable" + name) ?? StiDataImages.Get("SystemVariable");

        /// <summary>
        /// These are plain keyed lookups with no fallback, so they return whatever StiDataImages
        /// gives for the key.
        /// </summary>
        public static Image Function() => StiDataImages.Get("Function");

        public static Image UserFunction() => StiDataImages.Get("UserFunction");

        public static Image HtmlTag() => StiDataImages.Get("HtmlTag");

        public static Image DataRelation() => StiDataImages.Get("DataRelation");

        public static Image Resource(StiResource resource)
        {
            if (resource == null)
                return StiDataImages.Get("Resource");

            // The key is "Resource" followed by the name of the resource type; an unknown type
            // falls back to the generic "Resource" image.
            return StiDataImages.Get("Resource" + resource.Type.ToString()) ?? StiDataImages.Get("Resource");
        }

        public static Image Variable(StiVariable variable)
        {
            if (variable == null)
                return StiDataImages.Get("Variable");

            // The variable decides its own image key through GetImageKeyFromVariable; a null
            // variable or a missing image gives the generic one.
            var key = StiDataImages.GetImageKeyFromVariable(variable);
            return StiDataImages.Get(key) ?? StiDataImages.Get("Variable");
        }

        public static Image DataSource() => StiDataImages.Get("DataSource");

        public static Image BusinessObject() => StiDataImages.Get("BusinessObject");

        public static Image Column(StiDataColumn column)
        {
            if (column == null)
                return StiDataImages.Get("DataColumn");

            // The column decides its own image key through GetImageKeyFromColumn, falling back to
            // "DataColumn" just as Variable does.
            var key = StiDataImages.GetImageKeyFromColumn(column);
            return StiDataImages.Get(key) ?? StiDataImages.Get("DataColumn");
        }
    }
}
