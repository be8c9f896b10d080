/*
 * Represents one SELECT block with its mode, select list, FROM, WHERE, GROUP BY, HAVING and ORDER
 * BY, and writes them back as SQL in that order. PrepareAndFixupRecursive prepares FROM first,
 * then the other children, then this node, whose PrepareAndFixup rebuilds FieldList from the
 * select items using the column lists the FROM sources already hold. CalcStatistics later walks
 * the same select items in the same order with a running field index and attaches used database
 * objects and columns to each FieldList entry, so both walks must add or skip a field under
 * exactly the same conditions. Each select mode subclass writes one keyword, and the default mode
 * has no override.
 */
using System.Collections;
namespace Stimulsoft.Database
{
    #region SQLSubQuerySelectMode
    /// <summary>
    /// Base of the mode nodes written between Select and the select list; the subclass type alone
    /// chooses the keyword.
    /// </summary>
    public class SQLSubQuerySelectMode : AstNode
    {
        public SQLSubQuerySelectMode(BaseSyntaxProvider sp) : base(sp)
        {
        }
    }
    public class SQLSubQuerySelectModeDefault : SQLSubQuerySelectMode
    {
        public SQLSubQuerySelectModeDefault(BaseSyntaxProvider sp) : base(sp)
        {
        }
    }
    public class SQLSubQuerySelectModeAll : SQLSubQuerySelectMode
    {
        public SQLSubQuerySelectModeAll(BaseSyntaxProvider sp) : base(sp)
        {
        }
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.Space(3);
            Builder.WriteKeyword("All");
        }
    }
    public class SQLSubQuerySelectModeDistinct : SQLSubQuerySelectMode
    {
        public SQLSubQuerySelectModeDistinct(BaseSyntaxProvider sp) : base(sp)
        {
        }
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.Space(3);
            Builder.WriteKeyword("Distinct");
        }
    }
    public class SQLSubQuerySelectModeDistinctRow : SQLSubQuerySelectMode
    {
        public SQLSubQuerySelectModeDistinctRow(BaseSyntaxProvider sp) : base(sp)
        {
        }
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.Space(3);
            Builder.WriteKeyword("DistinctRow");
        }
    }
    public class SQLSubQuerySelectModeUnique : SQLSubQuerySelectMode
    {
        public SQLSubQuerySelectModeUnique(BaseSyntaxProvider sp) : base(sp)
        {
        }
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.Space(3);
            Builder.WriteKeyword("Unique");
        }
    }
    #endregion
    #region SQLSubQuerySelectExpression
    /// <summary>
    /// One SELECT block, usable alone or as a branch of a union tree.
    /// </summary>
    public class SQLSubQuerySelectExpression : SQLSubQueryExpression
    {
        /// <summary>
        /// Created in the constructor and reached through SelectedExpressions; it is not among the
        /// fields GetASTFields registers.
        /// </summary>
        protected SQLSelectItems fSelectedExpressions;
        public SQLSubQuerySelectMode SelectMode;
        public SQLSelectItems SelectItems;
        public SQLFromClause From;
        public SQLExpressionItem Where;
        public SQLGroupByList GroupBy;
        public SQLExpressionItem Having;
        public SQLOrderByClause OrderBy;
        /// <summary>
        /// The block's result columns, rebuilt by PrepareAndFixup and given lineage by
        /// CalcStatistics; SQLFromQuery and SQLFromObject copy it when this block is the first
        /// branch of a subquery or CTE.
        /// </summary>
        public MetadataFieldList FieldList;

        public SQLSelectItems SelectedExpressions
        {
            get
            {
                return this.fSelectedExpressions;
            }
        }

        public SQLSubQuerySelectExpression(BaseSyntaxProvider sp) : base(sp)
        {
            this.FieldList = new MetadataFieldList(null);
            this.FieldList.SyntaxProvider = this.SyntaxProvider;
            this.fSelectedExpressions = new SQLSelectItems(this.SyntaxProvider);
        }

        /// <summary>
        /// Registers the seven clause fields after the base class's entries; FieldList and
        /// fSelectedExpressions are left out.
        /// </summary>
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLSubQuerySelectExpression).GetField("SelectMode", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLSubQuerySelectExpression).GetField("SelectItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLSubQuerySelectExpression).GetField("From", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLSubQuerySelectExpression).GetField("Where", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLSubQuerySelectExpression).GetField("GroupBy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLSubQuerySelectExpression).GetField("Having", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLSubQuerySelectExpression).GetField("OrderBy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        /// <summary>
        /// Keeps FieldList and every selected expression on the same syntax provider as this node.
        /// </summary>
        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            base.SetSyntaxProvider(Value);
            this.FieldList.SyntaxProvider = this.SyntaxProvider;
            for (int i = 0; i < this.SelectedExpressions.Count; i++)
            {
                this.SelectedExpressions[i].SyntaxProvider = this.SyntaxProvider;
            }
        }
        /// <summary>
        /// Moves the names of used objects and columns onto the matching result field. It advances
        /// AFieldNumber only where AddSelectExpressionColumn adds a field: an alias, or a resolved bare
        /// column in any number of brackets. For example, `a+1` with no alias adds no field and
        /// takes no slot.
        /// </summary>
        private int AddSelectExpressionColumn2(SQLSelectItemExpression ASelectItem, ref int AFieldNumber)
        {
            SQLExpressionItem vExpression;
            MetadataField vResultField;
            if (ASelectItem.Alias != null)
            {
                vResultField = this.FieldList[AFieldNumber];
                AFieldNumber++;
            }
            else if (ASelectItem.Expression != null)
            {
                vExpression = ASelectItem.Expression;
                while ((vExpression != null) && (vExpression as SQLExpressionBrackets) != null)
                    vExpression = ((SQLExpressionBrackets)vExpression).LExpression;
                if ((vExpression != null) && (vExpression as SQLExpressionColumn) != null && ((SQLExpressionColumn)vExpression).Column != null)
                {
                    vResultField = this.FieldList[AFieldNumber];
                    AFieldNumber++;
                }
                else
                    vResultField = null;
            }
            else vResultField = null;
            int result = 0;
            if (vResultField != null)
            {
                result += vResultField.fUsedDatabaseObjects.AddObjects(ASelectItem.UsedDatabaseObjects);
                result += vResultField.fUsedDatabaseObjectColumns.AddColumns(ASelectItem.UsedDatabaseObjectColumns);
            }
            return result;
        }
        /// <summary>
        /// Takes one FieldList slot per column of fs, in fs's order, exactly as
        /// AddAllColumnsOfFromSource added them; each column's lineage goes both onto its result
        /// field and onto the star item itself, and the return value sums what the Add calls
        /// return.
        /// </summary>
        private int AddAllColumnsOfFromSource2(SQLSelectItem ASelectItem, ref int AFieldNumber, SQLFromSource fs)
        {
            MetadataField vResultField, vFromField;
            int result = 0;
            for (int i = 0; i < fs.FieldList.Count; i++)
            {
                vFromField = fs.FieldList[i];
                vResultField = this.FieldList[AFieldNumber];
                AFieldNumber++;
                result += vResultField.fUsedDatabaseObjects.AddObjects(vFromField.fUsedDatabaseObjects);
                result += vResultField.fUsedDatabaseObjectColumns.AddColumns(vFromField.fUsedDatabaseObjectColumns);
                result += ASelectItem.UsedDatabaseObjects.AddObjects(vFromField.fUsedDatabaseObjects);
                result += ASelectItem.UsedDatabaseObjectColumns.AddColumns(vFromField.fUsedDatabaseObjectColumns);
            }
            return result;
        }
        /// <summary>
        /// Flattens nested join groups depth first in join order, the same walk
        /// AddAllColumnsOfFromItem makes, so slot numbers stay aligned with FieldList.
        /// </summary>
        private int AddAllColumnsOfFromItem2(SQLSelectItem ASelectItem, ref int AFieldNumber, SQLFromItem fi)
        {
            SQLFromSource fs;
            int result = 0;
            for (int i = 0; i < fi.Count; i++)
            {
                fs = fi[i];
                if (fs is SQLFromItem)
                    result += this.AddAllColumnsOfFromItem2(ASelectItem, ref AFieldNumber, (SQLFromItem)fs);
                else result += this.AddAllColumnsOfFromSource2(ASelectItem, ref AFieldNumber, fs);
            }
            return result;
        }
        public override int CalcStatistics()
        {
            int vFieldNumber;
            int result = 0;
            if (this.SelectItems != null)
            {
                // Index of the next FieldList entry to fill. For select a, b+1, t.*, c as d from t
                // where t has columns x and y, the slots are a=0, x=1, y=2, d=3, and b+1 takes
                // none.
                vFieldNumber = 0;
                for (int i = 0; i < this.SelectItems.Count; i++)
                {
                    var vItem = (SQLSelectItem)this.SelectItems[i];
                    if (vItem is SQLSelectItemExpression selectItemExpression)
                        result += AddSelectExpressionColumn2(selectItemExpression, ref vFieldNumber);
                    else if (vItem is SQLSelectItemAllTableColumns && this.From != null && ((SQLSelectItemAllTableColumns)vItem).DatabaseObject != null && ((SQLSelectItemAllTableColumns)vItem).DatabaseObject.Datasource != null)
                        result += AddAllColumnsOfFromSource2(vItem, ref vFieldNumber, ((SQLSelectItemAllTableColumns)vItem).DatabaseObject.Datasource);
                    else if (vItem is SQLSelectItemAllColumns && this.From != null)
                        result += AddAllColumnsOfFromItem2(vItem, ref vFieldNumber, this.From);
                }
            }
            // The base class's count is added to the total from the select items.
            result += base.CalcStatistics();
            return result;
        }
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // Each Build method writes nothing when its clause is null, so absent clauses leave no
            // keywords behind.
            this.BuildSelectList(Builder, Format);
            this.BuildFromClause(Builder, Format);
            this.BuildWhereClause(Builder, Format);
            this.BuildGroupByClause(Builder, Format);
            this.BuildHavingClause(Builder, Format);

            this.BuildOrderByClause(Builder, Format);
        }
        /// <summary>
        /// One indent covers the mode and the list; with no select items only the keyword and mode
        /// are written.
        /// </summary>
        public void BuildSelectList(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Select");
            Builder.AddIndent(Format.IndentInPart);
            if (this.SelectMode != null)
            {
                Builder.Space(3);
                this.SelectMode.BuildSQL(Builder, Format);
            }
            if ((this.SelectItems != null) && (this.SelectItems.Count > 0))
            {
                Builder.Space(3);
                this.SelectItems.BuildSQL(Builder, Format);
            }
            Builder.EndIndent();
        }

        public void BuildSelectListItems(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if ((this.SelectItems != null) && (this.SelectItems.Count > 0))
            {
                if (!Format.NewLineAfterPartKeywords)
                    Builder.Space(3);
                // The separator is a comma followed by a line break or a space, as
                // SelectListFormat.NewLineAfterItem says; BuildList places it between items.
                AstNodeWithList vSeparator = new AstNodeWithList(this.SyntaxProvider);
                vSeparator.AddSymbol(",", false, TokenFlags.tfSymbol);
                if (Format.SelectListFormat.NewLineAfterItem)
                    vSeparator.AddNewLine();
                else vSeparator.AddSpace(TokenFlags.tfSymbol);
                this.SelectItems.BuildList(Builder, Format, vSeparator);
            }
        }
        public void BuildFromClause(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (this.From != null)
            {
                // MainPartsFromNewLine decides whether From starts a line;
                // NewLineAfterPartKeywords then decides between a break and a space before the
                // sources.
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 0);
                Builder.WriteKeyword("From");
                Builder.AddIndent(Format.IndentInPart);
                if (Format.NewLineAfterPartKeywords)
                    Builder.NewLine();
                else Builder.Space(3);
                this.From.BuildSQL(Builder, Format);
                Builder.EndIndent();
            }
        }
        public void BuildWhereClause(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (this.Where != null)
            {
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 0);
                Builder.WriteKeyword("Where");
                Builder.AddIndent(Format.IndentInPart);
                if (Format.NewLineAfterPartKeywords)
                    Builder.NewLine();
                else Builder.Space(3);
                // Laid out through BuildSQLCosmetic with WhereFormat, which governs how nested
                // conditions are indented.
                this.Where.BuildSQLCosmetic(Builder, Format, Format.WhereFormat, 0);
                Builder.EndIndent();
            }
        }
        public void BuildGroupByClause(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // The GROUP BY node writes its own keyword and layout.
            if (this.GroupBy != null)
                this.GroupBy.BuildSQL(Builder, Format);
        }
        public void BuildHavingClause(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (this.Having != null)
            {
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
                Builder.WriteKeyword("Having");
                Builder.AddIndent(Format.IndentInPart);
                if (Format.NewLineAfterPartKeywords)
                    Builder.NewLine();
                else Builder.Space(3);
                this.Having.BuildSQLCosmetic(Builder, Format, Format.HavingFormat, 0);
                Builder.EndIndent();
            }
        }
        public void BuildOrderByClause(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (this.OrderBy != null)
            {
                // Unlike Where and Having, the list always follows Order By on the same line,
                // whatever NewLineAfterPartKeywords says.
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
                Builder.WriteKeyword("Order");
                Builder.Space(3);
                Builder.WriteKeyword("By");
                Builder.Space(3);
                Builder.AddIndent(Format.IndentInPart);
                this.OrderBy.BuildSQL(Builder, Format);
                Builder.EndIndent();
            }
        }
        /// <summary>
        /// Strips any number of brackets, so ((t.a)) gives column t.a; any other expression, or a
        /// column node with no resolved Column, gives null.
        /// </summary>
        private SQLObjectColumn FindColumnNameInExpression(SQLExpressionItem AExpression)
        {
            while ((AExpression != null) && (AExpression as SQLExpressionBrackets) != null)
                AExpression = ((SQLExpressionBrackets)AExpression).LExpression;
            if ((AExpression != null) && (AExpression as SQLExpressionColumn) != null && ((SQLExpressionColumn)AExpression).Column != null)
                return ((SQLExpressionColumn)AExpression).Column;
            return null;
        }
        /// <summary>
        /// Adds at most one field: a copy of the source's field when the column's datasource has a
        /// field of that name, otherwise a generic DbType.Object field, then renamed by the alias
        /// if there is one. Without a column only an alias adds a field, so an unaliased a+1 adds
        /// nothing.
        /// </summary>
        private void AddSelectExpressionColumn(SQLSelectItemExpression ASelectItem)
        {
            var vColumn = FindColumnNameInExpression(ASelectItem.Expression);
            if (vColumn != null)
            {
                MetadataField vResultField;
                if (vColumn.Datasource != null)
                {
                    var vOrdinal = vColumn.Datasource.FieldList.FindFieldByName(vColumn);
                    if (vOrdinal != -1)
                    {
                        vResultField = this.FieldList.Add();
                        vResultField.Assign(vColumn.Datasource.FieldList[vOrdinal]);
                    }
                    else vResultField = this.FieldList.AddField(vColumn, System.Data.DbType.Object, 0, true, false);
                }
                else vResultField = this.FieldList.AddField(vColumn, System.Data.DbType.Object, 0, true, false);
                if (ASelectItem.Alias != null)
                {
                    vResultField.Name.Clear();
                    // The alias identifier is cloned so the field's name shares no token node with
                    // the syntax tree.
                    vResultField.Name.AddName((AstTokenIdentifier)ASelectItem.Alias.Alias.Clone());
                }
            }
            else if (ASelectItem.Alias != null)
                this.FieldList.AddField(ASelectItem.Alias.Alias.Token);

        }
        /// <summary>
        /// Copies each field of fs in order; a SQLFromItem has an empty list, so join groups have
        /// to go through AddAllColumnsOfFromItem.
        /// </summary>
        private void AddAllColumnsOfFromSource(SQLFromSource fs)
        {
            for (int i = 0; i < fs.FieldList.Count; i++)
            {
                var vResultField1 = this.FieldList.Add();
                vResultField1.Assign(fs.FieldList[i]);
            }
        }
        private void AddAllColumnsOfFromItem(SQLFromItem fi)
        {
            SQLFromSource fs;
            for (int i = 0; i < fi.Count; i++)
            {
                fs = fi[i];
                if (fs is SQLFromItem)
                    this.AddAllColumnsOfFromItem((SQLFromItem)fs);
                else this.AddAllColumnsOfFromSource(fs);
            }
        }
        public override void PrepareAndFixup(ArrayList ACTEList, ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            base.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
            // Cleared after the base call so each preparation rebuilds the columns instead of
            // appending to the last result.
            this.FieldList.Clear();
            if (this.SelectItems != null)
            {
                for (int i = 0; i < this.SelectItems.Count; i++)
                {
                    var vItem = (SQLSelectItem)this.SelectItems[i];
                    if (vItem is SQLSelectItemExpression selectItemExpression)
                        this.AddSelectExpressionColumn(selectItemExpression);
                    else if (vItem is SQLSelectItemAllTableColumns && this.From != null && ((SQLSelectItemAllTableColumns)vItem).DatabaseObject != null && ((SQLSelectItemAllTableColumns)vItem).DatabaseObject.Datasource != null)
                        this.AddAllColumnsOfFromSource(((SQLSelectItemAllTableColumns)vItem).DatabaseObject.Datasource);
                    else if (vItem is SQLSelectItemAllColumns && this.From != null)
                        this.AddAllColumnsOfFromItem(this.From);
                }
            }
        }
        public override void PrepareAndFixupRecursive(ArrayList ACTEList, ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            ArrayList vGetChildren = new ArrayList();
            // Saved so sources registered while preparing this block's FROM are dropped when it
            // finishes, keeping them out of sibling and outer blocks.
            int vOldAFromSourceList2Count = AFromSourceList.Count;
            if (this.From != null)
                this.From.PrepareAndFixupRecursive(ACTEList, AFromSourceList, AMetadataContainer);
            try
            {
                this.GetMyChildren(vGetChildren);
                if (this.From != null)
                    vGetChildren.Remove(this.From);
                for (int i = 0; i < vGetChildren.Count; i++)
                {
                    ((AstNodeBase)vGetChildren[i]).PrepareAndFixupRecursive(ACTEList, AFromSourceList, AMetadataContainer);
                }
                this.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
            }
            finally
            {
                // In finally so the list goes back to its saved size even when preparation throws.
                Helpers.IListSetSize(AFromSourceList, vOldAFromSourceList2Count);
            }
        }

    }

    #endregion
}
