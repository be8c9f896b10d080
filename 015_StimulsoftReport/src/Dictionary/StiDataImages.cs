using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The small pictures of the items of the dictionary (data sources, columns, variables, functions,
    /// resources…) by key: each key names an image of the dictionary folder of the engine's images
    /// ("DataColumn" is "Dictionary.DataColumn"). Columns and variables take the key of their type.
    /// </summary>
    public static class StiDataImages
    {
        #region Properties
        public static int ImageWidth => StiScale.I(16);

        public static int ImageHeight => StiScale.I(16);

        /// <summary>
        /// Gets the pictures of the dictionary's tree by their keys (the keys of the columns, variables and
        /// resources by type, and those of the other items); the tree adds its grayed copies to it.
        /// </summary>
        public static ImageList Images => images ?? (images = CreateImages());
        private static ImageList images;
        #endregion

        #region Methods
        public static Image Get(string key)
        {
            return string.IsNullOrEmpty(key) ? null : StiReportImages.GetDictionaryImage(key);
        }

        public static Image GetImageFromColumn(StiDataColumn column)
        {
            return Get(GetImageKeyFromColumn(column));
        }

        public static string GetImageKeyFromColumn(StiDataColumn column)
        {
            if (column == null) return "DataColumn";
            if (column is StiCalcDataColumn) return "CalcColumn" + GetTypeSuffix(column.Type);

            return "DataColumn" + GetTypeSuffix(column.Type);
        }

        public static string GetImageKeyFromVariable(StiVariable variable)
        {
            return variable == null ? "Variable" : "Variable" + GetTypeSuffix(variable.Type);
        }

        public static string GetImageKeyFromResource(StiResource resource)
        {
            return resource == null ? "Resource" : "Resource" + resource.Type;
        }

        private static ImageList CreateImages()
        {
            var list = new ImageList
            {
                ColorDepth = ColorDepth.Depth32Bit,
                ImageSize = new Size(ImageWidth, ImageHeight)
            };

            var suffixes = new[] { string.Empty, "String", "Bool", "DateTime", "Decimal", "Float", "Binary", "Int" };
            var keys = suffixes.SelectMany(s => new[] { "DataColumn" + s, "CalcColumn" + s, "Variable" + s })
                .Concat(Enum.GetNames(typeof(StiResourceType)).Select(r => "Resource" + r))
                .Concat(new[]
                {
                    "Resource", "BusinessObject", "Category", "DataRelation", "DataSource", "Database", "Format", "Function",
                    "HtmlTag", "Resources", "SystemVariable", "SystemVariableReportName", "SystemVariables", "Total",
                    "UndefinedDataSource", "UndefinedDatabase", "UserFunction", "Variables", "Close"
                });

            foreach (var key in keys.Distinct())
            {
                var image = Get(key);
                if (image != null) list.Images.Add(key, image);
            }
            return list;
        }

        private static string GetTypeSuffix(Type type)
        {
            type = type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
            if (type == null) return string.Empty;
            if (type == typeof(string) || type == typeof(char)) return "String";
            if (type == typeof(bool)) return "Bool";
            if (type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan)) return "DateTime";
            if (type == typeof(decimal)) return "Decimal";
            if (type == typeof(float) || type == typeof(double)) return "Float";
            if (type == typeof(byte[]) || type == typeof(Image)) return "Binary";
            if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) ||
                type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte)) return "Int";
            return string.Empty;
        }
        #endregion
    }
}
