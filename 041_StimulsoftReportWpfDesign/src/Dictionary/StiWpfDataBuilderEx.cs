using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using StiTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;

namespace Stimulsoft.Report.WpfDesign.Dictionary
{
    /// <summary>
    /// The helpers of the designer's data trees: the content of a node (icon and text), the icons of columns and
    /// variables by their type, and the expression paths of the nodes (column, parameter and property paths through the
    /// relations up to their data source or business object).
    /// </summary>
    public sealed partial class StiWpfDataBuilderEx
    {
        #region Properties
        /// <summary>
        /// The text of the item that stands for no column.
        /// </summary>
        public static string NoColumn => "[" + StiLocalization.Get("Report", "No") + "]";
        #endregion

        #region Methods.Content
        /// <summary>
        /// Returns the content of a tree node: the icon and the text beside it.
        /// </summary>
        public static StackPanel GetNodeContent(string text, StiScaleImage scaleImage)
        {
            var panel = new StackPanel { IsHitTestVisible = false, Orientation = Orientation.Horizontal };
            var image = StiControlsWpfImages.ToImage(scaleImage);
            image.Margin = new System.Windows.Thickness(0, 1, 0, 1);

            panel.Children.Add(image);
            panel.Children.Add(new TextBlock
            {
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Margin = new System.Windows.Thickness(6, 0, 0, 0),
                Text = text
            });
            return panel;
        }
        #endregion

        #region Methods.Images
        /// <summary>
        /// Returns whether the trees hide the column: the service columns of business objects (_ID, _parentID, _Current…).
        /// </summary>
        public static bool IsSkipColumn(StiDataColumn column)
        {
            if (!(column.DataSource is StiBusinessObjectSource)) return false;

            var name = column.Name;
            return name.StartsWith("_ID", StringComparison.InvariantCulture) ||
                name.StartsWith("_parentID", StringComparison.InvariantCulture) ||
                name.StartsWith("_Current", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Returns the icon of a column by the type of its values (the generic column icon for a column of no source).
        /// </summary>
        public static StiScaleImage GetScaleImagePathFromColumn(StiDataColumn column)
        {
            if (column != null && (column.DataSource != null || column.BusinessObject != null))
                return GetDataColumnScaleImageFromType(column.Type);

            return StiControlsWpfImages.Dictionary.DataColumn();
        }

        /// <summary>
        /// Returns the icon of a column of the type: boolean, char, date and time, decimal, integer, floating point, image,
        /// binary (arrays) or string (any other type).
        /// </summary>
        public static StiScaleImage GetDataColumnScaleImageFromType(Type type)
        {
            type = type != null ? Nullable.GetUnderlyingType(type) ?? type : null;

            if (type == typeof(bool)) return StiControlsWpfImages.Dictionary.DataColumnBool();
            if (type == typeof(char)) return StiControlsWpfImages.Dictionary.DataColumnChar();
            if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTimeOffset)) return StiControlsWpfImages.Dictionary.DataColumnDateTime();
            if (type == typeof(decimal)) return StiControlsWpfImages.Dictionary.DataColumnDecimal();
            if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) ||
                type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort)) return StiControlsWpfImages.Dictionary.DataColumnInt();
            if (type == typeof(float) || type == typeof(double)) return StiControlsWpfImages.Dictionary.DataColumnFloat();
            if (type == typeof(System.Drawing.Image) || type == typeof(Bitmap)) return StiControlsWpfImages.Dictionary.DataColumnImage();
            if (type != null && type.IsArray) return StiControlsWpfImages.Dictionary.DataColumnBinary();
            return StiControlsWpfImages.Dictionary.DataColumnString();
        }

        /// <summary>
        /// Returns the icon of a variable by its kind (a value, a range or a list) and the type of its values; an inherited
        /// variable gets the locked icon of its kind.
        /// </summary>
        public static StiScaleImage GetScaleImageFromVariable(StiVariable variable)
        {
            var type = variable.Type;
            bool locked = variable.Inherited;
            bool isRange = type != null && typeof(Range).IsAssignableFrom(type);
            bool isList = type != null && typeof(IStiList).IsAssignableFrom(type);
            string kind = GetVariableKind(type, isRange, isList);

            if (isRange)
            {
                switch (kind)
                {
                    case "Char": return locked ? StiControlsWpfImages.Dictionary.LockedVariableRangeChar() : StiControlsWpfImages.Dictionary.VariableRangeChar();
                    case "DateTime": return locked ? StiControlsWpfImages.Dictionary.LockedVariableRangeDateTime() : StiControlsWpfImages.Dictionary.VariableRangeDateTime();
                    case "Decimal": return locked ? StiControlsWpfImages.Dictionary.LockedVariableRangeDecimal() : StiControlsWpfImages.Dictionary.VariableRangeDecimal();
                    case "Int": return locked ? StiControlsWpfImages.Dictionary.LockedVariableRangeInt() : StiControlsWpfImages.Dictionary.VariableRangeInt();
                    case "Float": return locked ? StiControlsWpfImages.Dictionary.LockedVariableRangeFloat() : StiControlsWpfImages.Dictionary.VariableRangeFloat();
                    default: return locked ? StiControlsWpfImages.Dictionary.LockedVariableRangeString() : StiControlsWpfImages.Dictionary.VariableRangeString();
                }
            }

            if (isList)
            {
                switch (kind)
                {
                    case "Bool": return locked ? StiControlsWpfImages.Dictionary.LockedVariableListBool() : StiControlsWpfImages.Dictionary.VariableListBool();
                    case "Char": return locked ? StiControlsWpfImages.Dictionary.LockedVariableListChar() : StiControlsWpfImages.Dictionary.VariableListChar();
                    case "DateTime": return locked ? StiControlsWpfImages.Dictionary.LockedVariableListDateTime() : StiControlsWpfImages.Dictionary.VariableListDateTime();
                    case "Decimal": return locked ? StiControlsWpfImages.Dictionary.LockedVariableListDecimal() : StiControlsWpfImages.Dictionary.VariableListDecimal();
                    case "Int": return locked ? StiControlsWpfImages.Dictionary.LockedVariableListInt() : StiControlsWpfImages.Dictionary.VariableListInt();
                    case "Float": return locked ? StiControlsWpfImages.Dictionary.LockedVariableListFloat() : StiControlsWpfImages.Dictionary.VariableListFloat();
                    default: return locked ? StiControlsWpfImages.Dictionary.LockedVariableListString() : StiControlsWpfImages.Dictionary.VariableListString();
                }
            }

            switch (kind)
            {
                case "Bool": return locked ? StiControlsWpfImages.Dictionary.LockedVariableBool() : StiControlsWpfImages.Dictionary.VariableBool();
                case "Char": return locked ? StiControlsWpfImages.Dictionary.LockedVariableChar() : StiControlsWpfImages.Dictionary.VariableChar();
                case "DateTime": return locked ? StiControlsWpfImages.Dictionary.LockedVariableDateTime() : StiControlsWpfImages.Dictionary.VariableDateTime();
                case "Decimal": return locked ? StiControlsWpfImages.Dictionary.LockedVariableDecimal() : StiControlsWpfImages.Dictionary.VariableDecimal();
                case "Int": return locked ? StiControlsWpfImages.Dictionary.LockedVariableInt() : StiControlsWpfImages.Dictionary.VariableInt();
                case "Float": return locked ? StiControlsWpfImages.Dictionary.LockedVariableFloat() : StiControlsWpfImages.Dictionary.VariableFloat();
                case "Image": return locked ? StiControlsWpfImages.Dictionary.LockedVariableImage() : StiControlsWpfImages.Dictionary.VariableImage();
                case "Binary": return locked ? StiControlsWpfImages.Dictionary.LockedVariableBinary() : StiControlsWpfImages.Dictionary.VariableBinary();
                default: return locked ? StiControlsWpfImages.Dictionary.LockedVariableString() : StiControlsWpfImages.Dictionary.VariableString();
            }
        }

        /// <summary>
        /// Returns the kind of values of a variable's type; ranges and lists are named by the type ("IntRange",
        /// "DateTimeList"…).
        /// </summary>
        private static string GetVariableKind(Type type, bool isRange, bool isList)
        {
            if (type == null) return "String";

            if (isRange || isList)
            {
                var name = type.Name;
                foreach (var kind in new[] { "Bool", "Char", "DateTime", "TimeSpan", "Decimal", "Int", "Long", "Short", "Byte", "Float", "Double", "Guid" })
                {
                    if (!name.StartsWith(kind, StringComparison.InvariantCulture)) continue;
                    if (kind == "TimeSpan") return "DateTime";
                    if (kind == "Long" || kind == "Short" || kind == "Byte") return "Int";
                    if (kind == "Double") return "Float";
                    return kind == "Guid" ? "String" : kind;
                }
                return "String";
            }

            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool)) return "Bool";
            if (type == typeof(char)) return "Char";
            if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTimeOffset)) return "DateTime";
            if (type == typeof(decimal)) return "Decimal";
            if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) ||
                type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort)) return "Int";
            if (type == typeof(float) || type == typeof(double)) return "Float";
            if (type == typeof(System.Drawing.Image) || type == typeof(Bitmap)) return "Image";
            if (type.IsArray) return "Binary";
            return "String";
        }
        #endregion

        #region Methods.Paths
        /// <summary>
        /// Returns the expression path of a column node: the column, the relations above it and its data source or
        /// business object, each name made an identifier (for example "Orders.Customer.Name").
        /// </summary>
        public static string GetColumnPathFromNodeWithAlias(StiTreeViewItem node)
        {
            string path = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name, false);
            do
            {
                node = node.Parent as StiTreeViewItem;
                if (node == null) return path;

                if (node.Tag is StiDataRelation relation)
                    path = StiNameValidator.CorrectName(relation.Name, false) + "." + path;

                if (node.Tag is StiDataSource dataSource)
                    return StiNameValidator.CorrectName(dataSource.Name, false) + "." + path;
            }
            while (!(node.Tag is StiBusinessObject));

            return StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName(), false) + "." + path;
        }

        /// <summary>
        /// Returns the expression path of a column, data source or business object node; with useRelationName the relations
        /// give their names in the source instead of their names.
        /// </summary>
        public static string GetColumnPathFromNode(TreeViewItem node, bool useRelationName = false)
        {
            var name = string.Empty;
            if (node.Tag is StiDataColumn column) name = column.Name;
            if (node.Tag is StiDataSource source) name = source.Name;
            if (node.Tag is StiBusinessObject businessObject) name = businessObject.Name;

            var path = StiNameValidator.CorrectName(name, false);
            do
            {
                if (node == null) return path;
                node = node.Parent as TreeViewItem;

                if (node != null && node.Tag is StiDataRelation relation)
                    path = StiNameValidator.CorrectName(useRelationName ? relation.NameInSource : relation.Name, false) + "." + path;

                if (node != null && node.Tag is StiDataSource dataSource)
                    return StiNameValidator.CorrectName(dataSource.Name, false) + "." + path;
            }
            while (node == null || !(node.Tag is StiBusinessObject));

            return StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName(), false) + "." + path;
        }

        /// <summary>
        /// Returns the expression of a parameter node: the parameter's value of its data source, in the report's language.
        /// </summary>
        public static string GetParameterPathFromNode(StiTreeViewItem node)
        {
            var parameter = (StiDataParameter)node.Tag;
            var dataSource = parameter.DataSource;
            var report = dataSource?.Dictionary?.Report;
            var sourceName = StiNameValidator.CorrectName(dataSource?.Name);

            if (report == null || report.ScriptLanguage == StiReportLanguageType.CSharp || report.ScriptLanguage == StiReportLanguageType.JS)
                return $"{sourceName}.Parameters[\"{parameter.Name}\"].ParameterValue";

            return $"{sourceName}.Parameters(\"{parameter.Name}\").ParameterValue";
        }

        /// <summary>
        /// Returns the expression of a property node of a business object's column: the property, the columns, properties
        /// and relations above it, and its data source or business object.
        /// </summary>
        public static string GetPropertyInfoPathFromNode(StiTreeViewItem node)
        {
            string path = StiNameValidator.CorrectName(((PropertyInfo)node.Tag).Name);

            for (node = node.Parent as StiTreeViewItem; node != null; node = node.Parent as StiTreeViewItem)
            {
                if (node.Tag is StiDataColumn column)
                    path = StiNameValidator.CorrectName(column.Name) + "." + path;
                else if (node.Tag is PropertyInfo property)
                    path = StiNameValidator.CorrectName(property.Name) + "." + path;
                else if (node.Tag is StiDataRelation relation)
                    path = StiNameValidator.CorrectName(relation.Name) + "." + path;
                else if (node.Tag is StiDataSource dataSource)
                    return StiNameValidator.CorrectName(dataSource.Name) + "." + path;
                else if (node.Tag is StiBusinessObject businessObject)
                    return StiNameValidator.CorrectBusinessObjectName(businessObject.GetCorrectFullName()) + "." + path;
            }
            return path;
        }
        #endregion
    }
}
