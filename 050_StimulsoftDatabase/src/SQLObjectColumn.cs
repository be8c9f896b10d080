/*
 * Represents a column reference and ties it to the FROM source it belongs to. PrepareAndFixup
 * binds the column to a source and strips the prefix that named it; BuildSQLDirect later writes
 * the source's alias or table name back in front. RestoreColumnPrefix reattaches that prefix as
 * tokens, and CalcStatistics records which objects and columns the reference uses. Name parts are
 * stored innermost first, so index 0 is the column name and the highest index is the outermost
 * prefix.
 */
using System.Collections;

namespace Stimulsoft.Database;

public class SQLObjectColumn : SQLDatabaseObject
{
    /// <summary>
    /// When true, "(+)" is appended after the column.
    /// </summary>
    public bool OuterJoin = false;

    public MetadataField MetadataField;

    /// <summary>
    /// Scratch names rebuilt on each CalcStatistics call when the field is missing from the
    /// source's metadata.
    /// </summary>
    public SQLQualifiedName objName;
    public SQLQualifiedName fieldName;

    public SQLObjectColumn(BaseSyntaxProvider sp) : base(sp)
    {
    }

    public override int CalcStatistics()
    {
        MetadataField metadataField;

        // The counts returned by the Add calls are summed into the base result.
        int result = base.CalcStatistics();

        if (Datasource != null)
        {
            int i = Datasource.FieldList.FindFieldByName(this);
            if (i != -1)
            {
                metadataField = Datasource.FieldList[i];
                // The metadata field's own used objects and columns are merged in, so a column of
                // a view or subquery can report the objects behind it.
                result += UsedDatabaseObjects.AddObjects(metadataField.fUsedDatabaseObjects);
                result += UsedDatabaseObjectColumns.AddColumns(metadataField.fUsedDatabaseObjectColumns);
            }
            else
            {
                // objName stays empty when the source is neither a table nor a function.
                objName = new SQLQualifiedName(SyntaxProvider);
                if (Datasource is SQLFromObject)
                    objName.Assign(((SQLFromObject)Datasource).FromObj);
                else if (Datasource is SQLFromFunction)
                    objName.Assign(((SQLFromFunction)Datasource).FromFunc.FunctionName);
                fieldName = new SQLQualifiedName(SyntaxProvider);
                fieldName.Assign(this);
                // The column is recorded under its owner's name and its own name, with nulls for
                // the two other arguments.
                result += UsedDatabaseObjectColumns.AddColumnIfNotExists(null, objName, null, fieldName);
            }
        }
        return result;
    }

    /// <summary>
    /// Adds back the prefix that PrepareAndFixup removed: the alias token if present, otherwise
    /// each part of the table name in order. Function sources get no prefix.
    /// </summary>
    protected override void RestoreColumnPrefix()
    {
        base.RestoreColumnPrefix();
        if (Datasource != null)
        {
            if (Datasource.Alias != null)
                AddPrefix((AstToken)Datasource.Alias.Alias.Clone());
            else if (Datasource is SQLFromObject)
            {
                for (int i = 0; i < ((SQLFromObject)Datasource).FromObj.Count; i++)
                {
                    AddPrefix(((SQLFromObject)Datasource).FromObj[i].Clone());
                }
            }
        }
    }

    public override void Assign(object Source)
    {
        base.Assign(Source);
        if (Source is SQLObjectColumn)
        {
            OuterJoin = ((SQLObjectColumn)Source).OuterJoin;
        }
    }

    public override void GetReferencedColumns(ArrayList l)
    {
        base.GetReferencedColumns(l);
        // ArrayList.IndexOf compares with Equals, so the column is listed once however often it is
        // visited.
        if (l.IndexOf(this) == -1)
        {
            l.Add(this);
        }
    }

    public override void PrepareAndFixup(ArrayList ACTEList, ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
    {
        base.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
        // Cleared first so a column that matches no source ends up unbound.
        Datasource = null;
        // Sources are scanned from last to first, so a later source in the list wins. Each source
        // is tried in three ways: its alias equals the outermost prefix, an unaliased table name
        // matches the column, or the field appears in the source's field list.
        for (int i = AFromSourceList.Count - 1; i >= 0; i--)
        {
            var ds = (SQLFromSource)AFromSourceList[i];
            if (Count > 1 && ds.Alias != null && this[Count - 1] is AstTokenIdentifier && SyntaxProvider.CompareIdentifiers(ds.Alias.Alias, ((AstTokenIdentifier)this[Count - 1])) == 0)
            {
                // For "E.ID" with source "EMP E", the parts are [ID, E]; E equals the alias, so
                // one prefix is removed and the source is bound.
                RemoveFirstPrefix();
                Datasource = ds;
                return;
            }
            if (Count > 1 && ds is SQLFromObject && ds.Alias == null && SyntaxProvider.IsColumnOfDBObject(this, ((SQLFromObject)ds).FromObj))
            {
                SQLDatabaseObject prefix = ((SQLFromObject)ds).FromObj;
                // RemoveFirstPrefix is called once per part of the table name, so a two-part owner
                // name removes two prefixes.
                for (int j = prefix.Count - 1; j >= 0; j--)
                {
                    RemoveFirstPrefix();
                }
                Datasource = ds;
                return;
            }
            int fieldIndex = SyntaxProvider.FindFieldInFieldList(this, ds.FieldList);
            if (fieldIndex != -1)
            {
               // A bare column name binds to the first source, in the scan order, whose field list
               // contains it; its parts are left unchanged.
               Datasource = ds;
                return;
            }
        }
    }

    public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
    {
        if (Datasource != null)
        {
            if (Datasource.Alias != null)
            {
                Datasource.Alias.BuildAliasName(Builder, Format);
                Builder.WriteSymbol(".");
            }
            else if (Datasource is SQLFromObject)
            {
                ((SQLFromObject)Datasource).FromObj.BuildQualifiedName(Builder, Format, Builder.QuoteIdentifiers);
                Builder.WriteSymbol(".");
            }
            // Parts are written from the highest index down, outermost first, with dots between
            // them, after the source prefix.
            for (int i = (Count - 1); i >= 0; i--)
            {
                this[i].BuildSQL(Builder, Format);
                if (i > 0)
                    Builder.WriteSymbol(".");
            }
        }
        else
            BuildQualifiedName(Builder, Format, Builder.QuoteIdentifiers);
        if (OuterJoin)
            Builder.WriteSymbol("(+)");
    }

}
