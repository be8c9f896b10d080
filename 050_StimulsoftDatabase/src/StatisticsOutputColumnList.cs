/*
 * Lists the output columns of a parsed SELECT as StatisticsOutputColumn records. ReloadStatistics
 * finds the first plain SELECT in the statement's union tree and reads only its select items. An
 * expression item gives one record, a table.* item gives one record per field of that table, and a
 * bare * gives one per field of every source in the FROM clause, nested groups included.
 * Expressions wrapped in brackets are unwrapped to find the column and source they name.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    public class StatisticsOutputColumnList : StatisticsBase
    {
        /// <summary>
        /// Public and mutable; ReloadStatistics clears and refills it.
        /// </summary>
        public readonly List<StatisticsOutputColumn> Items;
        public StatisticsOutputColumn this[int index] => Items[index];
        public int Count => GetCount();

        public StatisticsOutputColumnList(BaseSyntaxProvider ASyntaxProvider)
            : base(ASyntaxProvider)
        {
            Items = new List<StatisticsOutputColumn>();
        }

        private int GetCount()
        {
            return Items.Count;
        }

        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            base.SetSyntaxProvider(Value);
            for (int i = 0; i < Count; i++)
                Items[i].SyntaxProvider = SyntaxProvider;
        }

        /// <summary>
        /// Searches a union group depth-first, in member order, for its first plain SELECT and
        /// returns null if there is none.
        /// </summary>
        private SQLSubQuerySelectExpression GetFirstUnionSubQuery(SQLSubQueryExpressions AGroup)
        {
            SQLSubQuerySelectExpression lFirstSubQuery = null;
            for (int i = 0; i < AGroup.Count; i++)
            {
                SQLSubQueryExpression se = AGroup[i];
                if (se is SQLSubQuerySelectExpression)
                    return (SQLSubQuerySelectExpression)se;
                else if (se is SQLSubQueryExpressions)
                {
                    lFirstSubQuery = GetFirstUnionSubQuery((SQLSubQueryExpressions)se);
                    if (lFirstSubQuery != null)
                        return lFirstSubQuery;
                }
            }

            return lFirstSubQuery;
        }

        private void AddSelectItemExpression(SQLSelectItemExpression si)
        {
            string ls1 = si.Expression.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null);
            // The alias text, or empty when the item has none.
            string ls2 = (si.Alias != null) ? (si.Alias.Alias.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null)) : ("");
            string lColName = "";
            string lObjAlias = "";

            string lObjName = "";
            SQLExpressionItem lExpr = si.Expression;
            // Strips any number of bracket levels, so ((t.col)) is treated like t.col.
            while ((lExpr != null) && (lExpr is SQLExpressionBrackets))
                lExpr = ((SQLExpressionBrackets)lExpr).LExpression;

            // Column name, source alias and object name are filled only for a plain column
            // reference. Other expressions keep empty strings there.
            if (lExpr is SQLExpressionColumn)
            {
                lColName = ((SQLExpressionColumn)lExpr).Column.SimpleSQLFullName(IdentQuotation.IfNeed);
                SQLFromSource lDatasource = ((SQLExpressionColumn)lExpr).Column.Datasource;
                if (lDatasource != null)
                {
                    // The object alias takes the raw alias token. The object name is set only when
                    // the source is a FROM object resolved to metadata.
                    if (lDatasource.Alias != null)
                        lObjAlias = lDatasource.Alias.Alias.Token;

                    if (lDatasource is SQLFromObject)
                    {
                        if (((SQLFromObject)lDatasource).MetadataObject != null)
                            lObjName = ((SQLFromObject)lDatasource).MetadataObject.FullNameStr;
                    }
                }
            }

            // The expression is stored in quoted-if-needed form, with object prefixes skipped.
            Items.Add(new StatisticsOutputColumn(SyntaxProvider, si.Expression.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null),
                ls2, lColName, lObjAlias, lObjName));
        }

        /// <summary>
        /// Adds one record per field of a FROM source. The expression is the field name prefixed by
        /// the alias, or by the object's full name when there is no alias, or with no prefix at
        /// all. For example, alias o and field id give o.id, and no alias with full name dbo.Orders
        /// gives dbo.Orders.id.
        /// </summary>
        private void LoadAllColumnsOfObject(SQLFromSource AObject)
        {
            string lPrefix;
            string lObjAlias = "";
            string lObjName = "";
            if (AObject.Alias != null)
                lObjAlias = AObject.Alias.SimpleSQL(IdentQuotation.IfNeed, ObjectPrefixSkippingEnum.SkipAll, null, null);
            if (AObject is SQLFromObject)
            {
                if (((SQLFromObject)AObject).MetadataObject != null)
                    lObjName = ((SQLFromObject)AObject).MetadataObject.FullNameStr;
            }

            MetadataFieldList lFields = AObject.FieldList;
            for (int i = 0; i < lFields.Count; i++)
            {
                MetadataField lField = lFields[i];
                // The quoted-if-needed name goes into ColumnName, while the expression uses the
                // field's NameStr.
                string lName = lField.Name.SimpleSQLFullName(IdentQuotation.IfNeed);
                if (lObjAlias != "")
                    lPrefix = lObjAlias + ".";
                else if (lObjName != "")
                    lPrefix = lObjName + ".";
                else
                    lPrefix = "";
                Items.Add(new StatisticsOutputColumn(SyntaxProvider, lPrefix + lField.NameStr, "", lName, lObjAlias, lObjName));
            }
        }

        /// <summary>
        /// A table.* item adds nothing when its object has no bound FROM source.
        /// </summary>
        private void AddSelectItemAllFromObject(SQLSelectItemAllTableColumns si)
        {
            if (si.DatabaseObject.Datasource != null)
                LoadAllColumnsOfObject(si.DatabaseObject.Datasource);
        }

        /// <summary>
        /// Nested FROM items are walked recursively, so every source inside them contributes its
        /// fields.
        /// </summary>
        private void LoadAllColumnsOfGroup(SQLFromItem AGroup)
        {
            for (int i = 0; i < AGroup.Count; i++)
            {
                SQLFromSource lSource = AGroup[i];
                if (lSource is SQLFromItem)
                    LoadAllColumnsOfGroup((SQLFromItem)lSource);
                else
                    LoadAllColumnsOfObject(lSource);
            }
        }

        private void AddSelectItemAll(SQLSubQuerySelectExpression se)
        {
            if (se.From != null)
                LoadAllColumnsOfGroup(se.From);
        }

        /// <summary>
        /// Only the first union part defines the output columns. Select item kinds other than the
        /// three handled here add nothing.
        /// </summary>
        public void ReloadStatistics(SQLSelectStatement AQuery)
        {
            Items.Clear();
            SQLSubQuerySelectExpression lSelectExpr = GetFirstUnionSubQuery(AQuery);
            if (lSelectExpr != null)
                for (int i = 0; i < lSelectExpr.SelectItems.Count; i++)
                {
                    SQLSelectItem siEx = (SQLSelectItem)lSelectExpr.SelectItems[i];
                    if (siEx is SQLSelectItemExpression)
                        AddSelectItemExpression((SQLSelectItemExpression)siEx);
                    else if (siEx is SQLSelectItemAllTableColumns)
                        AddSelectItemAllFromObject((SQLSelectItemAllTableColumns)siEx);
                    else if (siEx is SQLSelectItemAllColumns)
                        AddSelectItemAll(lSelectExpr);
                }
        }
    }
}
