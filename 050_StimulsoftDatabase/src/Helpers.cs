/*
 * Shared static state and helpers for the database layer. It builds and searches metadata XML,
 * picks a tree node to select, matches SQL-style masks, converts between CLR types and DbType,
 * rewrites logical SQL expression trees in place, and runs set-style operations on IList values.
 * C# runs the static field initializers before the static constructor body, so the constructor can
 * register painters into LinkPainterList and load the two cardinality images. The expression
 * routines change the trees passed to them and detach operands from the nodes they discard.
 * SortTypeNames holds null entries until Localize is called.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Collections = System.Collections.Generic;


namespace Stimulsoft.Database
{
    public static class Helpers
    {
        public const int EOF = -1;
        /// <summary>
        /// EOL is 13, the character code of a carriage return.
        /// </summary>
        public const int EOL = 13;
        public const int eofSym = 0;
        /// <summary>
        /// These are the wildcard characters MatchesMask recognizes, but MatchesMask uses its own
        /// literals, so changing these constants does not change its matching.
        /// </summary>
        public const char chrFilterManyChars = '%';
        public const char chrFilterSingleChar = '_';
        /// <summary>
        /// A condition that holds for every row, usable as a filter that excludes nothing.
        /// </summary>
        public static string strSQLTrue="(0=0)";
        /// <summary>
        /// Three fixed marker strings, one each for table, view and procedure filters. Each differs
        /// from the other two.
        /// </summary>
        public static string strTableFilterMacro= "{D2A96EA6-30C3-45CB-9C88-C71927284386}";
        public static string strViewFilterMacro= "{ECDC625C-F3BD-4A65-AC25-828D3C06DAD0}";
        public static string strProcedureFilterMacro= "{C9B6D410-A51F-4FD8-9A70-F947D847697A}";
        public static WayPointsCache WayPointCache = new WayPointsCache();
        public static WayPointListsCache WayPointListCache = new WayPointListsCache();
        /// <summary>
        /// Keyed by the exact System.Type, so a derived type needs its own entry. Each key holds
        /// one delegate.
        /// </summary>
        public static Collections::Dictionary<System.Type, AstNodeBaseDelegate> NodeTypesCache = new Collections::Dictionary<System.Type, AstNodeBaseDelegate>();
        public static Collections::Dictionary<System.Type, MetadataBaseDelegate> MetadataTypesCache = new Collections::Dictionary<System.Type, MetadataBaseDelegate>();

        /// <summary>
        /// Runs once, on first use of Helpers, after every static field initializer, so
        /// LinkPainterList already exists when the painters are registered. The two images are
        /// requested by assembly name and resource path.
        /// </summary>
        static Helpers()
        {
            LinkPainterList.RegisterPainter(typeof(LinkPainterSimple));
            LinkPainterList.RegisterPainter(typeof(LinkPainterMSSQL));
            LinkPainterList.RegisterPainter(typeof(LinkPainterAccess));
            AccessLinkCardinality1 = StiImageUtils.GetImage("Stimulsoft.Database.Wpf", "Stimulsoft.Database.Wpf.Bmp.cardinalityone.png", default(StiErrorProcessing));
            AccessLinkCardinalityMany = StiImageUtils.GetImage("Stimulsoft.Database.Wpf", "Stimulsoft.Database.Wpf.Bmp.cardinalitymany.png", default(StiErrorProcessing));
        }

        /// <summary>
        /// Panel that can draw one extra border over its client area after the normal paint.
        /// ExtraBorder chooses the border.
        /// </summary>
        [ToolboxItem(true)]
        internal class NicePanel : Panel
        {
            /// <summary>
            /// Dotted and Dashed map to flat line borders. Bump, Etched, Flat, Raised and Sunken
            /// map to the 3D border style of the same name. None draws nothing extra.
            /// </summary>
            public enum NicePanelBorderStyle
            {
                None,
                Dashed,
                Dotted,
                Bump,
                Etched,
                Flat,
                Raised,
                Sunken
            }

            NicePanelBorderStyle fExtraBorder = NicePanelBorderStyle.None;
            [DefaultValue(NicePanelBorderStyle.None)]
            public NicePanelBorderStyle ExtraBorder
            {
                get { return fExtraBorder; }
                // Invalidate queues a repaint, so a new style shows without the caller refreshing
                // the panel.
                set { fExtraBorder = value; Invalidate(); }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // Base painting runs first, so the border is drawn on top of the background and
                // not hidden by it.
                base.OnPaint(e);
                // Line borders use SystemColors.ControlDarkDark, so they follow the Windows color
                // scheme.
                if (this.ExtraBorder == NicePanelBorderStyle.Dotted)
                    ControlPaint.DrawBorder(e.Graphics, base.ClientRectangle, SystemColors.ControlDarkDark, ButtonBorderStyle.Dotted);
                else if (this.ExtraBorder == NicePanelBorderStyle.Dashed)
                    ControlPaint.DrawBorder(e.Graphics, base.ClientRectangle, SystemColors.ControlDarkDark, ButtonBorderStyle.Dashed);
                else if (this.ExtraBorder != NicePanelBorderStyle.None)
                {
                    Border3DStyle style;
                    switch (this.ExtraBorder)
                    {
                        case NicePanelBorderStyle.Bump:
                            style = Border3DStyle.Bump;
                            break;

                        case NicePanelBorderStyle.Etched:
                            style = Border3DStyle.Etched;
                            break;

                        case NicePanelBorderStyle.Raised:
                            style = Border3DStyle.Raised;
                            break;

                        case NicePanelBorderStyle.Sunken:
                            style = Border3DStyle.Sunken;
                            break;

                        // Only Flat reaches this branch from the named values, since None, Dotted
                        // and Dashed are handled above. A value outside the enum also draws flat.
                        default:
                            style = Border3DStyle.Flat;
                            break;
                    }

                    ControlPaint.DrawBorder3D(e.Graphics, base.ClientRectangle, style);
                }
            }
        }

        #region ChainLists support
        /// <summary>
        /// Element and attribute names for the metadata XML. xmlNameAttr and xmlNameTag both hold
        /// the text "name" but are separate fields, so changing one leaves the other as it is.
        /// </summary>
        internal static string xmlMetadataTag="metadata";
        internal static string xmlDefaultDatabaseTag="default_database";
        internal static string xmlDefaultSchemasTag="default_schemas";
        internal static string xmlTableTag="table";
        internal static string xmlViewTag="view";
        internal static string xmlProcedureTag="procedure";
        internal static string xmlDatabaseTag="database";
        internal static string xmlItemTag="item";
        internal static string xmlNameAttr="name";
        internal static string xmlCaseSensAttr="case_sens";
        internal static string xmlSchemaTag="schema";
        internal static string xmlNameTag="name";
        internal static string xmlSystemTag="system";
        internal static string xmlVisibleTag="visible";
        internal static string xmlDescriptionTag="descr";
        internal static string xmlLongDescriptionTag="long_descr";
        internal static string xmlFieldsTag="fields";
        internal static string xmlFieldTag="field";
        internal static string xmlTypeTag="type";
        internal static string xmlSizeTag="size";
        internal static string xmlPrecisionTag="precision";
        internal static string xmlPrimaryKeyTag="primary_key";
        internal static string xmlNullableTag="nullable";
        internal static string xmlReadOnlyTag="readonly";
        internal static string xmlAltNameTag="alt_name";
        internal static string xmlRelationsTag="relations";
        internal static string xmlRelationTag="relation";
        internal static string xmlKeyFieldsTag="key_fields";
        internal static string xmlFieldNameTag="field_name";
        internal static string xmlChildDatabaseTag="child_database";
        internal static string xmlChildSchemaTag="child_schema";
        internal static string xmlChildNameTag="child_name";
        internal static string xmlChildFieldsTag="child_fields";

        /// <summary>
        /// The new element is created in iDoc but not attached, so the caller must append it. A
        /// Boolean becomes "1" or "0", not "True" or "False". Any other value uses ToString(),
        /// which follows the current culture for numbers and dates, so 1.5 may come out as "1,5". A
        /// null AValue throws NullReferenceException at GetType.
        /// </summary>
        public static System.Xml.XmlElement CreateNodeWithValue(XmlDocument iDoc,
                string ANodeName, object AValue)
        // Создает элемент XML Document и устанавливает его значение
        {
            XmlElement newEl=iDoc.CreateElement(ANodeName);    // Создаём новый элемент Node с именем ANodeName
            if(AValue.GetType()==typeof(Boolean))
            {
                if((bool)AValue)
                    newEl.InnerText="1";
                else
                    newEl.InnerText="0";
            }
            else
                newEl.InnerText=AValue.ToString();
            return newEl;
        }

        public static string GetValueFromChildNode(
            XmlElement iNode , string AChildName )
        // Возвращает InnerText дочернего элемента с именем AChildName во входном iNode
        {
            // Looks only at direct children and takes the first match. The result is null when no
            // such child exists, but an empty string when the child exists with no text, so
            // callers can tell the two apart.
            System.Xml.XmlElement childNode=FindChildElByName(AChildName, iNode);
            if(childNode!=null)
                return childNode.InnerText;
            return null;
        }
        public static XmlNode FindChildByName(string AChildName, XmlNode AWhere)
        // возвращает Node из AWhere с именем AChildName
        {
            // Scans direct children in document order. The Name comparison is ordinal and includes
            // any namespace prefix, so "x:item" does not match "item".
            for(XmlNode currChild=AWhere.FirstChild;
                    currChild!=null;
                    currChild=currChild.NextSibling)
            {
                if(currChild.Name==AChildName)
                    return currChild;
            }
            return null;
        }

        public static XmlElement FindChildElByName(string AChildName, XmlNode AWhere)
        {
            // возвращает Xml элемент из AWhere с именем AChildName
            XmlNode node=FindChildByName(AChildName, AWhere);
            // The first child with the name wins. If that child is not an element, this cast
            // throws InvalidCastException instead of returning null.
            if(node!=null)
                return (XmlElement)node;
            return null;
        }

        /// <summary>
        /// Any child that is not an element, such as a text or comment node, is skipped. A
        /// missing attribute reads as an empty string. A value that is not a string fails the cast,
        /// and the catch skips that child.
        /// </summary>
        public static XmlElement FindChildByNameAndAttribute(
            string      ANodeName    ,
            string      AAttrName    ,
            object      AAttrValue   ,
            XmlNode AWhere       )
        // возвращает Node по его имени и атрибуту
        {
            for(XmlNode currChild=AWhere.FirstChild;
                currChild!=null;
                currChild=currChild.NextSibling)
            {
                // "as" yields null for a child that is not an element, and the condition below
                // then skips it.
                XmlElement currElement=currChild as XmlElement;
                if((currChild.Name==ANodeName)&&(null!=currElement))
                {
                    try
                    {
                        // The comparison is exact and case-sensitive. A missing attribute reads as
                        // "", so an AAttrValue of "" matches elements that lack the attribute,
                        // while a null AAttrValue matches nothing.
                        if(currElement.GetAttribute(AAttrName)==(string)AAttrValue)
                            return currElement;
                    }
                    catch { } // неверно задан атрибут - на него плевать
                }
            }
            return null;
        }

        #endregion

        #region ListOfNodes
        /// <summary>
        /// Walks from ANode up through its ancestors. It returns true if the selected node is ANode
        /// itself or one of its ancestors, meaning ANode lies in the selected subtree. With no
        /// selection the walk passes the root and returns false.
        /// </summary>
        public static bool NodeInSelected(TreeView ATreeView, TreeNode ANode)
        {
            while(ANode!=null)
            {
                if(ATreeView.SelectedNode==ANode)
                    break;
                ANode=ANode.Parent;
            }
            return ANode!=null;
        }

        // Find node from the Tree, that
        // Is sibling for ANode
        // And it is not in ANode's tree
        public static TreeNode SiblingNotInList( TreeView ATreeView, TreeNode ANode )
        {
            // Following siblings are tried before preceding ones, so with X, Y, Z and Y selected
            // the choice is Z. Null means there are no siblings, or every sibling lies in the
            // selected subtree.
            TreeNode res=ANode.NextNode;
            while(res!=null)
            {
                if(!NodeInSelected(ATreeView, res))
                    break;
                res=res.NextNode;
            }
            if(res==null)
            {
                res=ANode.PrevNode;
                while(res!=null)
                {
                    if(!NodeInSelected(ATreeView, res))
                        break;
                    res=res.PrevNode;
                }
            }
            return res;
        }

        // Need to find TreeNode in ATreeView
        // AFTER deleting all nodes
        // that are selected in ATreeView
        public static TreeNode FindNextToSelect( TreeView ATreeView)
        {
            // Traced: with X, Y, Z under P and Y selected, the result is Z. With Z selected it is
            // Y, and with an only child selected it is P. A root with no siblings, or no selection
            // at all, gives null. After climbing, the parent is never the selected node, so the
            // loop stops at its IsSelected check.
            TreeNode curNode=ATreeView.SelectedNode;
            TreeNode res=curNode;
            while(curNode!=null)
            {
                if(!curNode.IsSelected)
                    break;
                res=SiblingNotInList(ATreeView, curNode);
                if(res!=null)
                    break;
                curNode=curNode.Parent;
                res=curNode;
            }
            return res;
        }
        #endregion

        /// <summary>
        /// Bitwise union of the three filter targets, for filters that apply to tables, views and
        /// procedures alike.
        /// </summary>
        public const MetadataFilterApplyFor MetadataFilterApplyForAll =
            MetadataFilterApplyFor.Tables | MetadataFilterApplyFor.Views | MetadataFilterApplyFor.Procedures;

        // returns true when text matches mask
        internal static bool MatchesMask(string mask, string text)
        {
            // Regex.Escape makes every regex metacharacter in the mask literal but leaves % and _
            // untouched, so the two replacements turn only those into wildcards. For example, the
            // mask "ord%_1" becomes "^ord.*.1$" and matches "orders_1", while a "." in the mask
            // stays literal. Matching is case-sensitive, a literal % or _ cannot be expressed, and
            // a new Regex is built on every call.
            StringBuilder builder = new StringBuilder(Regex.Escape(mask));
            builder.Replace("%", ".*");
            builder.Replace("_", ".");
            // The ^ and $ anchors require the whole text to match, not just part of it.
            Regex r = new Regex("^" + builder.ToString() + "$");
            return r.IsMatch(text);
        }

        /// <summary>
        /// One shared instance, created with a null argument and used by every caller.
        /// </summary>
        internal static SQLBuilderFast InternalSQLBuilder = new SQLBuilderFast(null);

        /// <summary>
        /// Adds to dstObjects each name that FindByName does not find there, and to dstColumns each
        /// column that FindByNameAndDatasource does not find there. It inserts the result of
        /// Clone(), not the source item. The return value is the total added to both lists: three
        /// objects with one already present, plus two new columns, gives 4.
        /// </summary>
        internal static int LoadStats(
            SQLQualifiedNameList srcObjects,
            SQLQualifiedNameList dstObjects,
            SQLObjectColumnList srcColumns,
            SQLObjectColumnList dstColumns)
        {
            int result = 0;
            for (int i = 0; i < srcObjects.Count; i++)
            {
                if (dstObjects.FindByName(srcObjects[i])==-1)
                {
                    dstObjects.Add(srcObjects[i].Clone());
                    result++;
                }
            }

            for (int i = 0; i < srcColumns.Count; i++)
            {
                if (dstColumns.FindByNameAndDatasource(srcColumns[i])==-1)
                {
                    ((SQLQualifiedNameList)dstColumns).Add(srcColumns[i].Clone());
                    result++;
                }
            }

            return result;
        }

        /// <summary>
        /// Only exact types match, so int?, enums and subclasses fall through to DbType.Object.
        /// char maps to DbType.String and does not survive a round trip: DbTypeToType gives back
        /// string.
        /// </summary>
        public static DbType TypeToDbType(System.Type type)
        {
            if (type == typeof(string)) return DbType.String;
            if (type == typeof(short)) return DbType.Int16;
            if (type == typeof(int)) return DbType.Int32;
            if (type == typeof(long)) return DbType.Int64;
            if (type == typeof(ushort)) return DbType.UInt16;
            if (type == typeof(uint)) return DbType.UInt32;
            if (type == typeof(ulong)) return DbType.UInt64;
            if (type == typeof(bool)) return DbType.Boolean;
            if (type == typeof(float)) return DbType.Single;
            if (type == typeof(double)) return DbType.Double;
            if (type == typeof(decimal)) return DbType.Decimal;
            if (type == typeof(DateTime)) return DbType.DateTime;
            if (type == typeof(TimeSpan)) return DbType.Time;
            if (type == typeof(byte)) return DbType.Byte;
            if (type == typeof(sbyte)) return DbType.SByte;
            if (type == typeof(char)) return DbType.String;
            if (type == typeof(byte[])) return DbType.Binary;
            if (type == typeof(Guid)) return DbType.Guid;
            return DbType.Object;
        }

        /// <summary>
        /// Several DbType values collapse to one CLR type. AnsiString, AnsiStringFixedLength,
        /// String, StringFixedLength and Xml give string; Currency, Decimal and VarNumeric give
        /// decimal; Date and DateTime give DateTime. Values not listed, such as DateTime2 or
        /// DateTimeOffset, give object.
        /// </summary>
        public static System.Type DbTypeToType(DbType type)
        {
            if (type == DbType.AnsiString) return typeof(string);
            if (type == DbType.AnsiStringFixedLength) return typeof(string);
            if (type == DbType.Binary) return typeof(byte[]);
            if (type == DbType.Boolean) return typeof(bool);
            if (type == DbType.Byte) return typeof(byte);
            if (type == DbType.Currency) return typeof(decimal);
            if (type == DbType.Date) return typeof(DateTime);
            if (type == DbType.DateTime) return typeof(DateTime);
            if (type == DbType.Decimal) return typeof(decimal);
            if (type == DbType.Double) return typeof(double);
            if (type == DbType.Guid) return typeof(Guid);
            if (type == DbType.Int16) return typeof(short);
            if (type == DbType.Int32) return typeof(int);
            if (type == DbType.Int64) return typeof(long);
            if (type == DbType.Object) return typeof(object);
            if (type == DbType.SByte) return typeof(sbyte);
            if (type == DbType.Single) return typeof(float);
            if (type == DbType.String) return typeof(string);
            if (type == DbType.StringFixedLength) return typeof(string);
            if (type == DbType.Time) return typeof(TimeSpan);
            if (type == DbType.UInt16) return typeof(ushort);
            if (type == DbType.UInt32) return typeof(uint);
            if (type == DbType.UInt64) return typeof(ulong);
            if (type == DbType.VarNumeric) return typeof(decimal);
            if (type == DbType.Xml) return typeof(string);
            return typeof(object);
        }

        /// <summary>
        /// Binding flags for reflection over instance members of any visibility. Static members are
        /// excluded because BindingFlags.Static is absent.
        /// </summary>
        internal const System.Reflection.BindingFlags FieldFlags =
            System.Reflection.BindingFlags.Instance |
            System.Reflection.BindingFlags.Public |
            System.Reflection.BindingFlags.NonPublic;

        #region queryBuilderEnterLine

        public const int queryBuilderEnterLineSize = 16;
        public const int  msize = 7;
        public const int btnX = 12;
        public const int btnY = 12;
        public const int btnXtheme = 14;
        public const int btnYtheme = 14;
        public const int btnXSpace = 2;
        public const int btnYSpace = 1;
        /// <summary>
        /// 0x0400 is the Win32 WM_USER base for application-defined messages. 0x031A is the message
        /// Windows sends as WM_THEMECHANGED when the visual theme changes.
        /// </summary>
        public const int WM_LOADSQL           = 0x0400;
        public const int WM_THEMECHANGED      = 0x031A;
        /// <summary>
        /// Set by the static constructor from image resources, not by an initializer.
        /// </summary>
        internal static System.Drawing.Image AccessLinkCardinality1;
        internal static System.Drawing.Image AccessLinkCardinalityMany;
        #endregion

        #region LinkPainters
        /// <summary>
        /// A single shared painter created with a null argument. LinkPainterList is separate and
        /// holds the painter types registered in the static constructor.
        /// </summary>
        internal static LinkPainter DefaultLinkPainter = new LinkPainterAccess(null);
        internal static LinkPainters LinkPainterList = new LinkPainters();
        #endregion

        #region Support of ISyntaxProviders

        /// <summary>
        /// One registry for the whole process, so every caller sees the same list.
        /// </summary>
        public static SyntaxProviderList SyntaxProviderList = new SyntaxProviderList();
        #endregion

        #region Metadata

        public static MetadataProviderList MetadataProviderList = new MetadataProviderList();
        #endregion

        #region Planning and executing

        /// <summary>
        /// The WHERE-compatible set excludes GroupBy, Having and both aggregate kinds. The
        /// group-compatible set excludes only Where. GroupByAll holds all six values.
        /// </summary>
        public static GroupByType[] GroupByWhereCompatible = new GroupByType[] { GroupByType.Expression, GroupByType.Where };
        public static GroupByType[] GroupByGroupCompatible = new GroupByType[] { GroupByType.Expression, GroupByType.GroupBy, GroupByType.Having, GroupByType.AggregateStar, GroupByType.Aggregate };
        public static GroupByType[] GroupByAll = new GroupByType[] { GroupByType.Expression, GroupByType.GroupBy, GroupByType.Having, GroupByType.Where, GroupByType.AggregateStar, GroupByType.Aggregate };
        #endregion

        #region SortType

        /// <summary>
        /// Sized to the number of ItemSortType values, so casting a value to int indexes its
        /// caption. This relies on the enum values running from 0 without gaps.
        /// </summary>
        internal static string[] SortTypeNames = new string[Enum.GetValues(typeof(ItemSortType)).Length];
        #endregion

        /// <summary>
        /// Call again after the UI language changes to refresh the captions. None gets an empty
        /// caption and shows as blank. The other captions come from the "FormBand" localization
        /// section.
        /// </summary>
        public static void Localize()
        {
            SortTypeNames[(int)ItemSortType.None] = "";
            SortTypeNames[(int)ItemSortType.Asc] = StiLocalization.Get("FormBand", "Ascending");
            SortTypeNames[(int)ItemSortType.Desc] = StiLocalization.Get("FormBand", "Descending");
        }

        #region Expressions

        /// <summary>
        /// A null name and a name with zero parts both count as empty.
        /// </summary>
        public static bool IsQualifiedNameEmpty(SQLQualifiedName AName)
        {
            return (AName==null)||(AName.Count==0);
        }

        /// <summary>
        /// Rewrites boolean keyword comparisons in place: "x = TRUE" becomes x and "x = FALSE"
        /// becomes NOT x. It recurses through logical collections, NOT and brackets. Only a
        /// right-hand constant of exactly one keyword token with operator text "=" qualifies, so
        /// "TRUE = x" and "x &lt;&gt; FALSE" stay as they are. The keyword check ignores case under
        /// the invariant culture. Example: (a = true) AND (b = FALSE) becomes (a) AND (NOT b).
        /// </summary>
        internal static SQLExpressionItem TransformExpression(SQLExpressionItem e)
        {
            SQLExpressionItem result = null;
            SQLExpressionItem res;
            if (e is SQLExpressionLogicalCollection)
            {
                SQLExpressionLogicalCollection ec = (SQLExpressionLogicalCollection)e;
                // Walking backward while extracting and reinserting at the same index keeps the
                // indexes of unvisited items valid. A null result is not reinserted, so that item
                // drops out.
                for (int i = ec.Count - 1; i >= 0; i--)
                {
                    res = TransformExpression(ec.Extract(i));
                    if (res != null)
                        ec.Insert(i, res);
                }
                result = e;
            }
            else if (e is SQLExpressionNot)
            {
                result = e;
                res = ((SQLExpressionNot)result).LExpression;
                ((SQLExpressionNot)result).LExpression = TransformExpression(res);
            }
            else if (e is SQLExpressionBrackets)
            {
                result = e;
                res = ((SQLExpressionBrackets)result).LExpression;
                ((SQLExpressionBrackets)result).LExpression = TransformExpression(res);
            }
            else if (e is SQLExpressionOperatorBinary)
            {
                SQLExpressionOperatorBinary eo = (SQLExpressionOperatorBinary)e;
                if ((eo.RExpression is SQLExpressionConstant) &&
                    (eo.OperatorObj.OperatorName == "="))
                {
                    SQLExpressionConstant ec =
                        (SQLExpressionConstant)eo.RExpression;
                    if ((ec.Count == 1) && (ec.Items[0] is AstTokenKeyword))
                    {
                        string re = ((AstTokenKeyword)ec.Items[0]).Token.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                        if (re == "TRUE" || re == "FALSE")
                        {
                            bool n = re == "FALSE";
                            result = eo.LExpression;
                            // Clears the operand from the discarded comparison node, so the
                            // operand is referenced only from its new place in the tree.
                            eo.LExpression = null;
                            eo = null;
                            // The new NOT uses the operand's syntax provider.
                            if (n) result = new SQLExpressionNot(result.SyntaxProvider, result);
                        }
                        else
                        {
                            result = e;
                        }
                    }
                    else
                        result = e;
                }
                else
                    result = e;
            }
            else
                result = e;

            return result;
        }

        /// <summary>
        /// Compares the SQL text each expression renders, upper-cased with the invariant culture.
        /// So "a = b" equals "A = B", and string literals differing only in case also compare
        /// equal, but "a = b" and "b = a" do not. Two nulls are equal, and a single null equals
        /// nothing.
        /// </summary>
        internal static bool IsExpressionsEqual(SQLExpressionItem e1, SQLExpressionItem e2)
        {
            if (e1 is null && e2 is null)
                return true;
            
            if (e1 is null || e2 is null)
                return false;

            return
                e1.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null).ToUpper(System.Globalization.CultureInfo.InvariantCulture) ==
                e2.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads through nested brackets to the innermost expression without changing the tree.
        /// RemoveExternalBrackets reaches the same node but detaches each bracket's content.
        /// </summary>
        internal static SQLExpressionItem ExpressionRemoveBrackets(SQLExpressionItem AExpression)
        {
            SQLExpressionItem res = AExpression;
            while ((res != null) && (res is SQLExpressionBrackets))
                res = ((SQLExpressionBrackets)res).LExpression;
            return res;
        }

        /// <summary>
        /// Each unwrapped bracket node is left with a null LExpression, so only the returned inner
        /// expression still holds the content.
        /// </summary>
        private static SQLExpressionItem RemoveExternalBrackets(SQLExpressionItem ei)
        {
            SQLExpressionItem result = ei;
            while ((result != null) && (result is SQLExpressionBrackets))
            {
                SQLExpressionBrackets tmp = (SQLExpressionBrackets)result;
                result = tmp.LExpression;
                tmp.LExpression  = null;
                tmp = null;

            }
            return result;
        }

        /// <summary>
        /// True when s, ignoring brackets, is a NOT whose operand, also ignoring brackets, is
        /// another NOT. ei then receives that inner NOT, so for NOT (NOT x) ei is NOT x. Otherwise
        /// ei is null or the non-NOT operand.
        /// </summary>
        private static bool CanRemove2Nots(SQLExpressionItem s, out SQLExpressionItem ei)
        {
            while ((s != null) && (s is SQLExpressionBrackets))
                s = ((SQLExpressionBrackets)s).LExpression;
            bool result = ((s != null) && (s is SQLExpressionNot) && (((SQLExpressionNot)s).LExpression != null));
            if (result)
            {
                ei = ((SQLExpressionNot)s).LExpression;
                while ((ei != null) && (ei is SQLExpressionBrackets))
                    ei = ((SQLExpressionBrackets)ei).LExpression;
                result = ((ei != null) && (ei is SQLExpressionNot));
            }
            else
                ei = null;
            return result;
        }

        /// <summary>
        /// Cancels NOT pairs until the expression no longer starts with two of them. NOT (NOT (NOT
        /// x)) becomes NOT x, and NOT (NOT x) becomes x. Brackets around the outer NOT are dropped
        /// along with it.
        /// </summary>
        private static SQLExpressionItem RemoveNots(SQLExpressionItem s)
        {
            SQLExpressionItem exp;
            while (CanRemove2Nots(s, out exp))
            {
                s = null;
                // The inner NOT's operand becomes the new root, and the inner NOT is emptied so
                // the operand is held only here.
                s = ((SQLExpressionOperatorPrefix)exp).LExpression;
                ((SQLExpressionOperatorPrefix)exp).LExpression = null;
            }
            return s;
        }

        /// <summary>
        /// Same scan as CanRemove2Nots, but it succeeds when the NOT's operand is a logical
        /// collection. ei then receives that collection.
        /// </summary>
        private static bool CanMoveNotsInItems(SQLExpressionItem s, out SQLExpressionItem ei)
        {
            while ((s != null) && (s is SQLExpressionBrackets))
                s = ((SQLExpressionBrackets)s).LExpression;
            bool result = ((s != null) && (s is SQLExpressionNot) && (((SQLExpressionNot)s).LExpression != null));
            if (result)
            {
                ei = ((SQLExpressionNot)s).LExpression;
                while ((ei != null) && (ei is SQLExpressionBrackets))
                    ei = ((SQLExpressionBrackets)ei).LExpression;
                result = ((ei != null) && (ei is SQLExpressionLogicalCollection));
            }
            else
                ei = null;
            return result;
        }

        /// <summary>
        /// Swaps AND for OR and OR for AND, and moves the items into the new collection. Each
        /// item is wrapped in NOT.
        /// </summary>
        private static SQLExpressionLogicalCollection MoveNotInLogicalCollection(SQLExpressionNot s, SQLExpressionLogicalCollection c)
        {
            // Applies De Morgan's law, so NOT (a AND b) turns into (NOT a) OR (NOT b). Any
            // collection other than an AND becomes an AND, and the new collection keeps c's syntax
            // provider.
            SQLExpressionLogicalCollection res;
            if (c is SQLExpressionAnd)
                res = new SQLExpressionOr(c.SyntaxProvider);
            else
                res = new SQLExpressionAnd(c.SyntaxProvider);
            res.TakeItemsFrom(c, true);
            s = null;
            return res;
        }

        /// <summary>
        /// Items are visited backward, extracted, simplified and reinserted at the same index, and
        /// a null result drops the item. An item of the same collection type that is not wrapped in
        /// brackets is spliced in: an AND directly inside an AND is replaced by its own items. They
        /// keep their order because j runs backward while each is inserted at i. An OR inside an
        /// AND stays nested.
        /// </summary>
        private static void ProcessItems(SQLExpressionLogicalCollection c)
        {
            SQLExpressionItem ei;
            for (int i = c.Count - 1; i >= 0; i--)
            {
                ei = c.Extract(i);
                ei = SimplifyLogicalExpression(ei);
                if (ei != null)
                {
                    if ((ei is SQLExpressionLogicalCollection) && (ei.GetType() == c.GetType()))
                    {
                        for (int j = ((SQLExpressionLogicalCollection)ei).Count - 1; j >= 0; j--)
                            c.Insert(i, ((SQLExpressionLogicalCollection)ei).Extract(j));
                    }
                    else
                    {
                        c.Insert(i, ei);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the expression, ignoring brackets, is a NOT or a logical collection;
        /// anything else comes back unchanged. The steps run in order: cancel NOT pairs, push a
        /// leading NOT into its collection, then simplify the collection's items. Example: NOT (a
        /// AND NOT NOT b) becomes (NOT a) OR (NOT b). A collection left with no items returns null
        /// so the caller can drop it.
        /// </summary>
        internal static SQLExpressionItem SimplifyLogicalExpression(SQLExpressionItem ei)
        {
            SQLExpressionItem result = ei;
            while ((result != null) && (result is SQLExpressionBrackets))
                result = ((SQLExpressionBrackets)result).LExpression;
            if (((result != null) && (result is SQLExpressionNot)) ||
                (result is SQLExpressionLogicalCollection))
            {
                // RemoveNots gets the original ei, brackets included. A bracketed collection with
                // no leading NOT therefore comes back still bracketed, is not a collection itself,
                // and skips the item step below.
                result = RemoveNots(ei);
                if (CanMoveNotsInItems(result, out ei))
                    result = MoveNotInLogicalCollection((SQLExpressionNot)RemoveExternalBrackets(result), (SQLExpressionLogicalCollection)ei);
                if ((result != null) && (result is SQLExpressionLogicalCollection))
                {
                        ProcessItems((SQLExpressionLogicalCollection)result);
                        // When every item simplifies to null, the collection is left empty and
                        // becomes null, so a parent collection drops it.
                        if (((SQLExpressionLogicalCollection)result).Count == 0)
                            result = null;
                }
            }
            else
                result = ei;
            return result;
        }

        internal static SQLExpressionItem PrepareLogicalExpressionForLoading(SQLExpressionItem e)
        {
            // Returns SimplifyLogicalExpression(e) as is, so it has the same in-place effects on
            // e.
            SQLExpressionItem result = SimplifyLogicalExpression(e);
            return result;
        }
        #endregion
        #region CompareArrays
        /// <summary>
        /// Elements are compared with == on object, which is reference equality. Two separately
        /// boxed 5s differ, and equal strings built at run time differ unless they are the same
        /// instance. Lists of different lengths are unequal at once, and a null list throws.
        /// </summary>
        internal static bool CompareArrays(System.Collections.IList a1, System.Collections.IList a2)
        {
            bool result = (a1.Count == a2.Count);
            if (result)
            {
                for (int i = 0; i < a1.Count; i++)
                {
                    result = (a1[i] == a2[i]);
                    if (!result)
                        break;
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Shortens query text for display. "SELECT " and " FROM " are abbreviated
        /// case-sensitively, then a result over 25 characters is cut to 24 plus " ...". "SELECT a
        /// FROM t" gives "SEL a FRM t". A 26-character result becomes 28 characters, while one of
        /// exactly 25 is kept whole.
        /// </summary>
        internal static string ShortQuery(string s)
        {
            string res = s.Replace("SELECT ", "SEL ");
            res = res.Replace(" FROM ", " FRM ");
            if (res.Length > 25)
                res = res.Substring(0, 24) + " ...";
            return res;
        }

        /// <summary>
        /// laCopy replaces the contents and laAnd keeps the intersection. laOr adds the union and
        /// laXor keeps the symmetric difference. laSrcUnique removes items found in the other list,
        /// and laDestUnique keeps only the other list's items that are missing from the main list.
        /// </summary>
        internal enum IListAssignOp
        {
            laCopy,
            laAnd,
            laOr,
            laXor,
            laSrcUnique,
            laDestUnique
        }
        /// <summary>
        /// With ListB given, MainList first becomes a copy of ListA and the operation then runs
        /// against ListB. With ListB null, it runs between MainList's current contents and ListA.
        /// Membership uses IndexOf, so Equals decides. Example: MainList [1,2,3], ListA [2,3,4],
        /// laXor, ListB null: 4 is collected, 2 and 3 are removed and 4 is appended, giving [1,4].
        /// </summary>
        internal static void IListAssign(System.Collections.IList MainList, System.Collections.IList ListA, IListAssignOp AOperator, System.Collections.IList ListB)
        {
            System.Collections.IList
                A, B;

            if (ListB != null)
            {
                B = ListB;
                IListAssign(MainList, ListA, IListAssignOp.laCopy, null);
            }
            else
                B = ListA;

            switch (AOperator)
            {

                case (IListAssignOp.laCopy):
                    // Clearing happens before B is read, so passing the same list as MainList and
                    // as the source leaves it empty.
                    MainList.Clear();
                    for (int i = 0; i < B.Count; i++)
                        MainList.Add(B[i]);
                    break;
                case (IListAssignOp.laAnd):
                    for (int i = MainList.Count - 1; i >= 0; i--)
                        if (B.IndexOf(MainList[i]) == -1)
                            MainList.RemoveAt(i);
                    break;
                case (IListAssignOp.laOr):
                    // An item repeated in B is added once, because the second IndexOf finds the
                    // first copy. Duplicates already in MainList stay.
                    for (int i = 0; i < B.Count; i++)
                        if (MainList.IndexOf(B[i]) == -1)
                            MainList.Add(B[i]);
                    break;
                case (IListAssignOp.laXor):
                    A = new System.Collections.ArrayList();
                    try
                    {
                        // Items of B missing from MainList are gathered before the removals, so
                        // the removal loop cannot affect which ones get appended.
                        for (int i = 0; i < B.Count; i++)
                            if (MainList.IndexOf(B[i]) == -1)
                                A.Add(B[i]);
                        for (int i = MainList.Count - 1; i >= 0; i--)
                            if (B.IndexOf(MainList[i]) != -1)
                                MainList.RemoveAt(i);
                        for (int i = 0; i < A.Count; i++)
                            MainList.Add(A[i]);
                    }
                    finally
                    {
                        A = null;
                    }
                    break;
                case (IListAssignOp.laSrcUnique):
                    for (int i = MainList.Count - 1; i >= 0; i--)
                        if (B.IndexOf(MainList[i]) != -1)
                            MainList.RemoveAt(i);
                    break;
                case (IListAssignOp.laDestUnique):
                    A = new System.Collections.ArrayList();
                    try
                    {
                        // B is read backward, so the result holds those items in reverse: MainList
                        // [1,2] with B [2,3,4] ends as [4,3].
                        for (int i = B.Count - 1; i >= 0; i--)
                            if (MainList.IndexOf(B[i]) == -1)
                                A.Add(B[i]);
                        IListAssign(MainList, A, IListAssignOp.laCopy, null);
                    }
                    finally
                    {
                        A = null;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Value changes only on success. Int32.Parse follows the current culture and accepts
        /// surrounding whitespace and a leading sign. It fails on "1,000", on an overflowing value
        /// or on null, and each failure returns false.
        /// </summary>
        internal static bool TryStrToInt(string s, ref int Value)
        {
            bool Result = true;
            try
            {
                Value = Int32.Parse(s);
            }
            catch (System.Exception)
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Same pattern with Double.Parse under the current culture, so where the decimal separator
        /// is a comma, "1,5" gives 1.5. Null or unparsable text returns false and leaves Value
        /// untouched.
        /// </summary>
        internal static bool TryStrToDouble(string s, ref double Value)
        {
            bool Result = true;
            try
            {
                Value = Double.Parse(s);
            }
            catch (System.Exception)
            {
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Trims from the end or pads with null entries until Count equals newLength. Count 5 with
        /// newLength 2 removes indexes 4, 3 and 2. A negative newLength empties the list, and a
        /// null list is ignored.
        /// </summary>
        internal static void IListSetSize(System.Collections.IList list, int newLength)
        {
            if (list == null) return;
            if (newLength < list.Count)
            {
                for (int i = list.Count - 1; i >= newLength && i >= 0; i--)
                    list.RemoveAt(i);
            }
            else if (newLength > list.Count)
            {
                for (int i = list.Count; i < newLength; i++)
                    list.Add(null);
            }
        }

        /// <summary>
        /// Out-of-range indexes are ignored without notice. newIndex is the position after removal,
        /// and both indexes are checked against the original Count, so moving index 0 to 2 in
        /// [a,b,c] gives [b,c,a].
        /// </summary>
        internal static void IListMove(System.Collections.IList list, int oldIndex, int newIndex)
        {
            if (oldIndex < 0 || oldIndex >= list.Count) return;
            if (newIndex < 0 || newIndex >= list.Count) return;
            object obj = list[oldIndex];
            list.RemoveAt(oldIndex);
            list.Insert(newIndex, obj);
        }

        /// <summary>
        /// There are no range checks, so a bad index throws from the list's indexer. Equal indexes
        /// leave the list unchanged.
        /// </summary>
        internal static void IListExchange(System.Collections.IList AList, int AFirst, int ASecond)
        {
            object temp = AList[AFirst];
            AList[AFirst] = AList[ASecond];
            AList[ASecond] = temp;
        }

        /// <summary>
        /// Positional table of 38 DbType values. Each position gives the mapping, so entries must
        /// not be reordered, and an index outside 0..37 throws IndexOutOfRangeException.
        /// </summary>
        internal static DbType[] TFieldTypeConversionHelper = new DbType[]
        {
            DbType.Object, DbType.AnsiString, DbType.Int16, DbType.Int32, DbType.UInt16, DbType.Boolean,
            DbType.Double, DbType.Currency, DbType.Decimal, DbType.Date, DbType.Time, DbType.DateTime,
            DbType.Binary, DbType.Binary, DbType.Int32, DbType.Binary, DbType.Binary, DbType.Binary,
            DbType.Binary, DbType.Object, DbType.Object, DbType.Binary, DbType.Object, DbType.AnsiStringFixedLength,
            DbType.String, DbType.Int64, DbType.Object, DbType.Object, DbType.Object, DbType.Object,
            DbType.Binary, DbType.Binary, DbType.Object, DbType.Object, DbType.Object, DbType.Guid,
            DbType.DateTime, DbType.Decimal
        };

        // String Tables
        public static string strErrorExecQuery = "{1}\n\nQuery:\n{0}";
    }
}
