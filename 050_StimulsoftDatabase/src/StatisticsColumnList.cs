/*
 * Builds the list of columns a parsed SELECT statement uses, as StatisticsColumn records, from the
 * column usage the parser collected. ReloadStatistics first walks every union part's select items
 * to find which used columns appear in an output list. It then turns each used column into a
 * record. Names come from metadata when the column's object is known; otherwise the qualified
 * object name written in the query is split up. The list is rebuilt from scratch on each reload.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    public class StatisticsColumnList : StatisticsBase
    {
        /// <summary>
        /// Holds only StatisticsColumn items, and GetItem casts on read.
        /// </summary>
        private ArrayList fDatabaseObjectColumns;
        public int Count => GetCount();
        public StatisticsColumn this[int index] => GetItem(index);

        public StatisticsColumnList(BaseSyntaxProvider ASyntaxProvider)
            : base(ASyntaxProvider)
        {
            fDatabaseObjectColumns = new ArrayList();
        }

        private int GetCount()
        {
            return fDatabaseObjectColumns.Count;
        }

        private StatisticsColumn GetItem(int AIndex)
        {
            return (StatisticsColumn)fDatabaseObjectColumns[AIndex];
        }

        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            base.SetSyntaxProvider(Value);
            for (int i = 0; i < Count; i++)
                this[i].SyntaxProvider = SyntaxProvider;
        }

        /// <summary>
        /// Adds to ASelected, once each, every column of AWhere that this union part's select items
        /// reference. A part without select items adds nothing.
        /// </summary>
        private void CalcSelectedColumnsFromQuery(StatsColumnList AWhere, ArrayList ASelected, SQLSubQuerySelectExpression AQuery)
        {
            if (AQuery.SelectItems != null)
            {
                for (int i = 0; i < AQuery.SelectItems.Count; i++)
                {
                    SQLSelectItem si = (SQLSelectItem)AQuery.SelectItems[i];
                    for (int j = 0; j < si.UsedDatabaseObjectColumns.Count; j++)
                    {
                        StatsColumn lColumn = si.UsedDatabaseObjectColumns[j];
                        // Looks the column up in the used-column list, so ASelected holds the same
                        // instances that ReloadStatistics later compares with IndexOf.
                        StatsColumn lColFound = AWhere.FindColumn(lColumn.MetadataObject, lColumn.ObjectName, lColumn.MetadataField, lColumn.Name);
                        if (lColFound != null && ASelected.IndexOf(lColFound) == -1)
                            ASelected.Add(lColFound);
                    }
                }
            }
        }

        /// <summary>
        /// Walks a union group depth-first. Each member is either a plain SELECT, handled directly,
        /// or a nested group, which is recursed into.
        /// </summary>
        private void CalcSelectedColumnsFromGroup(StatsColumnList AWhere, ArrayList ASelected, SQLSubQueryExpressions AQueryGroup)
        {
            for (int i = 0; i < AQueryGroup.Count; i++)
            {
                SQLSubQueryExpression lSubQuery = AQueryGroup[i];
                if (lSubQuery is SQLSubQuerySelectExpression)
                    CalcSelectedColumnsFromQuery(AWhere, ASelected, (SQLSubQuerySelectExpression)lSubQuery);
                else
                    CalcSelectedColumnsFromGroup(AWhere, ASelected, (SQLSubQueryExpressions)lSubQuery);
            }
        }

        internal void ReloadStatistics(SQLSelectStatement AQuery, StatsColumnList AUsedDatabaseObjectColumns)
        {
            ArrayList lFound = new ArrayList();
            // The whole statement is walked as a union group, so columns from every union part
            // count as selected.
            CalcSelectedColumnsFromGroup(AUsedDatabaseObjectColumns, lFound, AQuery);

            fDatabaseObjectColumns.Clear();
            for (int i = 0; i < AUsedDatabaseObjectColumns.Count; i++)
            {
                StatsColumn lUsedColumn = AUsedDatabaseObjectColumns[i];

                // A column counts as selected when some select item references it. UsedInQueryText
                // is false for every record built here.
                bool lSelected = lFound.IndexOf(lUsedColumn) != -1;
                if (lUsedColumn.MetadataObject != null)
                {
                    StatisticsColumn lCol;
                    // When the metadata field is known, its name is used; otherwise the column
                    // name as written is used.
                    if (lUsedColumn.MetadataField != null)
                        lCol = new StatisticsColumn(SyntaxProvider, lUsedColumn.MetadataField, lUsedColumn.MetadataField.Name, lUsedColumn.MetadataObject,
                            lUsedColumn.MetadataObject.Schema, lUsedColumn.MetadataObject.Name,
                            lUsedColumn.MetadataObject.Database, lSelected, false);
                    else
                        lCol = new StatisticsColumn(SyntaxProvider, null, lUsedColumn.Name, lUsedColumn.MetadataObject,
                            lUsedColumn.MetadataObject.Schema, lUsedColumn.MetadataObject.Name,
                            lUsedColumn.MetadataObject.Database, lSelected, false);
                    fDatabaseObjectColumns.Add(lCol);
                }
                else
                {
                    // Without metadata, the written object name is split. ExtractName takes one
                    // part off the clone as the object name. A further part becomes the schema
                    // only if one exists and the dialect supports schemas, and the rest is passed
                    // as the database. A column with an empty object name gets no record.
                    SQLQualifiedName lDatabase = lUsedColumn.ObjectName.Clone();
                    if (lDatabase.Count > 0)
                    {
                        AstTokenIdentifier lName = (AstTokenIdentifier)lDatabase.ExtractName();

                        AstTokenIdentifier lSchema;
                        if ((lDatabase.Count > 0) && (SyntaxProvider.IsSupportSchemas()))
                            lSchema = (AstTokenIdentifier)lDatabase.ExtractName();
                        else
                            lSchema = new AstTokenIdentifier(SyntaxProvider);

                        StatisticsColumn lCol = new StatisticsColumn(SyntaxProvider, null, lUsedColumn.Name, null, lSchema, lName, lDatabase, lSelected, false);
                        fDatabaseObjectColumns.Add(lCol);
                    }
                }
            }
        }
    }
}
