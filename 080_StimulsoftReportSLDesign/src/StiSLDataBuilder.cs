/*
 * Builds Silverlight tree views of a report dictionary's data sources, parent relations, columns,
 * SQL parameters and business objects, and turns a selected tree row back into a dotted column or
 * parameter path. Most build steps come in two forms: one fills StiTreeViewItem rows with
 * mouse-move handlers, the other fills Wizards.Controls.TreeViewCheckBoxItem rows with
 * checked-changed handlers. Descent through parent relations and through the members of column
 * types shares one instance counter, `level`, which each recursive step raises and lowers in
 * try/finally and which limits depth. A per-call collection of the data sources on the current
 * branch stops a source from expanding its relations again inside its own subtree. The path
 * methods walk from a row up through Parent and prefix each relation and source name, while
 * GetColumnFromPath resolves such a path back to a column.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.SLDesign;
using Stimulsoft.Report.SLDesign.Helpers;
using Stimulsoft.Report.SLDesign.ImageCache;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// Holds no data between builds except the three optional used-item maps and the depth counter;
    /// the public entry points are BuildTreeView, Build, the BuildDataSource and
    /// BuildBusinessObject(s) overloads, and the static path helpers.
    /// </summary>
    public class StiSLDataBuilder
    {
        #region Properties
        /// <summary>
        /// Off by default, so SQL parameter groups are left out of every tree until a caller sets
        /// this to true.
        /// </summary>
        public bool ShowParameters { get; set; }

        /// <summary>
        /// The localized word for "No" in square brackets; BuildTreeView shows it as the first row
        /// and compares the incoming column text with it to tell "no column" apart from a real
        /// path.
        /// </summary>
        public static string NoColumn => $"[{StiLocalization.Get("Report", "No")}]";
        #endregion

        #region Fields
        /// <summary>
        /// Relations used as keys here with a non-null value get their header from the three-part
        /// GetNodeContent overload, with empty first and last parts; a null map leaves every
        /// relation on the one-text form.
        /// </summary>
        private StiHashtable usedRelations;
        /// <summary>
        /// Same marking rule as usedRelations, applied to the header of the data source row filled
        /// by the public BuildDataSource.
        /// </summary>
        private StiHashtable usedDataSources;
        /// <summary>
        /// Same marking rule, applied to column rows built under data sources; columns under
        /// business objects are never marked.
        /// </summary>
        private StiHashtable usedColumns;
        /// <summary>
        /// Current nesting depth shared by BuildDataSource and BuildType. Each increment is paired
        /// with a decrement in a finally block, so it returns to its starting value after every
        /// top-level build, even when a step returns early or throws.
        /// </summary>
        private int level;
        private System.Windows.Controls.TreeView treeView;

        #endregion

        #region Methods.Static
        /// <summary>
        /// Fills the given tree with a "No" row first, then every allowed data source and business
        /// object, selects the row that matches columnText, and hooks the double-click handler.
        /// </summary>
        public static void BuildTreeView(StiReport report, StiTreeView treeView, string columnText, StiMouseDoubleClickDelegate mouseDoubleClick)
        {
            // This row has no Tag, so the path helpers cannot be used on it; it is recognised only
            // by being item 0.
            var noNode = new StiTreeViewItem();
            noNode.Header = StiHeaderHelper.GetNodeContent(NoColumn, StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.Line));
            treeView.Items.Add(noNode);

            // A fresh builder made with the default constructor, so no used-item maps are set and
            // every header uses the one-text form.
            var StiSLDataBuilder = new StiSLDataBuilder();
            var dataNode = new StiTreeViewItem();
            // With a null source this call only sets dataNode to null, which the check below
            // relies on to skip the row.
            StiSLDataBuilder.BuildDataSource(null, ref dataNode, false, null);
            // Build appends data sources and then business objects after the "No" row, so index 0
            // stays the "No" row.
            StiSLDataBuilder.Build(treeView.Items, report.Dictionary, null, true, false);

            if ((dataNode != null) && (dataNode.Items.Count > 0))
                treeView.Items.Add(dataNode);

            // Exact string comparison with the localized marker selects the first row; a null
            // columnText selects nothing.
            if (columnText == NoColumn)
                ((StiTreeViewItem)treeView.Items[0]).IsSelected = true;
            else if (columnText != null)
            {
                // A dotted column path is split into names and matched level by level, starting
                // from the top-level items (each data source or business object is one); the
                // deepest match is selected.
                StiTreeViewItem node = null;
                var items = treeView.Items;
                foreach (var name in columnText.Split('.'))
                {
                    // Example: "Orders.Customers.Name" first matches a top row whose corrected
                    // header text is "Orders", then its child "Customers", then "Name"; if "Name"
                    // is missing, the loop stops and "Customers" is selected instead.
                    var found = items.OfType<StiTreeViewItem>().FirstOrDefault(item => StiNameValidator.CorrectName(StiTreeViewHelper.GetTextFromNode(item)) == name);
                    if (found == null) break;
                    node = found;
                    items = found.Items;
                }
                if (node != null) node.IsSelected = true;
            }

            // The handler is attached after the tree is filled, and its wrapper type comes from
            // the designer library.
            treeView.MouseDoubleClick += new StiTreeViewDoubleClickEventHandlers(mouseDoubleClick);
        }

        /// <summary>
        /// A row of the tree was opened: the builder fills the whole tree when it builds it, so the row's children
        /// are there already.
        /// </summary>
        public void ExpandedDataObject(StiTreeViewItem item, bool includeCalcColumn, StiMouseMoveDelegate mouseMove, bool includeBusinessObjects)
        {
        }

        /// <summary>
        /// A row of the tree was closed: its children stay (the tree is built whole).
        /// </summary>
        public static void CollapsedDataObject(StiTreeViewItem item, object tag)
        {
        }

        /// <summary>
        /// Builds the script expression that reads one SQL parameter. The row's Tag must be a
        /// StiDataParameter whose DataSource belongs to a dictionary with a report. Example: source
        /// "Orders" with parameter "Id" gives Orders.Parameters["Id"].ParameterValue in C# and
        /// Orders.Parameters("Id").ParameterValue for any other script language. Only the source
        /// name goes through CorrectName; the parameter name is placed inside quotes as it stands.
        /// </summary>
        public static string GetParameterPathFromNode(StiTreeViewItem node)
        {
            var parameter = node.Tag as StiDataParameter;
            var dataSource = parameter.DataSource;

            var report = dataSource.Dictionary.Report;
            if (report.ScriptLanguage == StiReportLanguageType.CSharp)
                return string.Format("{0}.Parameters[\"{1}\"].ParameterValue", StiNameValidator.CorrectName(dataSource.Name), parameter.Name);

            else
                return string.Format("{0}.Parameters(\"{1}\").ParameterValue", StiNameValidator.CorrectName(dataSource.Name), parameter.Name);
        }

        /// <summary>
        /// Shortcut that prefixes relations with their Name rather than their NameInSource.
        /// </summary>
        public static string GetColumnPathFromNode(StiTreeViewItem node)
        {
            return GetColumnPathFromNode(node, false);
        }

        /// <summary>
        /// Same shortcut for checkbox rows, which are passed on to the StiTreeViewItem overload.
        /// </summary>
        public static string GetColumnPathFromNode(Wizards.Controls.TreeViewCheckBoxItem node)
        {
            return GetColumnPathFromNode(node, false);
        }

        /// <summary>
        /// Builds the dotted path of a column, data source or business object row by walking up its
        /// ancestors. Relation rows contain the parent source's columns directly, so each relation
        /// on the way adds one segment. Example: column "Name" under relation "Customers" under
        /// source "Orders" becomes "Customers.Name" and then "Orders.Customers.Name". With
        /// useRelationName the relation's NameInSource is used instead of its Name.
        /// </summary>
        public static string GetColumnPathFromNode(StiTreeViewItem node, bool useRelationName)
        {
            string str = string.Empty;
            if (node.Tag is StiDataColumn) str = ((StiDataColumn)node.Tag).Name;
            if (node.Tag is StiDataSource) str = ((StiDataSource)node.Tag).Name;
            if (node.Tag is StiBusinessObject) str = ((StiBusinessObject)node.Tag).Name;
            str = StiNameValidator.CorrectName(str);

            // The walk needs an ancestor tagged with a data source or business object. Reaching a
            // parent that is not a StiTreeViewItem first leaves node null, and the next Tag read
            // then fails.
            do
            {
                node = node.Parent as StiTreeViewItem;

                if (node.Tag is StiDataRelation)
                {
                    if (useRelationName)
                        str = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).NameInSource) + '.' + str;
                    else
                        str = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name) + '.' + str;
                }
                // A data source ends the path, so relations above it (for example, when this
                // source was reached through another relation) are not added.
                if (node.Tag is StiDataSource)
                {
                    str = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + '.' + str;
                    break;
                }
            }
            while (!(node.Tag is StiBusinessObject));

            // The loop also ends on a business object ancestor; its corrected full name is put in
            // front, and a data source break skips this step because the tag then is a data
            // source.
            if (node.Tag is StiBusinessObject)
            {
                str = ((StiBusinessObject)node.Tag).GetCorrectFullName() + '.' + str;
            }

            return str;
        }

        /// <summary>
        /// Like GetColumnPathFromNode, but for rows placed under a data band row: relations on the
        /// way are prefixed and the band's corrected name starts the path, for example
        /// "DataBand1.Customers.Name". An ancestor tagged with a StiDataBand is required; data
        /// source rows on the way add nothing.
        /// </summary>
        public static string GetDataBandColumnPathFromNode(StiTreeViewItem node, bool useRelationName)
        {
            string str = string.Empty;
            if (node.Tag is StiDataColumn) str = ((StiDataColumn)node.Tag).Name;
            if (node.Tag is Components.StiDataBand) str = ((Components.StiDataBand)node.Tag).Name;
            str = StiNameValidator.CorrectName(str);

            do
            {
                node = node.Parent as StiTreeViewItem;

                if (node.Tag is StiDataRelation)
                {
                    if (useRelationName)
                        str = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).NameInSource) + '.' + str;
                    else
                        str = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name) + '.' + str;
                }
            }
            while (!(node.Tag is Components.StiDataBand));

            str = StiNameValidator.CorrectName(((Components.StiDataBand)node.Tag).Name) + '.' + str;

            return str;
        }

        /// <summary>
        /// Builds the path of a type-member row created by BuildType. Walking up, it prefixes
        /// column, property and relation names and stops at the first data source. Example:
        /// property "Length" under column "Name" under source "Orders" gives "Orders.Name.Length".
        /// The Tag of the starting row must be a PropertyInfo.
        /// </summary>
        public static string GetPropertyInfoPathFromNode(StiTreeViewItem node)
        {
            string str = StiNameValidator.CorrectName(((PropertyInfo)node.Tag).Name);
            do
            {
                node = node.Parent as StiTreeViewItem;

                if (node.Tag is StiDataColumn)
                {
                    str = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name) + '.' + str;
                }
                if (node.Tag is PropertyInfo)
                {
                    str = StiNameValidator.CorrectName(((PropertyInfo)node.Tag).Name) + '.' + str;
                }
                if (node.Tag is StiDataSource)
                {
                    str = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + '.' + str;
                    return str;
                }
                if (node.Tag is StiDataRelation)
                {
                    str = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name) + '.' + str;
                }
            }
            while (!(node.Tag is StiDataSource));

            str = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + '.' + str;

            return str;
        }

        /// <summary>
        /// Column path that, unlike GetColumnPathFromNode, stops early and returns the part built
        /// so far when the rows run out, and handles only relations and data sources. The starting
        /// Tag must be a StiDataColumn. Example: a column "Name" whose parent row is not a tree
        /// item returns just "Name".
        /// </summary>
        public static string GetColumnPathFromNodeWithAlias(StiTreeViewItem node)
        {
            string str = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name);
            do
            {
                node = node.Parent as StiTreeViewItem;
                if (node == null) return str;

                if (node.Tag is StiDataRelation)
                {
                    str = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name) + '.' + str;
                }
            }
            while (!(node.Tag is StiDataSource));

            str = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + '.' + str;

            return str;
        }

        /// <summary>
        /// Same walk as GetColumnPathFromNodeWithAlias, but the names are joined as they stand,
        /// without going through CorrectName.
        /// </summary>
        public static string GetColumnPathFromNodeWithAliasWithoutReplace(StiTreeViewItem node)
        {
            string str = ((StiDataColumn)node.Tag).Name;
            do
            {
                node = node.Parent as StiTreeViewItem;
                if (node == null) return str;

                if (node.Tag is StiDataRelation)
                {
                    str = ((StiDataRelation)node.Tag).Name + '.' + str;
                }
            }
            while (!(node.Tag is StiDataSource));

            str = ((StiDataSource)node.Tag).Name + '.' + str;

            return str;
        }

        /// <summary>
        /// Resolves "Source.rest" against the dictionary: the first segment is compared with each
        /// source's corrected name, and the rest is resolved inside that source. Returns null when
        /// no source matches or nothing follows the source name.
        /// </summary>
        public static StiDataColumn GetColumnFromPath(string path, StiDictionary dictionary)
        {
            // A path without a dot keeps the whole path as its first segment and is never longer
            // than the name it equals, so it finds no column.
            string[] indexArray = path.Split('.');

            string dataName = indexArray[0];

            foreach (StiDataSource data in dictionary.DataSources)
            {
                if (StiNameValidator.CorrectName(data.Name) == dataName && path.Length > data.Name.Length)
                {
                    // The path goes on past the data source name; a path made of the source
                    // name alone finds no column.
                    string path1 = path.Substring(data.Name.Length + 1);
                    return GetColumnFromPath(path1, data);
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves a path inside one source, treating segments as possibly part of a dotted name.
        /// It grows a candidate name one segment at a time: a column matches only when the
        /// candidate reaches the last segment, and a parent relation matches only when segments
        /// remain, after which the rest is resolved in the relation's parent source.
        /// </summary>
        public static StiDataColumn GetColumnFromPath(string path, StiDataSource dataSource)
        {
            string[] indexArray = path.Split('.');

            int count = 0;
            string columnName = indexArray[count];

            // Example: "Customers.Name" on Orders: "Customers" is not a final segment, so no
            // column; relation "Customers" matches and "Name" is looked up in its parent source.
            // Example: "Addr.City" with a column of that exact name: "Addr" fails both checks, the
            // candidate grows to "Addr.City", and the column matches.
            while (true)
            {
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    if (StiNameValidator.CorrectName(column.Name) == columnName && count == indexArray.Length - 1)
                    {
                        return column;
                    }
                }

                StiDataRelationsCollection relations = dataSource.GetParentRelations();

                foreach (StiDataRelation relation in relations)
                {
                    if (StiNameValidator.CorrectName(relation.Name) == columnName && count < indexArray.Length - 1)
                    {
                        // A relation counts only when at least one more segment follows it.
                        string path1 = path.Substring(relation.Name.Length + 1);
                        return GetColumnFromPath(path1, relation.ParentSource);
                    }
                }

                // Nothing matched by the last segment, so the path does not resolve.
                if (count == indexArray.Length - 1) return null;

                count++;
                columnName += "." + indexArray[count];
            }
        }

        /// <summary>
        /// Reads the visible text of a header built as a StackPanel: a lone TextBlock child, or the
        /// second of two children when it is a TextBlock. Any other header shape gives null.
        /// </summary>
        private string GetTextFromNode(StiTreeViewItem item)
        {
            var stackPanel = item.Header as StackPanel;
            if (stackPanel != null)
            {
                if ((stackPanel.Children.Count == 1) && (stackPanel.Children[0] is TextBlock))
                {
                    return ((TextBlock)stackPanel.Children[0]).Text;
                }

                if ((stackPanel.Children.Count == 2) && (stackPanel.Children[1] is TextBlock))
                {
                    return ((TextBlock)stackPanel.Children[1]).Text;
                }
            }

            return null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Variables use the data-column image table, so a non-inherited variable gets a
        /// "Connection" image and an inherited one a "Global" image.
        /// </summary>
        public static StiDictionaryImageId GetImageIdFromVariable(StiVariable variable)
        {
            return GetDataColumnImageIdFromType(variable.Type, !variable.Inherited);
        }

        /// <summary>
        /// Maps a type to a calculated-column image, checking groups in order and taking the first
        /// match; nullable forms match like their base types, char shares the string image and
        /// TimeSpan shares the date image. A false flag picks the "User" image and a true flag the
        /// "Local" one; callers pass the negated Inherited flag, so non-inherited calc columns get
        /// "Local". Example: typeof(long?) with the flag true gives IntLocal.
        /// </summary>
        private static StiDictionaryImageId GetCalcColumnImageIdFromType(Type type, bool isCalcColumn)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                return !isCalcColumn ? StiDictionaryImageId.KeyUser : StiDictionaryImageId.KeyLocal;
            }

            if (type == typeof(char) || type == typeof(char?))
            {
                return !isCalcColumn ? StiDictionaryImageId.StringUser : StiDictionaryImageId.StringLocal;
            }

            if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
            {
                return !isCalcColumn ? StiDictionaryImageId.DateUser : StiDictionaryImageId.DateLocal;
            }

            if (type == typeof(decimal) || type == typeof(decimal?))
            {
                return !isCalcColumn ? StiDictionaryImageId.DecimalUser : StiDictionaryImageId.DecimalLocal;
            }

            if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) || type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) || type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
            {
                return !isCalcColumn ? StiDictionaryImageId.IntUser : StiDictionaryImageId.IntLocal;
            }

            if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
            {
                return !isCalcColumn ? StiDictionaryImageId.FloatUser : StiDictionaryImageId.FloatLocal;
            }

            // These are System.Drawing types, compared by exact type, so other Image subclasses
            // fall through to the array or undefined checks.
            if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap))
            {
                return !isCalcColumn ? StiDictionaryImageId.ImageUser : StiDictionaryImageId.ImageLocal;
            }

            // Any array type not caught above, including byte[], gets the array image; everything
            // else is undefined.
            if (type.IsArray)
            {
                return !isCalcColumn ? StiDictionaryImageId.ArrayUser : StiDictionaryImageId.ArrayLocal;
            }

            return !isCalcColumn ? StiDictionaryImageId.UndefinedUser : StiDictionaryImageId.UndefinedLocal;
        }

        /// <summary>
        /// Same ordered mapping for data columns and variables, extended with the range and list
        /// types, which are checked before arrays. A false flag picks the "Global" image and a true
        /// flag the "Connection" one. Example: typeof(DateTimeRange) with false gives
        /// DateRangeGlobal; typeof(int?) with true gives IntConnection.
        /// </summary>
        private static StiDictionaryImageId GetDataColumnImageIdFromType(Type type, bool isDataColumn)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                return !isDataColumn ? StiDictionaryImageId.KeyGlobal : StiDictionaryImageId.KeyConnection;
            }

            if (type == typeof(char) || type == typeof(char?))
            {
                return !isDataColumn ? StiDictionaryImageId.StringGlobal : StiDictionaryImageId.StringConnection;
            }

            if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
            {
                return !isDataColumn ? StiDictionaryImageId.DateGlobal : StiDictionaryImageId.DateConnection;
            }

            if (type == typeof(decimal) || type == typeof(decimal?))
            {
                return !isDataColumn ? StiDictionaryImageId.DecimalGlobal : StiDictionaryImageId.DecimalConnection;
            }

            if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) || type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) || type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
            {
                return !isDataColumn ? StiDictionaryImageId.IntGlobal : StiDictionaryImageId.IntConnection;
            }

            if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
            {
                return !isDataColumn ? StiDictionaryImageId.FloatGlobal : StiDictionaryImageId.FloatConnection;
            }

            if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap))
            {
                return !isDataColumn ? StiDictionaryImageId.ImageGlobal : StiDictionaryImageId.ImageConnection;
            }

            if (type == typeof(CharRange))
            {
                return !isDataColumn ? StiDictionaryImageId.CharRangeGlobal : StiDictionaryImageId.CharRangeConnection;
            }

            if (type == typeof(DateTimeRange) || type == typeof(TimeSpanRange))
            {
                return !isDataColumn ? StiDictionaryImageId.DateRangeGlobal : StiDictionaryImageId.DateRangeConnection;
            }

            if (type == typeof(DecimalRange))
            {
                return !isDataColumn ? StiDictionaryImageId.DecimalRangeGlobal : StiDictionaryImageId.DecimalRangeConnection;
            }

            if (type == typeof(IntRange) || type == typeof(LongRange) || type == typeof(ByteRange) || type == typeof(ShortRange))
            {
                return !isDataColumn ? StiDictionaryImageId.IntRangeGlobal : StiDictionaryImageId.IntRangeConnection;
            }

            if (type == typeof(FloatRange) || type == typeof(DoubleRange))
            {
                return !isDataColumn ? StiDictionaryImageId.FloatRangeGlobal : StiDictionaryImageId.FloatRangeConnection;
            }

            if (type == typeof(StringRange) || type == typeof(GuidRange))
            {
                return !isDataColumn ? StiDictionaryImageId.StringRangeGlobal : StiDictionaryImageId.StringRangeConnection;
            }

            if (type == typeof(BoolList))
            {
                return !isDataColumn ? StiDictionaryImageId.BoolListGlobal : StiDictionaryImageId.BoolListConnection;
            }

            if (type == typeof(StringList) || type == typeof(GuidList))
            {
                return !isDataColumn ? StiDictionaryImageId.StringListGlobal : StiDictionaryImageId.StringListConnection;
            }

            if (type == typeof(CharList))
            {
                return !isDataColumn ? StiDictionaryImageId.CharListGlobal : StiDictionaryImageId.CharListConnection;
            }

            if (type == typeof(DateTimeList) || type == typeof(TimeSpanList))
            {
                return !isDataColumn ? StiDictionaryImageId.DateListGlobal : StiDictionaryImageId.DateListConnection;
            }

            if (type == typeof(DecimalList))
            {
                return !isDataColumn ? StiDictionaryImageId.DecimalListGlobal : StiDictionaryImageId.DecimalListConnection;
            }

            if (type == typeof(IntList) || type == typeof(LongList) || type == typeof(ByteList) || type == typeof(ShortList))
            {
                return !isDataColumn ? StiDictionaryImageId.IntListGlobal : StiDictionaryImageId.IntListConnection;
            }

            if (type == typeof(FloatList) || type == typeof(DoubleList))
            {
                return !isDataColumn ? StiDictionaryImageId.FloatListGlobal : StiDictionaryImageId.FloatListConnection;
            }

            if (type.IsArray)
            {
                return !isDataColumn ? StiDictionaryImageId.ArrayGlobal : StiDictionaryImageId.ArrayConnection;
            }

            return !isDataColumn ? StiDictionaryImageId.UndefinedGlobal : StiDictionaryImageId.UndefinedConnection;
        }

        /// <summary>
        /// Picks the column image from its type and from whether its owner is inherited; the owning
        /// data source is checked before the business object.
        /// </summary>
        public static StiDictionaryImageId GetImageIdFromColumn(StiDataColumn column)
        {
            // Calculated columns use the "User"/"Local" table; when DataSource is null the column
            // is expected to have a BusinessObject.
            if (column is StiCalcDataColumn)
            {
                if (column.DataSource != null)
                {
                    return GetCalcColumnImageIdFromType(column.Type, !column.DataSource.Inherited);
                }
                else
                {
                    return GetCalcColumnImageIdFromType(column.Type, !column.BusinessObject.Inherited);
                }
            }
            else
            {
                if (column.DataSource != null)
                {
                    return GetDataColumnImageIdFromType(column.Type, !column.DataSource.Inherited);
                }
                else if (column.BusinessObject != null)
                {
                    return GetDataColumnImageIdFromType(column.Type, !column.BusinessObject.Inherited);
                }
            }

            // Reached only by a plain column that has neither a data source nor a business object.
            return StiDictionaryImageId.BusinessObject;
        }


        /// <summary>
        /// Hides columns of business-object sources whose names begin with "_ID", "_parentID" or
        /// "_Current". This is a prefix test, so a name such as "_IDOrder" is hidden too; columns
        /// of other source kinds are never skipped.
        /// </summary>
        private bool IsSkipColumn(StiDataColumn column)
        {
            if (column.DataSource is StiBusinessObjectSource)
            {
                if (column.Name.StartsWith("_ID", StringComparison.InvariantCulture) ||
                    column.Name.StartsWith("_parentID", StringComparison.InvariantCulture) ||
                    column.Name.StartsWith("_Current", StringComparison.InvariantCulture))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Adds one row per visible column of a data source and lets BuildType add the members of
        /// each column's type below it. The restriction check runs only when the source, its
        /// dictionary and the column's source are all present; if any of them is null, the column
        /// is shown. The check uses "SourceName.ColumnName". Calculated columns appear only when
        /// includeCalcColumn is true.
        /// </summary>
        private void BuildColumns(StiDataSource dataSource, StiDataColumnsCollection columns, StiTreeViewItem parentNode, bool includeCalcColumn, StiMouseMoveDelegate m_MouseMoveDelegate)
        {
            foreach (StiDataColumn column in columns)
            {
                if (IsSkipColumn(column)) continue;

                if (dataSource == null || dataSource.Dictionary == null || column.DataSource == null ||
                    dataSource.Dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.Columns))
                {
                    if (!(column is StiCalcDataColumn) || includeCalcColumn)
                    {
                        string str = column.ToString();
                        StiDictionaryImageId imageId = GetImageIdFromColumn(column);

                        StiTreeViewItem columnNode = new StiTreeViewItem();

                        // A column found in usedColumns gets the three-part header; a null map
                        // leaves every column unmarked.
                        if (usedColumns != null && usedColumns[column] != null)
                            columnNode.Header = StiHeaderHelper.GetNodeContent("", str, "", StiSLDictionaryImageCache.GetImage(imageId));
                        else
                            columnNode.Header = StiHeaderHelper.GetNodeContent(str, StiSLDictionaryImageCache.GetImage(imageId));

                        columnNode.Tag = column;

                        if (m_MouseMoveDelegate != null) columnNode.MouseMove += new System.Windows.Input.MouseEventHandler(m_MouseMoveDelegate);

                        parentNode.Items.Add(columnNode);

                        #region Build Child Types
                        var columnType = column.Type;

                        // The row is already attached, and BuildType adds the type's members as
                        // its children, counting depth on the shared level.
                        BuildType(columnType, columnNode);
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Checkbox twin of the data-source column builder: same skip, restriction and
        /// calculated-column rules, with the handler hooked to CheckedChanged and no used-column
        /// marking.
        /// </summary>
        private void BuildColumns(StiDataSource dataSource, StiDataColumnsCollection columns, Wizards.Controls.TreeViewCheckBoxItem parentNode, StiCheckedUncheckedDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            foreach (StiDataColumn column in columns)
            {
                if (IsSkipColumn(column)) continue;

                if (dataSource == null || dataSource.Dictionary == null || column.DataSource == null ||
                    dataSource.Dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.Columns))
                {
                    if (!(column is StiCalcDataColumn) || includeCalcColumn)
                    {
                        string str = column.ToString();
                        StiDictionaryImageId imageId = GetImageIdFromColumn(column);

                        var columnNode = new Wizards.Controls.TreeViewCheckBoxItem();
                        if (m_MouseMoveDelegate != null) columnNode.CheckedChanged += new System.Windows.RoutedEventHandler(m_MouseMoveDelegate);
                        columnNode.Text = str;
                        columnNode.ImagePath = imageId;
                        columnNode.Tag = column;

                        parentNode.Items.Add(columnNode);

                        #region Build Child Types
                        var columnType = column.Type;

                        BuildType(columnType, columnNode);
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Adds a "Parameters" group row and one child per parameter of an SQL source, and nothing
        /// at all while ShowParameters is false. The group is added before the loop, so it stays
        /// empty if no parameter passes the null checks. Rows of an inherited source get the gray
        /// image.
        /// </summary>
        private void BuildParameters(StiSqlSource dataSource, StiDataParametersCollection parameters, StiTreeViewItem parentNode)
        {
            if (!ShowParameters) return;

            StiTreeViewItem parameterNode = new StiTreeViewItem();
            parameterNode.Header = StiHeaderHelper.GetNodeContent(StiLocalization.Get("PropertyMain", "Parameters"), StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.Parameters));
            parentNode.Items.Add(parameterNode);

            foreach (StiDataParameter param in parameters)
            {
                if (dataSource != null && dataSource.Dictionary != null && param.DataSource != null)
                {
                    StiDictionaryImageId imageId = StiDictionaryImageId.Parameters;
                    if (dataSource.Inherited)
                        imageId = StiDictionaryImageId.ParametersGray;
                    else
                        imageId = StiDictionaryImageId.Parameters;

                    StiTreeViewItem paramNode = new StiTreeViewItem();
                    paramNode.Header = StiHeaderHelper.GetNodeContent(param.ToString(), StiSLDictionaryImageCache.GetImage(imageId));
                    paramNode.Tag = param;

                    parameterNode.Items.Add(paramNode);
                }
            }
        }

        /// <summary>
        /// Checkbox twin of BuildParameters with the same rules; the group row gets no
        /// checked-changed handler.
        /// </summary>
        private void BuildParameters(StiSqlSource dataSource, StiDataParametersCollection parameters, Wizards.Controls.TreeViewCheckBoxItem parentNode)
        {
            if (!ShowParameters) return;

            var parameterNode = new Wizards.Controls.TreeViewCheckBoxItem(StiLocalization.Get("PropertyMain", "Parameters"), StiDictionaryImageId.Parameters);
            parentNode.Items.Add(parameterNode);

            foreach (StiDataParameter param in parameters)
            {
                if (dataSource != null && dataSource.Dictionary != null && param.DataSource != null)
                {
                    StiDictionaryImageId imageId = dataSource.Inherited ? StiDictionaryImageId.ParametersGray : StiDictionaryImageId.Parameters;

                    var paramNode = new Wizards.Controls.TreeViewCheckBoxItem(param.ToString(), imageId);
                    paramNode.Tag = param;

                    parameterNode.Items.Add(paramNode);
                }
            }
        }

        /// <summary>
        /// Adds one row per parent relation allowed by the restrictions (or having no dictionary),
        /// gray when inherited, and fills that row with the parent source's own relations, columns
        /// and parameters. No separate data source row is made, which is why the path helpers find
        /// columns directly below relation rows. Null is passed as the mouse-move handler, so rows
        /// below a relation get none.
        /// </summary>
        private void BuildRelations(StiDataRelationsCollection relations, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            if (relations.Count > 0)
            {
                foreach (StiDataRelation relation in relations)
                {
                    if (relation.Dictionary == null || relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relations))
                    {
                        StiDictionaryImageId imageId = StiDictionaryImageId.Relation;
                        if (relation.Inherited)
                            imageId = StiDictionaryImageId.RelationGray;
                        else
                            imageId = StiDictionaryImageId.Relation;

                        StiTreeViewItem node = new StiTreeViewItem();
                        // Relations found in usedRelations get the three-part header.
                        if (usedRelations != null && usedRelations[relation] != null)
                            node.Header = StiHeaderHelper.GetNodeContent("", relation.ToString(), "", StiSLDictionaryImageCache.GetImage(imageId));
                        else
                            node.Header = StiHeaderHelper.GetNodeContent(relation.ToString(), StiSLDictionaryImageCache.GetImage(imageId));

                        node.Tag = relation;
                        parentNode.Items.Add(node);

                        // This recursion goes back through BuildDataSource, which applies the
                        // depth limit and the branch check.
                        BuildDataSource(relation.ParentSource, node, datas, includeCalcColumn, null);
                    }
                }
            }
        }

        /// <summary>
        /// Checkbox twin of BuildRelations; here the handler is passed down, so rows below a
        /// relation also get it.
        /// </summary>
        private void BuildRelations(StiDataRelationsCollection relations, Wizards.Controls.TreeViewCheckBoxItem parentNode, StiDataSourcesCollection datas, StiCheckedUncheckedDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            if (relations.Count > 0)
            {
                foreach (StiDataRelation relation in relations)
                {
                    if (relation.Dictionary == null || relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relations))
                    {
                        StiDictionaryImageId imageId = relation.Inherited ? StiDictionaryImageId.RelationGray : StiDictionaryImageId.Relation;

                        Wizards.Controls.TreeViewCheckBoxItem node = new Wizards.Controls.TreeViewCheckBoxItem(relation.ToString(), imageId);
                        node.Tag = relation;
                        if (m_MouseMoveDelegate != null) node.CheckedChanged += new System.Windows.RoutedEventHandler(m_MouseMoveDelegate);
                        parentNode.Items.Add(node);

                        BuildDataSource(relation.ParentSource, node, datas, m_MouseMoveDelegate, includeCalcColumn);
                    }
                }
            }
        }

        /// <summary>
        /// Fills parentNode with the source's parent relations, then its columns, then its SQL
        /// parameters, so relation rows come first. The level is raised on entry and lowered in
        /// finally, so the early return for the depth limit still leaves the counter balanced.
        /// </summary>
        private void BuildDataSource(StiDataSource dataSource, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn, StiMouseMoveDelegate m_MouseMoveDelegate)
        {
            this.level++;
            try
            {
                // A limit of zero or less means no limit. Example with a limit of 2: the top
                // source runs at level 1, the source behind its first relation at level 2, and the
                // next relation's source at level 3 returns at once, leaving that relation row
                // empty.
                if ((StiOptions.Designer.MaxLevelOfDictionaryObjects > 0) &&
                    (StiOptions.Designer.MaxLevelOfDictionaryObjects < level))
                        return;

                // datas holds the sources on the current branch only, since each source is removed
                // again after its relations are built. Example: Orders → Customers → Orders shows
                // the inner Orders relation with its columns, but does not expand its relations
                // again; the same source can still expand fully under a sibling branch.
                if (!datas.Contains(dataSource))
                {
                    datas.Add(dataSource);
                    BuildRelations(dataSource.GetParentRelations(), parentNode, datas, includeCalcColumn);
                    datas.Remove(dataSource);
                }

                // Columns are built whether or not the relations were skipped, so a repeated
                // source still lists its columns.
                BuildColumns(dataSource, dataSource.Columns, parentNode, includeCalcColumn, m_MouseMoveDelegate);

                // The parameter group is added only for SQL sources that have at least one
                // parameter.
                if (dataSource is StiSqlSource && ((StiSqlSource)dataSource).Parameters.Count > 0)
                    BuildParameters(dataSource as StiSqlSource, ((StiSqlSource)dataSource).Parameters, parentNode);
            }
            finally
            {
                this.level--;
            }
        }

        /// <summary>
        /// Checkbox twin of the private BuildDataSource, with the same depth limit, branch check
        /// and order.
        /// </summary>
        private void BuildDataSource(StiDataSource dataSource, Wizards.Controls.TreeViewCheckBoxItem parentNode, StiDataSourcesCollection datas, StiCheckedUncheckedDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            this.level++;
            try
            {
                if ((StiOptions.Designer.MaxLevelOfDictionaryObjects > 0) &&
                    (StiOptions.Designer.MaxLevelOfDictionaryObjects < level))
                    return;

                if (!datas.Contains(dataSource))
                {
                    datas.Add(dataSource);
                    BuildRelations(dataSource.GetParentRelations(), parentNode, datas, m_MouseMoveDelegate, includeCalcColumn);
                    datas.Remove(dataSource);
                }

                BuildColumns(dataSource, dataSource.Columns, parentNode, m_MouseMoveDelegate, includeCalcColumn);

                if (dataSource is StiSqlSource && ((StiSqlSource)dataSource).Parameters.Count > 0)
                    BuildParameters(dataSource as StiSqlSource, ((StiSqlSource)dataSource).Parameters, parentNode);
            }
            finally
            {
                this.level--;
            }
        }

        /// <summary>
        /// Adds rows for the public properties and fields of a column's type, recursing into each
        /// member's type. The depth allowance is compared with the shared level, so members appear
        /// less deep under relations than under a top source. Example for a top-level column: the
        /// source runs at level 1, this call at 2 adds properties, their calls at 3 and 4 add more,
        /// and the call at 5 returns, giving three member levels below the column. For IComponent
        /// types the limit is 2, so that same call returns without adding anything.
        /// </summary>
        private void BuildType(Type propertyType, StiTreeViewItem parentNode)
        {
            int level = 5;
            if (StiTypeFinder.FindInterface(propertyType, typeof(System.ComponentModel.IComponent)))
            {
                level = 2;
            }

            // The increment comes before the early returns so that the finally block always has a
            // matching decrement.
            this.level++;
            try
            {
                // Strings and images are shown as leaves and not broken into members.
                if ((this.level >= level) || (propertyType == typeof(System.Drawing.Image)) || (propertyType == typeof(string))) return;

                // Value types, including DateTime and numbers, never get member rows.
                if (!(propertyType.IsClass || propertyType.IsInterface)) return;

                // Collection types, anything implementing IEnumerable, are not expanded, so their
                // element members are not listed.
                if (StiTypeFinder.FindInterface(propertyType, typeof(System.Collections.IEnumerable))) return;

                if (StiOptions.Dictionary.BusinessObjects.AllowUseProperties)
                {
                    PropertyInfo[] propertiesArray = propertyType.GetProperties();
                    foreach (PropertyInfo property in propertiesArray)
                    {
                        object[] prop = property.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), true);
                        // A member is shown unless it carries [Browsable(false)] while the
                        // processing type is AllBrowsable; a member with no Browsable attribute is
                        // always shown.
                        if (prop == null || prop.Length <= 0 || ((System.ComponentModel.BrowsableAttribute)prop[0]).Browsable || StiOptions.Dictionary.BusinessObjects.PropertiesProcessingType != StiPropertiesProcessingType.AllBrowsable)
                        {
                            StiTreeViewItem node = new StiTreeViewItem();
                            node.Header = StiHeaderHelper.GetNodeContent(property.Name, StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.BusinessObject));
                            node.Tag = property;
                            parentNode.Items.Add(node);

                            // The child recursion increases level again, which is what ends the
                            // descent.
                            BuildType(property.PropertyType, node);
                        }
                    }
                }

                // Public fields are handled like properties, after all properties, and only when
                // fields are allowed by the options.
                if (StiOptions.Dictionary.BusinessObjects.AllowUseFields)
                {
                    FieldInfo[] fieldsArray = propertyType.GetFields();
                    foreach (FieldInfo field in fieldsArray)
                    {
                        object[] fld = field.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), true);
                        if (fld == null || fld.Length <= 0 || ((System.ComponentModel.BrowsableAttribute)fld[0]).Browsable || StiOptions.Dictionary.BusinessObjects.PropertiesProcessingType != StiPropertiesProcessingType.AllBrowsable)
                        {
                            StiTreeViewItem node = new StiTreeViewItem();
                            node.Header = StiHeaderHelper.GetNodeContent(field.Name, StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.BusinessObject));
                            node.Tag = field;
                            parentNode.Items.Add(node);

                            BuildType(field.FieldType, node);
                        }
                    }
                }
            }
            finally
            {
                this.level--;
            }
        }

        /// <summary>
        /// Checkbox twin of BuildType; it keeps the same depth limits and filters and hooks the
        /// handler to each member row it adds directly.
        /// </summary>
        private void BuildType(Type propertyType, Wizards.Controls.TreeViewCheckBoxItem parentNode, StiCheckedUncheckedDelegate m_MouseMoveDelegate)
        {
            int level = 5;
            if (StiTypeFinder.FindInterface(propertyType, typeof(System.ComponentModel.IComponent)))
            {
                level = 2;
            }

            this.level++;
            try
            {
                if ((this.level >= level) || (propertyType == typeof(System.Drawing.Image)) || (propertyType == typeof(string))) return;

                if (!(propertyType.IsClass || propertyType.IsInterface)) return;

                if (StiTypeFinder.FindInterface(propertyType, typeof(System.Collections.IEnumerable))) return;

                if (StiOptions.Dictionary.BusinessObjects.AllowUseProperties)
                {
                    PropertyInfo[] propertiesArray = propertyType.GetProperties();
                    foreach (PropertyInfo property in propertiesArray)
                    {
                        object[] prop = property.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), true);
                        if (prop == null || prop.Length <= 0 || ((System.ComponentModel.BrowsableAttribute)prop[0]).Browsable || StiOptions.Dictionary.BusinessObjects.PropertiesProcessingType != StiPropertiesProcessingType.AllBrowsable)
                        {
                            var node = new Wizards.Controls.TreeViewCheckBoxItem(property.Name, StiDictionaryImageId.BusinessObject);
                            node.Tag = property;
                            if (m_MouseMoveDelegate != null) node.CheckedChanged += new System.Windows.RoutedEventHandler(m_MouseMoveDelegate);
                            parentNode.Items.Add(node);

                            BuildType(property.PropertyType, node);
                        }
                    }
                }

                if (StiOptions.Dictionary.BusinessObjects.AllowUseFields)
                {
                    FieldInfo[] fieldsArray = propertyType.GetFields();
                    foreach (FieldInfo field in fieldsArray)
                    {
                        object[] fld = field.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), true);
                        if (fld == null || fld.Length <= 0 || ((System.ComponentModel.BrowsableAttribute)fld[0]).Browsable || StiOptions.Dictionary.BusinessObjects.PropertiesProcessingType != StiPropertiesProcessingType.AllBrowsable)
                        {
                            var node = new Wizards.Controls.TreeViewCheckBoxItem(field.Name, StiDictionaryImageId.BusinessObject);
                            if (m_MouseMoveDelegate != null) node.CheckedChanged += new System.Windows.RoutedEventHandler(m_MouseMoveDelegate);
                            node.Tag = field;
                            parentNode.Items.Add(node);

                            BuildType(field.FieldType, node);
                        }
                    }
                }
            }
            finally
            {
                this.level--;
            }
        }

        /// <summary>
        /// Fills a caller-made row with one data source: its Tag, its header (the three-part form
        /// when the source is in usedDataSources) and its image, then its relations, columns and
        /// parameters. A null source sets the caller's variable to null, so callers must check
        /// before using the row. Each call starts an empty branch collection, so a source is never
        /// blocked by an earlier call.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ref StiTreeViewItem dataNode, bool includeCalcColumn, StiMouseMoveDelegate m_MouseMoveDelegate)
        {
            StiDataSourcesCollection datas = new StiDataSourcesCollection(null);

            if (dataSource != null)
            {
                #region Get Image from DataAdapters
                StiDictionaryImageId imageId = StiDictionaryImageId.DataColumn;
                if (dataSource.Inherited)
                    imageId = StiDictionaryImageId.DataColumnGray;
                else
                    imageId = StiDictionaryImageId.DataColumn;

                // An undefined source shows the unknown-database image whatever its inherited
                // state.
                if (dataSource is StiUndefinedDataSource)
                    imageId = StiDictionaryImageId.DatabaseUnknown;
                #endregion

                dataNode.Tag = dataSource;
                if (usedDataSources != null && usedDataSources[dataSource] != null)
                    dataNode.Header = StiHeaderHelper.GetNodeContent("", dataSource.ToString(), "", StiSLDictionaryImageCache.GetImage(imageId));
                else
                    dataNode.Header = StiHeaderHelper.GetNodeContent(dataSource.ToString(), StiSLDictionaryImageCache.GetImage(imageId));

                if (m_MouseMoveDelegate != null) dataNode.MouseMove += new System.Windows.Input.MouseEventHandler(m_MouseMoveDelegate);

                BuildDataSource(dataSource, dataNode, datas, includeCalcColumn, m_MouseMoveDelegate);
            }
            else dataNode = null;
        }

        /// <summary>
        /// Checkbox twin of the public BuildDataSource. Here the CheckedChanged handler is attached
        /// to the source row without a null check, unlike the child rows.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ref Wizards.Controls.TreeViewCheckBoxItem dataNode, StiCheckedUncheckedDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            StiDataSourcesCollection datas = new StiDataSourcesCollection(null);

            if (dataSource != null)
            {
                #region Get Image from DataAdapters
                var imageId = dataSource.Inherited ? StiDictionaryImageId.DataColumnGray : StiDictionaryImageId.DataColumn;

                if (dataSource is StiUndefinedDataSource)
                    imageId = StiDictionaryImageId.DatabaseUnknown;
                #endregion

                dataNode.Tag = dataSource;
                dataNode.Text = dataSource.ToString();
                dataNode.CheckedChanged += new System.Windows.RoutedEventHandler(m_MouseMoveDelegate);
                dataNode.ImagePath = imageId;

                BuildDataSource(dataSource, dataNode, datas, m_MouseMoveDelegate, includeCalcColumn);
            }
            else dataNode = null;
        }

        /// <summary>
        /// Method returning all paths to columns in DataSources.
        /// </summary>
        public ArrayList CreateStrsArrayList(StiDataSourcesCollection dataSources, bool dictionaryDesign, bool includeCalcColumn)
        {
            // The list holds leaf tree rows whose Header has been replaced by a dotted path
            // string, not plain strings.
            var strs = new ArrayList();

            foreach (StiDataSource dataSource in dataSources)
            {
                // A throwaway row is built for each source, so the resulting items do not belong
                // to any visible tree.
                var nodes = new StiTreeViewItem();
                BuildDataSource(dataSource, ref nodes, includeCalcColumn, null);
                // Flattening starts from the raw source name, while the segments below come from
                // header text.
                BuildNode(strs, nodes, dataSource.Name);
            }

            return strs;
        }

        /// <summary>
        /// Walks the rows depth-first. A row with children adds its header text to the prefix, and
        /// a childless row gets "prefix.text" as its header and is collected. Example: source
        /// "Orders" with relation row "Customers" holding column "Name" yields a row whose header
        /// is "Orders.Customers.Name". A column whose type members were expanded is not collected
        /// itself; only its deepest members are.
        /// </summary>
        private void BuildNode(ArrayList strs, StiTreeViewItem parentNode, string parentName)
        {
            foreach (StiTreeViewItem node in parentNode.Items)
            {
                if (node.Items.Count == 0)
                {
                    node.Header = parentName + '.' + GetTextFromNode(node);
                    strs.Add(node);
                }
                else BuildNode(strs, node, parentName + '.' + GetTextFromNode(node));
            }
        }


        /// <summary>
        /// Adds every data source allowed by the restrictions, then every allowed business object,
        /// to the given collection. Business objects are checked with the DataSources restriction
        /// type here and are not grouped by category. The row is added to the collection before it
        /// is filled.
        /// </summary>
        public void Build(ItemCollection nodes, StiDictionary dictionary, StiMouseMoveDelegate m_MouseMoveDelegate, bool dictionaryDesign, bool includeCalcColumn)
        {
            StiDataSourcesCollection datas = dictionary.DataSources;
            StiBusinessObjectsCollection businessObjects = dictionary.BusinessObjects;

            foreach (StiDataSource data in datas)
            {
                if (dictionary.Restrictions.IsAllowShow(data.Name, StiDataType.DataSources))
                {
                    StiTreeViewItem dataNode = new StiTreeViewItem();
                    nodes.Add(dataNode);
                    // The row was created non-null, so BuildDataSource does not replace it here.
                    BuildDataSource(data, ref dataNode, includeCalcColumn, m_MouseMoveDelegate);
                }
            }

            foreach (StiBusinessObject businessObject in businessObjects)
            {
                if (dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.DataSources))
                {
                    StiTreeViewItem dataNode = new StiTreeViewItem();

                    string text;
                    // The alias is shown only when it is non-empty and differs from the name, for
                    // example "Emp [Employees]".
                    if (businessObject.Alias != null && businessObject.Alias.Length > 0 && businessObject.Alias != businessObject.Name)
                        text = string.Format("{0} [{1}]", businessObject.Name, businessObject.Alias);
                    else
                        text = businessObject.Name;

                    if (m_MouseMoveDelegate != null) dataNode.MouseMove += new System.Windows.Input.MouseEventHandler(m_MouseMoveDelegate);
                    dataNode.Header = StiHeaderHelper.GetNodeContent(text, StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.BusinessObjectSource));
                    dataNode.Tag = businessObject;
                    nodes.Add(dataNode);

                    BuildBusinessObject(businessObject, dataNode, m_MouseMoveDelegate, includeCalcColumn);
                }
            }
        }
        #endregion

        /// <summary>
        /// Adds rows for the visible columns of a business object and their type members. The
        /// restriction key is "ObjectName.ColumnName", checked only when the object, its dictionary
        /// and the column's business object are present. These rows are never marked from
        /// usedColumns.
        /// </summary>
        private void BuildColumns(StiBusinessObject businessObject, StiDataColumnsCollection columns, StiTreeViewItem parentNode, StiMouseMoveDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            foreach (StiDataColumn column in columns)
            {
                if (IsSkipColumn(column)) continue;

                if (businessObject == null || businessObject.Dictionary == null || column.BusinessObject == null ||
                    businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.Columns))
                {
                    if (!(column is StiCalcDataColumn) || includeCalcColumn)
                    {
                        string str = column.ToString();
                        StiDictionaryImageId imageId = GetImageIdFromColumn(column);

                        StiTreeViewItem columnNode = new StiTreeViewItem();

                        if (m_MouseMoveDelegate != null) columnNode.MouseMove += new System.Windows.Input.MouseEventHandler(m_MouseMoveDelegate);
                        columnNode.Header = StiHeaderHelper.GetNodeContent(str, StiSLDictionaryImageCache.GetImage(imageId));
                        columnNode.Tag = column;
                        parentNode.Items.Add(columnNode);

                        #region Build Child Types
                        var columnType = column.Type;

                        BuildType(columnType, columnNode);
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Checkbox twin of the business-object column builder; it passes the handler on to
        /// BuildType so member rows get it too.
        /// </summary>
        private void BuildColumns(StiBusinessObject businessObject, StiDataColumnsCollection columns, Wizards.Controls.TreeViewCheckBoxItem parentNode, StiCheckedUncheckedDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            foreach (StiDataColumn column in columns)
            {
                if (IsSkipColumn(column)) continue;

                if (businessObject == null || businessObject.Dictionary == null || column.BusinessObject == null ||
                    businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.Columns))
                {
                    if (!(column is StiCalcDataColumn) || includeCalcColumn)
                    {
                        string str = column.ToString();
                        StiDictionaryImageId imageId = GetImageIdFromColumn(column);

                        var columnNode = new Wizards.Controls.TreeViewCheckBoxItem(str, imageId);
                        if (m_MouseMoveDelegate != null) columnNode.CheckedChanged += new System.Windows.RoutedEventHandler(m_MouseMoveDelegate);
                        columnNode.Tag = column;

                        parentNode.Items.Add(columnNode);

                        #region Build Child Types
                        var columnType = column.Type;

                        BuildType(columnType, columnNode, m_MouseMoveDelegate);
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Public entry that groups top-level business objects under category rows.
        /// </summary>
        public void BuildBusinessObjects(StiBusinessObjectsCollection objects, StiTreeViewItem parentNode, StiMouseMoveDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            BuildBusinessObjects(objects, parentNode, m_MouseMoveDelegate, includeCalcColumn, true);
        }

        /// <summary>
        /// Checkbox entry with categories turned on.
        /// </summary>
        public void BuildBusinessObjects(StiBusinessObjectsCollection objects, Wizards.Controls.TreeViewCheckBoxItem parentNode, StiCheckedUncheckedDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            BuildBusinessObjects(objects, parentNode, m_MouseMoveDelegate, includeCalcColumn, true);
        }

        /// <summary>
        /// Adds one row per allowed business object and fills it with its child objects and
        /// columns. With categories on, an object that has a category goes under a group row found
        /// by header text among parentNode's existing children or newly created, expanded and
        /// tagged with a StiBusinessObjectCategory. Objects without a category go directly under
        /// parentNode.
        /// </summary>
        private void BuildBusinessObjects(StiBusinessObjectsCollection objects, StiTreeViewItem parentNode, StiMouseMoveDelegate m_MouseMoveDelegate, bool includeCalcColumn, bool showCategories)
        {
            foreach (StiBusinessObject businessObject in objects)
            {
                if (businessObject.Dictionary == null || businessObject.Dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObjects))
                {
                    StiTreeViewItem objectNode = new StiTreeViewItem();
                    if (m_MouseMoveDelegate != null) objectNode.MouseMove += new System.Windows.Input.MouseEventHandler(m_MouseMoveDelegate);
                    objectNode.Header = StiHeaderHelper.GetNodeContent(businessObject.ToString(), StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.BusinessObjectSource));
                    objectNode.Tag = businessObject;

                    if (showCategories)
                    {
                        #region Build Category
                        StiTreeViewItem parentCategory = null;
                        if (!string.IsNullOrEmpty(businessObject.Category))
                        {
                            foreach (StiTreeViewItem node in parentNode.Items)
                            {
                                // Only rows already added to parentNode are searched, so objects
                                // with the same category share one group, in order of first
                                // appearance.
                                if (GetTextFromNode(node) == businessObject.Category)
                                {
                                    parentCategory = node;
                                    break;
                                }
                            }

                            if (parentCategory == null)
                            {
                                parentCategory = new StiTreeViewItem();
                                if (m_MouseMoveDelegate != null) parentCategory.MouseMove += new System.Windows.Input.MouseEventHandler(m_MouseMoveDelegate);
                                parentCategory.Header = StiHeaderHelper.GetNodeContent(businessObject.Category, StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.Local));
                                parentCategory.IsExpanded = true;
                                parentCategory.Tag = new StiBusinessObjectCategory(businessObject.Category);
                                parentNode.Items.Add(parentCategory);
                            }
                            parentCategory.Items.Add(objectNode);
                        }
                        else
                        {
                            parentNode.Items.Add(objectNode);
                        }
                        #endregion
                    }
                    else
                    {
                        parentNode.Items.Add(objectNode);
                    }

                    BuildBusinessObject(businessObject, objectNode, m_MouseMoveDelegate, includeCalcColumn);
                }
            }
        }

        /// <summary>
        /// Checkbox twin of the private BuildBusinessObjects. Its category rows are matched on
        /// their Text property, and objects with an empty category go straight under parentNode.
        /// </summary>
        private void BuildBusinessObjects(StiBusinessObjectsCollection objects, Wizards.Controls.TreeViewCheckBoxItem parentNode, StiCheckedUncheckedDelegate m_MouseMoveDelegate, bool includeCalcColumn, bool showCategories)
        {
            foreach (StiBusinessObject businessObject in objects)
            {
                if (businessObject.Dictionary == null || businessObject.Dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObjects))
                {
                    var objectNode = new Wizards.Controls.TreeViewCheckBoxItem(StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.BusinessObjectSource), businessObject.ToString());
                    objectNode.Tag = businessObject;

                    if (showCategories && !string.IsNullOrEmpty(businessObject.Category))
                    {
                        #region Build Category
                        Wizards.Controls.TreeViewCheckBoxItem parentCategory = null;
                        foreach (Wizards.Controls.TreeViewCheckBoxItem node in parentNode.Items)
                        {
                            if (node.Text == businessObject.Category)
                            {
                                parentCategory = node;
                                break;
                            }
                        }

                        if (parentCategory == null)
                        {
                            parentCategory = new Wizards.Controls.TreeViewCheckBoxItem(StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.Local), businessObject.Category);
                            parentCategory.IsExpanded = true;
                            if (m_MouseMoveDelegate != null) parentCategory.CheckedChanged += new System.Windows.RoutedEventHandler(m_MouseMoveDelegate);
                            parentCategory.Tag = new StiBusinessObjectCategory(businessObject.Category);
                            parentNode.Items.Add(parentCategory);
                        }
                        parentCategory.Items.Add(objectNode);
                        #endregion
                    }
                    else
                    {
                        parentNode.Items.Add(objectNode);
                    }

                    BuildBusinessObject(businessObject, objectNode, m_MouseMoveDelegate, includeCalcColumn);
                }
            }
        }

        /// <summary>
        /// Child objects are built before the columns and without categories. The recursion follows
        /// the object tree with no depth limit; only the column type members are limited through
        /// BuildType.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, StiTreeViewItem parentNode, StiMouseMoveDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            BuildBusinessObjects(businessObject.BusinessObjects, parentNode, m_MouseMoveDelegate, includeCalcColumn, false);
            BuildColumns(businessObject, businessObject.Columns, parentNode, m_MouseMoveDelegate, includeCalcColumn);
        }

        /// <summary>
        /// Checkbox twin of BuildBusinessObject, with the same order of children and then columns.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, Wizards.Controls.TreeViewCheckBoxItem parentNode, StiCheckedUncheckedDelegate m_MouseMoveDelegate, bool includeCalcColumn)
        {
            BuildBusinessObjects(businessObject.BusinessObjects, parentNode, m_MouseMoveDelegate, includeCalcColumn, false);
            BuildColumns(businessObject, businessObject.Columns, parentNode, m_MouseMoveDelegate, includeCalcColumn);
        }

        #region Constructors
        /// <summary>
        /// No used-item maps and no tree view, so no header gets the three-part form.
        /// </summary>
        public StiSLDataBuilder() : this(null)
        {
        }

        public StiSLDataBuilder(System.Windows.Controls.TreeView treeView) : this(null, null, null, treeView)
        {
        }

        /// <summary>
        /// The maps may be null, and each is checked before use; only the presence of a non-null
        /// value for an item affects its header.
        /// </summary>
        public StiSLDataBuilder(StiHashtable usedRelations, StiHashtable usedDataSources, StiHashtable usedColumns, System.Windows.Controls.TreeView treeView)
        {
            this.usedRelations = usedRelations;
            this.usedDataSources = usedDataSources;
            this.usedColumns = usedColumns;
            this.treeView = treeView;
        }
        #endregion
    }
}
