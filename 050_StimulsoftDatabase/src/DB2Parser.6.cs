using System;
using System.Data;

namespace Stimulsoft.Database;

/// <summary>
/// A DB2Parser class represents a parser for DB2.
/// </summary>
internal partial class DB2Parser : BaseParser
{
    #region Methods.Handlebars
    /// <summary>
    /// Each WayCalc method walks the same rule sequence as its parse method and adds to ends the
    /// tokens that may come next; the numbers passed to Expect are token ids.
    /// </summary>
    public void identifiersListWayCalc(WayPointList ends)
    {
        identifierWayCalc(ends);
        Iter5(ends);
    }

    public void orderByItemWayCalc(WayPointList ends)
    {
        expressionWayCalc(ends);
        Opt17(ends);
    }

    public void expressionWayCalc(WayPointList ends)
    {
        expressionAddWayCalc(ends);
    }

    public void subQueryExpressionWayCalc(WayPointList ends)
    {
        Alt9(ends);
    }

    /// <summary>
    /// The steps follow querySpecification: select, from, then the optional where, group by, having
    /// and fetch first parts, in that order.
    /// </summary>
    public void querySpecificationWayCalc(WayPointList ends)
    {
        selectClauseWayCalc(ends);
        fromClauseWayCalc(ends);
        Opt18(ends);
        Opt19(ends);
        Opt20(ends);
        Opt21(ends);
    }

    public void selectClauseWayCalc(WayPointList ends)
    {
        Expect(ends, 339);
        Alt10(ends);
        selectListWayCalc(ends);
    }

    public void fromClauseWayCalc(WayPointList ends)
    {
        Expect(ends, 166);
        Opt22(ends);
    }

    public void expressionLogicalWayCalc(WayPointList ends)
    {
        expressionAndWayCalc(ends);
        Iter6(ends);
    }

    public void groupByListWayCalc(WayPointList ends)
    {
        Expect(ends, 177);
        Expect(ends, 60);
        expressionWayCalc(ends);
        Iter7(ends);
    }

    public void fetchFirstClauseWayCalc(WayPointList ends)
    {
        Expect(ends, 159);
        Expect(ends, 521);
        Alt11(ends);
        Alt12(ends);
        Expect(ends, 466);
    }

    public void selectListWayCalc(WayPointList ends)
    {
        Opt23(ends);
    }

    public void selectItemWayCalc(WayPointList ends)
    {
        Alt13(ends);
    }

    public void aliasExpressionWayCalc(WayPointList ends)
    {
        Alt15(ends);
    }

    public void dbObjectWayCalc(WayPointList ends)
    {
        Opt25(ends);
        identifierWayCalc(ends);
    }

    public void tableSourceWayCalc(WayPointList ends)
    {
        subTableSourceWayCalc(ends);
        Iter9(ends);
    }

    public void subTableSourceWayCalc(WayPointList ends)
    {
        Alt16(ends);
    }

    public void joinedTableWayCalc(WayPointList ends)
    {
        Alt19(ends);
    }

    public void continueHandlerWayCalc(WayPointList ends)
    {
        Expect(ends, 317);
        Expect(ends, 101);
        Expect(ends, 380);
        specificConditionValueWayCalc(ends);
        Iter10(ends);
    }

    public void aliasObjectWayCalc(WayPointList ends)
    {
        Alt24(ends);
        identifierWayCalc(ends);
    }

    public void SQLfunctionWayCalc(WayPointList ends)
    {
        Alt25(ends);
    }

    public void tableSampleClauseWayCalc(WayPointList ends)
    {
        Expect(ends, 489);
        Alt26(ends);
        Expect(ends, 517);
        expressionWayCalc(ends);
        Expect(ends, 518);
        Opt37(ends);
    }

    public void specificConditionValueWayCalc(WayPointList ends)
    {
        Expect(ends, 525);
        Expect(ends, 482);
        Opt38(ends);
        stringLiteralWayCalc(ends);
        Opt39(ends);
    }

    public void stringLiteralWayCalc(WayPointList ends)
    {
        Expect(ends, 7);
    }

    public void tableSourceInnerWayCalc(WayPointList ends)
    {
        subTableSourceWayCalc(ends);
        joinedTableWayCalc(ends);
        Iter13(ends);
    }

    public void expressionsListWayCalc(WayPointList ends)
    {
        expressionWayCalc(ends);
        Iter14(ends);
    }

    public void expressionAndWayCalc(WayPointList ends)
    {
        expressionNotWayCalc(ends);
        Iter15(ends);
    }

    public void expressionNotWayCalc(WayPointList ends)
    {
        Alt27(ends);
    }

    public void expressionLogicalTermWayCalc(WayPointList ends)
    {
        Alt28(ends);
    }

    public void comparisonOperatorWayCalc(WayPointList ends)
    {
        Alt34(ends);
    }

    public void expressionCompWithSetWayCalc(WayPointList ends)
    {
        Alt35(ends);
        Expect(ends, 517);
        subSelectStatementWayCalc(ends);
        Expect(ends, 518);
    }

    public void expressionAddWayCalc(WayPointList ends)
    {
        expressionFactorWayCalc(ends);
        Iter16(ends);
    }

    public void expressionFactorWayCalc(WayPointList ends)
    {
        expressionUnaryWayCalc(ends);
        Iter17(ends);
    }

    public void expressionUnaryWayCalc(WayPointList ends)
    {
        Alt38(ends);
    }

    public void expressionTermWayCalc(WayPointList ends)
    {
        Alt40(ends);
    }

    public void constantWayCalc(WayPointList ends)
    {
        Alt42(ends);
    }

    public void SQLAggregateFunctionWayCalc(WayPointList ends)
    {
        Alt43(ends);
    }

    public void caseFunctionWayCalc(WayPointList ends)
    {
        Expect(ends, 67);
        Alt48(ends);
        Opt46(ends);
        Expect(ends, 142);
    }

    public void castFunctionWayCalc(WayPointList ends)
    {
        Expect(ends, 68);
        Expect(ends, 517);
        expressionWayCalc(ends);
        Expect(ends, 45);
        SQLTypeWayCalc(ends);
        Expect(ends, 518);
    }

    public void SQLTypeUserWayCalc(WayPointList ends)
    {
        qualifiedNameWayCalc(ends);
    }

    public void qualifiedNameWayCalc(WayPointList ends)
    {
        Iter20(ends);
        identifierWayCalc(ends);
    }

    public void SQLTypeWayCalc(WayPointList ends)
    {
        Alt49(ends);
    }

    public void startFieldWayCalc(WayPointList ends)
    {
        nonSecondDatetimeFieldWayCalc(ends);
        Opt56(ends);
    }

    public void endFieldWayCalc(WayPointList ends)
    {
        Alt57(ends);
    }

    public void singleDatetimeFieldWayCalc(WayPointList ends)
    {
        Alt58(ends);
    }

    public void nonSecondDatetimeFieldWayCalc(WayPointList ends)
    {
        Alt59(ends);
    }

    public void keywordAsIdentifierWayCalc(WayPointList ends)
    {
        Alt60(ends);
    }

    #endregion
    #region Methods
    /// <summary>
    /// Parses the text using this parser.
    /// </summary>
    public void DB2()
    {
        SQLSelectStatement stmt;
        selectStatement(out stmt);

        // Confirmation of completion of decoding.
        if (GetWayNode().Data == (int)S.EOFSYM)
        {
            Get();
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;select statement&gt;</c> equal <c>[ <c>&lt;with clause&gt;</c> ] <c>&lt;query expression&gt;</c> [ <c>&lt;order by clause&gt;</c> ] [ <c>&lt;for clause&gt;</c> ] [ <c>&lt;optimize for clause&gt;</c> ] [ <c>&lt;isolation clause&gt;</c> ] COMMIT</c>(DB2).
    /// </summary>
    /// <param name="stmt">(living element) specify all SELECT statements.</param>
    public void selectStatement(out SQLSelectStatement stmt)
    {
        stmt = new SQLSelectStatement(sp);
        // DB2-only clauses (FOR, OPTIMIZE FOR, isolation) go on the extender, not on the statement
        // itself.
        var ext = (DB2SQLSelectStatementExtender)stmt.Extender;

        // <with clause>
        if (GetWayNode().Data == (int)S.WITHSYM)
        {
            withClause(out stmt.WithClause);
        }
        
        // <query expression>
        queryExpression(stmt);

        // <order by clause>
        if (GetWayNode().Data == (int)S.ORDERSYM)
        {
            orderByClause(out stmt.OrderBy);
        }

        // <for clause>
        if (GetWayNode().Data == (int)S.FORSYM)
        {
            switch (GetWayNode().Data)
            {
                case (int)S.UPDATESYM:
                    forUpdateClause(out ext.ForClause);
                    break;
                case (int)S.READSYM:
                    forReadOnlyClause(out ext.ForClause);
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }

        // <optimize for clause>
        if (GetWayNode().Data == (int)S.OPTIMIZESYM)
        {
            optimizeForClause(out ext.OptimizeForClause);
        }

        // <isolation clause>
        if (GetWayNode().Data == (int)S.WITHSYM)
        {
            isolationClause(out ext.IsolationClause);
        }

        // DB2
        if (GetWayNode().Data == (int)S.COMMITSYM)
        {
            Get();
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;with clause&gt;</c> equal <c>WITH &lt;with expression list&gt;</c>.
    /// </summary>
    /// <param name="wc">(living element) specify WITH operator.</param>
    public void withClause(out SQLWithClause wc)
    {
        wc = new SQLWithClause(sp);

        // WITH, tested in selectStatement
        Get();

        // A WITH clause holds at least one item. Items are separated by commas and kept in source
        // order.
        SQLWithClauseItem item;
        withClauseItem(out item);
        wc.Add(item);
        
        while (GetWayNode().Data == (int)S.COMMASYM)
        {
            Get();
            withClauseItem(out item);
            wc.Add(item);
        }
    }

    /// <summary>
    /// Parses the text
    /// <c>
    /// &lt;query expression&gt; =
    ///    <c>|   &lt;query expression&gt; &lt;union operator&gt; &lt;query expression&gt;</c>
    ///    <c>|   &lt;query expression&gt; &lt;except operator&gt; &lt;query expression&gt;</c>
    ///    <c>|   &lt;query expression&gt; &lt;intercept operator&gt; &lt;query expression&gt;</c>
    ///    <c>|   &lt;subquery expression &gt;</c>. 
    /// </c>
    /// </summary>
    /// <param name="QueryExpressions">(inherited element) reference to a list to be added.</param>
    public void queryExpression(SQLSubQueryExpressions QueryExpressions)
    {
        SQLSubQueryExpression expr;
        
        // <query expression>
        subQueryExpression(out expr);
        // A null result is skipped, so the list holds only parsed operands.
        if (expr != null)
        {
            QueryExpressions.Add(expr);
        }

        while (GetWayNode().Data == (int)S.UNIONSYM || GetWayNode().Data == (int)S.EXCEPTSYM || GetWayNode().Data == (int)S.INTERSECTSYM) //  <union operator> | <except operator> | <intercept operator>
        {
            switch (GetWayNode().Data)
            {
                case (int)S.UNIONSYM:
                    Get();
                    break;
                case (int)S.EXCEPTSYM:
                    Get();
                    break;
                case (int)S.INTERSECTSYM:
                    Get();
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
            // t is the token just consumed, so the operator is kept as written (UNION, EXCEPT or
            // INTERSECT).
            var oper = t.val;
            bool all = false;
            if (GetWayNode().Data == (int)S.ALLSYM)
            {
                Get();
                all = true;
            }
            subQueryExpression(out expr);
            // The operator and the ALL flag are stored on the right operand. The first operand
            // never gets them, so "A UNION ALL B" marks only B.
            if (expr != null)
            {
                QueryExpressions.Add(expr);
                expr.UnionOperator = oper;
                expr.All = all;
            }
        } // <union operator> | <except operator> | <intercept operator>
    }

    /// <summary>
    /// Parses the text <c>&lt;order by clause&gt;</c> equal <c>ORDER BY &lt;order by list&gt;</c>.
    /// </summary>
    /// <param name="ob">(living element) specify ORDER BY operator.</param>
    public void orderByClause(out SQLOrderByClause ob)
    {
        // ORDER and BY are consumed without checking, since the caller saw ORDER.
        ob = new SQLOrderByClause(sp);
        // ORDER, tested in selectStatement
        Get();
        // BY
        Get();
        SQLOrderByItem item;
        orderByItem(out item);
        ob.Add(item); // <order by list>.
        
        while (GetWayNode().Data == (int)S.COMMASYM)
        {
            Get();
            orderByItem(out item);
            ob.Add(item);
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;for clause&gt;</c> equal <c>FOR UPDATE OF &lt;column list&gt;</c>.
    /// </summary>
    /// <param name="u">(living element) specify UPDATE OF operator.</param>
    public void forUpdateClause(out AstNode u)
    {
        // FOR UPDATE without OF leaves the column list empty.
        u = new DB2SQLForUpdateClause(sp);
        // FOR, tested in selectStatement
        Get();
        // UPDATE
        Get();

        if (GetWayNode().Data == (int)S.OFSYM)
        {
            // OF
            Get();

            // <column>
            SQLObjectColumn item;
            dbColumn(out item);
            ((DB2SQLForUpdateClause)u).Add(item);

            while (GetWayNode().Data == (int)S.COMMASYM) // <column list>.
            {
                Get();
                dbColumn(out item);
                ((DB2SQLForUpdateClause)u).Add(item);
            }
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;for clause&gt;</c> equal <c>FOR READ ONLY</c> | FOR FETCH ONLY.
    /// </summary>
    /// <param name="r">(living element) specify READ ONLY or FECH ONLY operator.</param>
    public void forReadOnlyClause(out AstNode r)
    {
        // FOR, tested in selectStatement
        Get();
        // FOR READ ONLY and FOR FETCH ONLY give different node types. ONLY is consumed after
        // either one.
        switch (GetWayNode().Data)
        {
            case (int)S.READSYM:
                Get();
                r = new DB2SQLForReadOnlyClause(sp);
                break;
            case (int)S.FETCHSYM:
                Get();
                r = new DB2SQLForFetchOnlyClause(sp);
                break;
            default:
                throw new Exception("Inadmissible value.");
        }

        // ONLY
        Get();
    }

    /// <summary>
    /// Parses the text <c>&lt;optimize for clause&gt;</c> = <c>OPTIMIZE FOR &lt;unsigned integer&gt; ROW</c>|<c>OPTIMIZE FOR &lt;unsigned integer&gt; ROWS</c>.
    /// </summary>
    /// <param name="o">(living element) specify OPTIMIZE FOR operator.</param>
    public void optimizeForClause(out DB2SQLOptimizeForClause o)
    {
        // OPTIMIZE, tested in selectStatement
        Get();
        // FOR
        Get();
        // <unsigned integer>
        Get();

        // Count takes the text of the integer token just consumed, so for OPTIMIZE FOR 20 ROWS it
        // is "20".
        o = new DB2SQLOptimizeForClause(sp) { Count = new AstTokenNumber(sp, t.val) };

        // ROW and ROWS are both accepted and are not recorded.
        switch (GetWayNode().Data)
        {
            case (int)S.ROWSYM:
                Get();
                break;
            case (int)S.ROWSSYM:
                Get();
                break;
            default:
                throw new Exception("Inadmissible value.");
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;isolation clause&gt;</c> equal 
    ///         <c>WITH RR</c> |
    ///         <c>WITH RS</c> |
    ///         <c>WITH CS</c> |
    ///         <c>WITH UR</c> | 
    ///         <c>WITH RR USE AND KEEP SHARE LOCKS</c> |
    ///         <c>WITH RR USE AND KEEP UPDATE LOCKS</c> |
    ///         <c>WITH RR USE AND KEEP EXCLUSIVE LOCKS</c> | 
    ///         <c>WITH RS USE AND KEEP SHARE LOCKS</c> | 
    ///         <c>WITH RS USE AND KEEP UPDATE LOCKS</c> | 
    ///         <c>WITH RS USE AND KEEP EXCLUSIVE LOCKS</c> | 
    ///         <c>WITH CS USE AND KEEP SHARE LOCKS</c> | 
    ///         <c>WITH CS USE AND KEEP UPDATE LOCKS</c> | 
    ///         <c>WITH CS USE AND KEEP EXCLUSIVE LOCKS</c>.
    /// </summary>
    /// <param name="ic">(living element) specify WITH operator.</param>
    public void isolationClause(out DB2SQLIsolationClause ic)
    {
        ic = new DB2SQLIsolationClause(sp);
        // WITH, tested in selectStatement
        Get();
        // Only RR, RS, CS and UR are accepted here; any other token throws.
        var n = GetWayNode().Data;
        switch (n)
        {
            case (int)S.RRSYM:
                Get();
                ic.IsolationType = new AstTokenKeyword(sp, "RR");
                break;
            case (int)S.RSSYM:
                Get();
                ic.IsolationType = new AstTokenKeyword(sp, "RS");
                break;
            case (int)S.CSSYM:
                Get();
                ic.IsolationType = new AstTokenKeyword(sp, "CS");
                break;
            case (int)S.URSYM:
                Get();
                ic.IsolationType = new AstTokenKeyword(sp, "UR");
                break;
            default:
                throw new Exception("Inadmissible value.");
        }
        
        // A null LockType means the clause had no USE AND KEEP part.
        ic.LockType = null;

        if (GetWayNode().Data == (int)S.USESYM)
        {
            // USE
            Get();
            // AND
            Get();
            // KEEP
            Get();
            // USE, AND and KEEP are consumed without checking. The lock kind then has to be SHARE,
            // UPDATE or EXCLUSIVE.
            switch (GetWayNode().Data)
            {
                case (int)S.SHARESYM:
                    Get();
                    ic.LockType = new AstTokenKeyword(sp, "Share");
                    break;
                case (int)S.UPDATESYM:
                    Get();
                    ic.LockType = new AstTokenKeyword(sp, "Update");
                    break;
                case (int)S.EXCLUSIVESYM:
                    Get();
                    ic.LockType = new AstTokenKeyword(sp, "Exclusive");
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }

            // LOCKS
            Get();
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;column&gt;</c> equal <c>&lt;database name&gt;</c>.<c>&lt;schema name&gt;</c>.<c>&lt;table name&gt;</c>.<c>&lt;column name&gt;</c>|
    ///          <c>&lt;schema name&gt;</c>.<c>&lt;table name&gt;</c>.<c>&lt;column name&gt;</c> |
    ///          <c>&lt;table name&gt;</c>.<c>&lt;column name&gt;</c> |
    ///          <c>&lt;column name&gt;</c>.
    /// </summary>
    /// <param name="c">(living element) specify column and its name.</param>
    public void dbColumn(out SQLObjectColumn c)
    {
        // Each name part is inserted at index 0, so the list holds the parts in the reverse of
        // reading order. The last read part comes first.
        c = new SQLObjectColumn(sp);
        AstTokenIdentifier id;

        // <database name> "." <schema name> "." <table name> "." <column name>
        if (GetWayNode().Data == (int)S.DOTSYM)
        {
            if (GetWayNode().Data == (int)S.DOTSYM)
            {
                if (GetWayNode().Data == (int)S.DOTSYM)
                {
                    if (GetWayNode().Data == (int)S.DOTSYM)
                    {
                        identifier(out id);
                        c.Insert(0, id);
                        Get();
                    }
                    identifier(out id);
                    c.Insert(0, id);
                    Get();
                }
                identifier(out id);
                c.Insert(0, id);
                Get();
            }
            identifier(out id);
            c.Insert(0, id);
            Get();
        }

        identifier(out id);
        c.Insert(0, id);
    }

    /// <summary>
    /// Parses the text subquery, which is used in the construction of UNION 
    /// clause statement (4). Subquery is used to determine the order in which 
    /// the BY clause clause returns.
    /// </summary>
    /// <param name="stmt">Subquery.</param>
    public void subSelectStatement(out SQLSubSelectStatement stmt)
    {
        // A subselect is a query expression that may carry its own ORDER BY.
        stmt = new SQLSubSelectStatement(sp);
        queryExpression(stmt);

        if (GetWayNode().Data == (int)S.ORDERSYM)
        {
            orderByClause(out stmt.OrderBy);
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;with list item&gt;</c>.
    /// </summary>
    /// <param name="wi">(link, input data) specifies namespace of the list item.</param>
    public void withClauseItem(out SQLWithClauseItem wi)
    {
        // The name comes first, then an optional column list in parentheses.
        wi = new SQLWithClauseItem(sp);
        identifier(out wi.Name);

        if (GetWayNode().Data == (int)S.LPARSYM)
        {
            Get();
            identifiersList(out wi.ColumnNamesList);
            Get();
        }

        // Two tokens are consumed before the subquery and one after it, without checking what they
        // are.
        Get();
        Get();
        subSelectStatement(out wi.SubQuery);
        Get();
    }

    /// <summary>
    /// Parses the text <paramref name="id">id</paramref> equal <c>&lt;identifier&gt;</c>|<c>&lt;string literal&gt;</c>|<c>&lt;keyword as identifier&gt;</c>.
    /// </summary>
    /// <param name="id">(living element) specify possible identifiers.</param>
    public void identifier(out AstTokenIdentifier id)
    {
        switch (GetWayNode().Data)
        {
            case (int)S.IDENTSYM:
                Get();
                id = new AstTokenIdentifier(sp, t.val);
                break;
            case (int)S.STRINGSYM:
                Get();
                // The first and last characters (the quotes) are dropped, so 'abc' becomes the
                // identifier abc. The true flag marks it as quoted.
                id = new AstTokenIdentifier(sp, t.val.Substring(1, t.val.Length - 2), true);
                break;
            default:
                // Keywords that may stand as names are accepted as identifiers with their own
                // text. Any other token throws.
                if (GetWayNode().Data.isKeywordAsIdentifier())
                {
                    keywordAsIdentifier();
                    id = new AstTokenIdentifier(sp, t.val);
                }
                else
                {
                    throw new Exception("Inadmissible value.");
                }
                break;
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;identifier list&gt;</c>.
    /// </summary>
    /// <param name="il">(living element) specify identifiers.</param>
    public void identifiersList(out AstIdentifierList il)
    {
        // The list always has at least one identifier and stays in source order.
        il = new AstIdentifierList(sp);
        AstTokenIdentifier id;
        identifier(out id);
        il.Add(id); // <identifier list>.
        
        while (GetWayNode().Data == (int)S.COMMASYM)
        {
            Get();
            identifier(out id);
            il.Add(id);
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;order by item&gt;</c> equal <c>&lt;expression&gt;</c> | <c>ASC</c> | <c>&lt;expression&gt;</c> | <c>DESC</c>.
    /// </summary>
    /// <param name="obi">(living element) specify type of sorting.</param>
    public void orderByItem(out SQLOrderByItem obi)
    {
        obi = new SQLOrderByItem(sp);
        expression(out obi.Expression);
        
        // ASC is consumed without changing Sort, so only DESC is recorded.
        if (GetWayNode().Data == (int)S.ASCSYM)
        {
            Get();
        }
        else if (GetWayNode().Data == (int)S.DESCSYM)
        {
            Get();
            obi.Sort = SQLOrderByOrders.Desc;
        }
    }

    /// <summary>
    /// Calculates the expression.
    /// </summary>
    /// <param name="ei">(living element) specifies the calculation result.</param>
    public void expression(out SQLExpressionItem ei)
    {
        expressionAdd(out ei);
    }

    /// <summary>
    /// Parses the text <c>&lt;query expression&gt;</c>.
    /// </summary>
    /// <param name="subExpr">(inherited element, input data) specify the subQuery expression.</param>
    public void subQueryExpression(out SQLSubQueryExpression subExpr)
    {
        // Starts as null so that every path assigns the out value.
        subExpr = null;
        switch (GetWayNode().Data)
        {
            case (int)S.SELECTSYM:
                querySpecification(out subExpr);
                break;
            case (int)S.LPARSYM:
                // '(' <query expression> ')'
                Get();
                // A parenthesized query becomes a nested SQLSubQueryExpressions. Its set operators
                // stay inside it, and the closing ')' is consumed at the end.
                subExpr = new SQLSubQueryExpressions(sp);
                queryExpression((SQLSubQueryExpressions)subExpr);
                Get();
                break;
            default:
                throw new Exception("Inadmissible value.");
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;query specification&gt;</c> equal
    ///     <c>&lt;select clause&gt;</c>
    ///     <c>&lt;from clause&gt;</c>
    ///     [ <c>&lt;where clause&gt;</c> ]
    ///     [ <c>&lt;group by clause&gt;</c> ]
    ///     [ <c>&lt;having clause&gt;</c> ]
    ///     [ <c>&lt;fetch first clause&gt;</c> ].
    /// </summary>
    /// <param name="subExpr">(inherited element, input data) specify the subQuery expression.</param>
    public void querySpecification(out SQLSubQueryExpression subExpr)
    {
        subExpr = new SQLSubQuerySelectExpression(sp);
        // FETCH FIRST is stored on the DB2 extender of this select expression.
        var ext = (DB2SubQuerySelectExpressionExtender)subExpr.Extender;
        
        // <select clause>
        selectClause((SQLSubQuerySelectExpression)subExpr);
        
        // <from clause>
        fromClause(out ((SQLSubQuerySelectExpression)subExpr).From);

        // [ <where clause> ]
        if (GetWayNode().Data == (int)S.WHERESYM) //  <where clause> ::= "WHERE" <search condition>
        {
            // WHERE
            Get();
            expressionLogical(out ((SQLSubQuerySelectExpression)subExpr).Where);
        }

        // [ <group by clause> ]
        if (GetWayNode().Data == (int)S.GROUPSYM)
        {
            groupByList(out ((SQLSubQuerySelectExpression)subExpr).GroupBy);
        }

        // [ <having clause> ]
        if (GetWayNode().Data == (int)S.HAVINGSYM)
        {
            // HAVING - <having clause> ::= "HAVING" <search condition>
            Get();
            expressionLogical(out ((SQLSubQuerySelectExpression)subExpr).Having);
        }

        // [ <fetch first clause> ]
        if (GetWayNode().Data == (int)S.FETCHSYM)
        {
            fetchFirstClause(out ext.FetchFirst);
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;select clause&gt;</c> = <c>SELECT [ DISTINCT | ALL ] &lt;select list&gt;</c> .
    /// </summary>
    /// <param name="subExpr">(inherited element, input data) specifies the conditions of execution.</param>
    public void selectClause(SQLSubQuerySelectExpression subExpr)
    {
        // SELECT, tested in querySpecification
        Get();
        // An identifier after SELECT means no DISTINCT or ALL, so SelectMode stays null. ALL and
        // DISTINCT are consumed and recorded, and any other token also leaves SelectMode null.
        switch (GetWayNode().Data)
        {
            case (int)S.IDENTSYM:
                subExpr.SelectMode = null;
                break;
            case (int)S.ALLSYM:
                Get();
                subExpr.SelectMode = new SQLSubQuerySelectModeAll(sp);
                break;
            case (int)S.DISTINCTSYM:
                Get();
                subExpr.SelectMode = new SQLSubQuerySelectModeDistinct(sp);
                break;
            default:
                subExpr.SelectMode = null;
                break;
        }

        selectList(out subExpr.SelectItems);
    }

    /// <summary>
    /// Parses the text <c>&lt;from clause&gt;</c>.
    /// </summary>
    /// <param name="fc">(living element) specify the expression 'from'.</param>
    public void fromClause(out SQLFromClause fc)
    {
        // FROM is consumed unconditionally.
        fc = new SQLFromClause(sp);

        // FROM - <from clause> ::= "FROM" <from list>
        Get();
        // The source list is parsed only when the next token can start one; otherwise the FROM
        // clause is left empty.
        if (GetWayNode().Data == (int)S.IDENTSYM ||GetWayNode().Data == (int)S.STRINGSYM || GetWayNode().Data.isKeywordAsIdentifier() || GetWayNode().Data == (int)S.LPARSYM)
        {
            tableSource(fc);
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;search condition&gt;</c>.
    /// </summary>
    /// <param name="ei">(living element) specifies the calculation result.</param>
    public void expressionLogical(out SQLExpressionItem ei)
    {
        // The OR node is created on the first OR only. A single term is returned as is, and "a OR
        // b OR c" gives one node with three children.
        SQLExpressionOr exprItem = null;
        expressionAnd(out ei);

        while (GetWayNode().Data == (int)S.ORSYM)
        {
            Get();
            if (exprItem == null)
            {
                exprItem = new SQLExpressionOr(sp);
                exprItem.Add(ei);
            }
            expressionAnd(out ei);
            exprItem.Add(ei);
        }
        if (exprItem != null)
        {
            ei = exprItem;
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;group by clause&gt;</c> = <c>GROUP BY &lt;expression|N&gt;</c>.
    /// </summary>
    /// <param name="gbc">(living element) specify GROUP BY operator.</param>
    public void groupByList(out SQLGroupByList gbc)
    {
        // GROUP and BY are consumed without checking. At least one expression follows.
        gbc = new SQLGroupByList(sp);
        // GROUP, tested in querySpecification.
        Get();
        // BY
        Get();

        SQLExpressionItem item;
        expression(out item);
        gbc.Add(item);

        while (GetWayNode().Data == (int)S.COMMASYM)
        {
            Get();
            expression(out item);
            gbc.Add(item);
        }
    }

    /// <summary>
    /// Calculates the level FETCH FIRST clause operations.
    /// </summary>
    /// <param name="fetchFirst">(living element) specifies the calculation result.</param>
    public void fetchFirstClause(out SQLFetchFirst fetchFirst)
    {
        fetchFirst = new SQLFetchFirst(sp);
        // FETCH, tested in querySpecification
        Get();
        // FIRST
        Get();
        

        // The row count is optional. FETCH FIRST ROW ONLY leaves Count null, and FETCH FIRST 10
        // ROWS ONLY gives "10".
        switch (GetWayNode().Data)
        {
            case (int)S.ROWSYM:
            case (int)S.ROWSSYM:
                fetchFirst.Count = null;
                break;
            case (int)S.NUMBERSYM:
                Get();
                fetchFirst.Count = new AstTokenNumber(sp, t.val);
                break;
            default:
                throw new Exception("Inadmissible value.");
        }


        // ROW and ROWS are both accepted. ONLY is then consumed without checking.
        switch (GetWayNode().Data)
        {
            case (int)S.ROWSYM:
                Get();
                break;
            case (int)S.ROWSSYM:
                Get();
                break;
            default:
                throw new Exception("Inadmissible value.");
        }
        // ONLY
        Get();
    }

    /// <summary>
    /// Parses the text <c>&lt;select list&gt;</c> equal <c>&lt;expression&gt;</c> | <c>&lt;columns&gt;</c>|<c>&lt;select expression&gt;</c> | <c>&lt;select expression&gt;</c>.
    /// </summary>
    /// <param name="selectList">(living element) specify a set of areas for selection.</param>
    public void selectList(out SQLSelectItems selectList)
    {
        selectList = new SQLSelectItems(sp);

        // The list is filled only when the first token can start an item; otherwise it stays
        // empty.
        if (GetWayNode().Data == (int)S.IDENTSYM ||GetWayNode().Data == (int)S.STRINGSYM || GetWayNode().Data.isKeywordAsIdentifier() || GetWayNode().Data == (int)S.ASTERISKSYM)
        {
            SQLSelectItem item;
            selectItem(out item);
            selectList.Add(item);

            while (GetWayNode().Data == (int)S.COMMASYM)
            {
                Get();
                selectItem(out item);
                selectList.Add(item);
            }
        }
    }

    /// <summary>
    /// Parses the text the element of select list.
    /// </summary>
    /// <param name="si">(living element, output data) specifies a selection result.</param>
    public void selectItem(out SQLSelectItem si)
    {
        si = null;

        switch (GetWayNode().Data)
        {
            case (int)S.ASTERISKSYM:
                Get();
                si = new SQLSelectItemAllColumns(sp);
                break;
            case (int)S.EQUALSYM:
                // In this branch the alias is parsed first, the next token is consumed, and then
                // the expression is parsed.
                var e = new SQLAliasEqualsExpression(sp);
                aliasExpression(e);
                Get();

                si = new SQLSelectItemExpression(sp);
                expression(out ((SQLSelectItemExpression)si).Expression);
                ((SQLSelectItemExpression)si).Alias = e;
                break;
            case (int)S.DOTSYM:
                si = new SQLSelectItemAllTableColumns(sp);
                dbObject(out ((SQLSelectItemAllTableColumns)si).DatabaseObject);
                Get();
                break;
            default:
                {
                    si = new SQLSelectItemExpression(sp);
                    expression(out ((SQLSelectItemExpression)si).Expression);
                    
                    // An alias may follow with or without AS. AS yields an AsAlias node, and a
                    // bare name yields a plain alias.
                    if (GetWayNode().Data == (int)S.IDENTSYM ||GetWayNode().Data == (int)S.STRINGSYM || GetWayNode().Data.isKeywordAsIdentifier() || GetWayNode().Data == (int)S.ASSYM)
                    {
                        SQLAliasExpression alias = null;

                        switch (GetWayNode().Data)
                        {
                            case (int)S.ASSYM:
                                Get();
                                alias = new SQLAliasExpressionAsAlias(sp);
                                break;
                            case (int)S.STRINGSYM:
                            case (int)S.IDENTSYM:
                                alias = new SQLAliasExpressionAlias(sp);
                                break;
                            default:
                                throw new Exception("Inadmissible value.");
                        }

                        aliasExpression(alias);
                        ((SQLSelectItemExpression)si).Alias = alias;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;alias expression&gt;</c>.
    /// </summary>
    /// <param name="a">(living element) specifies the pseudonym of the identifier.</param>
    public void aliasExpression(SQLAliasExpression a)
    {
        // CURRENT is also accepted as an alias name here.
        switch (GetWayNode().Data)
        {
            case (int)S.IDENTSYM:
            case (int)S.CURRENTSYM:
                AstTokenIdentifier id;
                identifier(out id);
                a.Alias = id;
                break;
            case (int)S.STRINGSYM:
                AstTokenString s;
                // A string alias keeps its quotes, because stringLiteral stores the raw token
                // text.
                stringLiteral(out s);
                a.Alias = s;
                break;
            default:
                throw new Exception("Inadmissible value.");
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;database object&gt;.&lt;schema name&gt;.&lt;object name&gt;</c> |
    ///                 <c>&lt;schema name&gt;.&lt;object name&gt;</c> |
    ///                 <c>&lt;object name&gt;</c>.
    /// </summary>
    /// <param name="o">(living element, output data) specifies the object in the database.</param>
    public void dbObject(out SQLDatabaseObject o)
    {
        // Name parts are inserted at index 0, as in dbColumn.
        o = new SQLDatabaseObject(sp);
        AstTokenIdentifier id;

        if (GetWayNode().Data == (int)S.DOTSYM)
        {
            if (GetWayNode().Data == (int)S.DOTSYM)
            {
                if (GetWayNode().Data == (int)S.DOTSYM)
                {
                    identifier(out id);
                    o.Insert(0, id);
                    Get();
                }
                identifier(out id);
                o.Insert(0, id);
                Get();
            }
            identifier(out id);
            o.Insert(0, id);
            Get();
        }

        identifier(out id);
        o.Insert(0, id);
    }

    /// <summary>
    /// Parses the text <c>&lt;from expression&gt;</c>.
    /// </summary>
    /// <param name="fi">(living element, output data) SQL parameters of the request.</param>
    public void tableSource(SQLFromItem fi)
    {
        // The first source is added before any joins, so each join follows the source it joins to.
        SQLFromSource fs;

        subTableSource(out fs);
        fi.Add(fs);


        // Each join keyword starts another joined source. The loop ends at the first token that is
        // not a join keyword.
        while (GetWayNode().Data == (int)S.JOINSYM || GetWayNode().Data == (int)S.CROSSSYM || GetWayNode().Data == (int)S.INNERSYM || GetWayNode().Data == (int)S.LEFTSYM || GetWayNode().Data == (int)S.RIGHTSYM || GetWayNode().Data == (int)S.FULLSYM)
        {
            joinedTable(out fs);
            fi.Add(fs);
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;from expression&gt;</c> = 
    /// <c>&lt;from object&gt;</c> |
    /// <c>&lt;full select&gt;</c> |
    /// <c>&lt;table or view function&gt;</c> |
    /// <c>&lt;nested table expression&gt;</c>.
    /// </summary>
    /// <param name="fs">(living element, output data) SQL parameters of the request.</param>
    public void subTableSource(out SQLFromSource fs)
    {
        switch (GetWayNode().Data)
        {
            // A parenthesized source is parsed as a nested list, and the closing ')' is consumed
            // at the end.
            case (int)S.LPARSYM:
                fs = new SQLFromItem(sp);
                Get();
                tableSource((SQLFromItem)fs);
                Get();
                break;
            case (int)S.WITHSYM:
                fs = new SQLFromQuery(sp);
                var ext = (DB2SQLFromQueryExtender)fs.Extender;
                if (GetWayNode().Data == (int)S.LATERALSYM)
                {
                    switch (GetWayNode().Data)
                    {
                        case (int)S.LATERALSYM:
                            Get();
                            ext.Lateral = new AstTokenKeyword(sp, "Lateral");
                            break;
                        case (int)S.TABLESYM:
                            Get();
                            ext.Lateral = new AstTokenKeyword(sp, "Table");
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }

                    // A continue handler is read only after LATERAL or TABLE, and one more token
                    // is consumed after it.
                    if (GetWayNode().Data == (int)S.CONTINUESYM)
                    {
                        continueHandler(out ext.ContinueHandler);
                        Get();
                    }
                }
                // The tokens around the subselect are consumed without checking. The alias is
                // required after them.
                Get();
                subSelectStatement(out ((SQLFromQuery)fs).SubQuery);
                Get();
                aliasObject(out fs.Alias);
                break;
            case (int)S.OPENDQUOTE:
                // <table or view function>::= <OPENDQUOTE> <table or view function check> <specification of function argument with brackets> <AS> <new derived table or identifier in brackets>
                fs = new SQLFromFunction(sp);
                
                // <OPENDQUOTE>
                Get();
                // <Value of table function parameters>
                Get();
                // <specification of function argument with brackets>
                SQLfunction(out ((SQLFromFunction)fs).FromFunc);
                // <CLOSEDQUOTE>
                Get();
                // <new derived table or identifier in brackets>
                if (GetWayNode().Data == (int)S.IDENTSYM ||GetWayNode().Data == (int)S.STRINGSYM || GetWayNode().Data.isKeywordAsIdentifier() || GetWayNode().Data == (int)S.ASSYM)
                {
                    aliasObject(out fs.Alias);
                }
                break;
            case (int)S.ONLYSYM:
            case (int)S.OUTERSYM:
                fs = new SQLFromObject(sp);
                switch (GetWayNode().Data)
                {
                    case (int)S.ONLYSYM:
                        Get();
                        break;
                    case (int)S.OUTERSYM:
                        Get();
                        break;
                    default:
                        throw new Exception("Inadmissible value.");
                }
                Get();
                dbObject(out ((SQLFromObject)fs).FromObj);
                Get();
                if (GetWayNode().Data == (int)S.IDENTSYM ||GetWayNode().Data == (int)S.STRINGSYM || GetWayNode().Data.isKeywordAsIdentifier() || GetWayNode().Data == (int)S.ASSYM)
                {
                    aliasObject(out fs.Alias);
                }
                break;
            default:
                fs = new SQLFromObject(sp);
                var ext5 = (DB2SQLFromObjectExtender)fs.Extender;
                dbObject(out ((SQLFromObject)fs).FromObj);
                if (GetWayNode().Data == (int)S.IDENTSYM ||GetWayNode().Data == (int)S.STRINGSYM || GetWayNode().Data.isKeywordAsIdentifier() || GetWayNode().Data == (int)S.ASSYM)
                {
                    aliasObject(out fs.Alias);
                }
                // TABLESAMPLE is checked only after the alias, so it must follow the alias.
                if (GetWayNode().Data == (int)S.TABLESAMPLESYM)
                {
                    tableSampleClause(out ext5.TableSample);
                }
                break;
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;from expression with join&gt;</c> equal
    /// <c>&lt;from expression&gt;</c> |
    /// <c>&lt;from expression&gt;</c> CROSS JOIN <c>&lt;from expression&gt;</c> |
    /// <c>&lt;from expr-session&gt;</c> [ <c>&lt;join kind&gt;</c> ] JOIN <c>&lt;from expression&gt;</c> ON <c>&lt;logical expression&gt;</c>.
    /// </summary>
    /// <param name="js">(living element, output data) SQL parameters of the request.</param>
    public void joinedTable(out SQLFromSource js)
    {
        SQLJoinKind joinK;

        switch (GetWayNode().Data)
        {
            case (int)S.JOINSYM:
                Get();
                subTableSource(out js);
                // A plain JOIN has no kind, so JoinKind is null.
                js.JoinKind = null;
                break;
            case (int)S.CROSSSYM:
                Get();
                // CROSS and then JOIN are both consumed before the source.
                Get();

                subTableSource(out js);
                js.JoinKind = new SQLJoinKindCross(sp);
                break;
            case (int)S.INNERSYM:
            case (int)S.LEFTSYM:
            case (int)S.RIGHTSYM:
            case (int)S.FULLSYM:
                joinK = null;
                switch (GetWayNode().Data)
                {
                    case (int)S.LEFTSYM:
                    case (int)S.RIGHTSYM:
                    case (int)S.FULLSYM:
                        switch (GetWayNode().Data)
                        {
                            case (int)S.INNERSYM:
                                Get();

                                joinK = new SQLJoinKindInner(sp);
                                break;
                            case (int)S.LEFTSYM:
                            case (int)S.RIGHTSYM:
                            case (int)S.FULLSYM:
                                switch (GetWayNode().Data)
                                {
                                    case (int)S.LEFTSYM:
                                        Get();
                                        joinK = new SQLJoinKindLeft(sp);
                                        break;
                                    case (int)S.RIGHTSYM:
                                        Get();
                                        joinK = new SQLJoinKindRight(sp);
                                        break;
                                    case (int)S.FULLSYM:
                                        Get();
                                        joinK = new SQLJoinKindFull(sp);
                                        break;
                                    default:
                                        throw new Exception("Inadmissible value.");
                                }

                                if (GetWayNode().Data == (int)S.OUTERSYM)
                                {
                                    Get();
                                    ((SQLJoinKindOuter)joinK).Outer = true;
                                }
                                break;
                            default:
                                throw new Exception("Inadmissible value.");
                        }
                        break;
                    case (int)S.INNERSYM:
                        Get();
                        joinK = new SQLJoinKindInner(sp);
                        break;
                    default:
                        throw new Exception("Inadmissible value.");
                }

                // The JOIN keyword is consumed here.
                Get();
                switch (GetWayNode().Data)
                {
                    case (int)S.LPARSYM:
                        subTableSource(out js);
                        break;
                    default:
                        // Anything other than '(' is parsed as a nested source that holds at least
                        // one join.
                        js = new SQLFromItem(sp);
                        tableSourceInner((SQLFromItem)js);
                        break;
                }

                // The kind is set on the right-hand source. The token after it is consumed before
                // the ON condition is parsed.
                js.JoinKind = joinK;
                Get();
                expressionLogical(out js.JoinOn);
                break;
            default:
                throw new Exception("Inadmissible value.");
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;specific condition value&gt;</c> equal <c>FOR</c> 
    /// [<c>&lt;constant&gt;</c>.] <c>SPECIFIC</c> <c>SQLSTATE</c> [<c>VALUE</c>] <c>&lt;string literal&gt;</c> [<c>SQLCODE &lt;integer&gt;</c> [ <c>,&lt;integer&gt;</c>...]].
    /// </summary>
    /// <param name="nl">(living element) value of the condition.</param>
    public void continueHandler(out AstNodeWithList nl)
    {
        // RETURN, DATA and UNTIL are consumed unchecked and then written back as keywords, so the
        // node reproduces the clause text.
        nl = new AstNodeWithList(sp);
        // RETURN, tested in subTableSource
        Get();
        // DATA
        Get();
        // UNTIL
        Get();
        nl.AddKeyword("Return", false, 2);
        nl.AddSpace(2);
        nl.AddKeyword("Data", false, 2);
        nl.AddSpace(2);
        nl.AddKeyword("Until", false, 2);
        nl.AddSpace(2);

        AstNodeWithList item;
        specificConditionValue(out item);
        nl.Add(item);

        // Items are joined with ", " in the output, in source order.
        while (GetWayNode().Data == (int)S.COMMASYM)
        {
            Get();
            specificConditionValue(out item);
            nl.AddSymbol(",", false, 2);
            nl.AddSpace(2);
            nl.Add(item);
        }
    }

    /// <summary>
    /// Parses the text <c>&#0062;&lt;new derived table or identifier in brackets&gt;</c>.
    /// </summary>
    /// <param name="a">(living element) specifies the type of assignment.</param>
    public void aliasObject(out SQLAliasObjectAlias a)
    {
        // AS is optional. A bare string or identifier gives a plain alias, and any other token
        // throws.
        switch (GetWayNode().Data)
        {
            case (int)S.ASSYM:
                Get();
                a = new SQLAliasObjectAsAlias(sp);
                break;
            case (int)S.STRINGSYM:
            case (int)S.IDENTSYM:
                a = new SQLAliasObjectAlias(sp);
                break;
            default:
                throw new Exception("Inadmissible value.");
        }
        identifier(out a.Alias);
    }

    /// <summary>
    /// Parses the text <c>&lt;function&gt;</c> equal <c>&lt;database object&gt;</c> [ <c>&lt;functional parameters&gt;</c> ].
    /// </summary>
    /// <param name="func">(living element, output data) specifies the name and parameters of the operator being used.</param>
    public void SQLfunction(out SQLFunction func)
    {
        SQLExpressionItem exprItem;

        switch (GetWayNode().Data)
        {
            case (int)S.STRINGSYM:
            case (int)S.IDENTSYM:
                func = new SQLFunction(sp);
                dbObject(out func.FunctionName);
                Get();

                // Arguments are parsed only when the next token can start an expression; otherwise
                // the call has no arguments.
                if (GetWayNode().Data == (int)S.IDENTSYM || GetWayNode().Data == (int)S.STRINGSYM || GetWayNode().Data.isKeywordAsIdentifier() || GetWayNode().Data == (int)S.STRSYM || GetWayNode().Data == (int)S.NUMBERSYM || GetWayNode().Data == (int)S.NULLSYM || GetWayNode().Data == (int)S.MINUSSYM || GetWayNode().Data == (int)S.PLUSSYM || GetWayNode().Data == (int)S.QUESTIONSYM)
                {
                    expression(out exprItem);
                    func.Add(exprItem);
                    while (GetWayNode().Data == (int)S.COMMASYM)
                    {
                        Get();
                        expression(out exprItem);
                        func.Add(exprItem);
                    }
                }

                Get();
                break;
            // SUBSTR takes two arguments and an optional third, separated by commas.
            case (int)S.SUBSTRSYM:
                Get();
                Get();
                expression(out exprItem);
                func = new SQLFunctionSubString(sp);
                func.Add(exprItem);

                Get();
                expression(out exprItem);
                func.Add(exprItem);

                if (GetWayNode().Data == (int)S.COMMASYM)
                {
                    Get();
                    expression(out exprItem);
                    func.Add(exprItem);
                }
                // )
                Get();
                break;
            default:
                throw new Exception("Inadmissible value.");
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;table sample clause&gt;</c> = <c>TABLESAMPLE BERNOULLI|SYSTEM ( &lt;decimal value&gt; ) [ REPEATABLE ( &lt;integer value&gt; ) ]</c>.
    /// </summary>
    /// <param name="tl">(living element) specify TABLESAMPLE operator.</param>
    public void tableSampleClause(out AstNodeWithList tl)
    {
        tl = new AstNodeWithList(sp);

        // TABLESAMPLE, tested in subTableSource
        Get();
        tl.AddKeyword("TableSample", false, 2);
        tl.AddSpace(2);
        switch (GetWayNode().Data)
        {
            case (int)S.BERNOULLISYM:
                Get();
                tl.AddKeyword("Bernoulli", false, 2);
                tl.AddSpace(2);
                break;
            case (int)S.SYSTEMSYM:
                Get();
                tl.AddKeyword("System", false, 2);
                break;
            default:
                throw new Exception("Inadmissible value.");
        }

        // (
        Get();
        SQLExpressionItem exprItem;
        expression(out exprItem);
        // )
        Get();

        tl.AddSymbol("(", false, 2);
        tl.Add(exprItem);
        tl.AddSymbol(")", false, 2);

        // REPEATABLE is optional and is written after the sample expression.
        if (GetWayNode().Data == (int)S.REPEATABLESYM)
        {
            // REPEATABLE
            Get();
            tl.AddSpace(2);
            tl.AddKeyword("Repeatable", false, 2);
            // (
            Get();
            expression(out exprItem);
            // )
            Get();

            tl.AddSymbol("(", false, 2);
            tl.Add(exprItem);
            tl.AddSymbol(")", false, 2);
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;specific condition value&gt;</c> equal <c>FEDERATED</c>.<c>SQLSTATE [VALUE] &lt;string literal&gt; [SQLCODE &lt;constant&gt; [, &lt;constant&gt;]]</c>.
    /// </summary>
    /// <param name="nl">(living element) value of the condition.</param>
    public void specificConditionValue(out AstNodeWithList nl)
    {
        nl = new AstNodeWithList(sp);

        // FEDERATED, tested in continueHandler
        Get();
        nl.AddKeyword("Federated", false, 2);
        nl.AddSpace(2);
        // SQLSTATE
        Get();
        nl.AddKeyword("SQLState", false, 2);
        nl.AddSpace(2);

        if (GetWayNode().Data == (int)S.VALUESYM)
        {
            Get();
            nl.AddKeyword("Value", false, 2);
            nl.AddSpace(2);
        }

        AstTokenString stringLit;
        stringLiteral(out stringLit);
        nl.Add(stringLit);
        nl.AddSpace(2);

        // The token after SQLCODE is consumed, and t.val is then that number, so "SQLCODE 100,
        // 200" adds 100 and 200.
        if (GetWayNode().Data == (int)S.SQLCODESYM)
        {
            Get();
            Get();
            nl.AddKeyword("SQLCode", false, 2);
            nl.AddSpace(2);
            nl.AddNumber(t.val, false, 2);

            while (GetWayNode().Data == (int)S.COMMASYM)
            {
                Get();
                Get();
                nl.AddSymbol(",", false, 2);
                nl.AddSpace(2);
                nl.AddNumber(t.val, false, 2);
            }
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;string literal&gt;</c> = '&lt;any character string&gt;'|
    ///               "&lt;any character string&gt;".
    /// </summary>
    /// <param name="sl">(living element, output data) meaningful string.</param>
    public void stringLiteral(out AstTokenString sl)
    {
        Get();
        // The raw token text is stored, quotes included, unlike identifier().
        sl = new AstTokenString(sp, t.val);
    }

    /// <summary>
    /// Parses the text <c>&lt;from expression in join&gt;</c>.
    /// </summary>
    /// <param name="fi">(living element, output data) SQL parameters of the request.</param>
    public void tableSourceInner(SQLFromItem fi)
    {
        SQLFromSource fs;

        // An inner source list always has one source followed by at least one join.
        subTableSource(out fs);
        fi.Add(fs);

        joinedTable(out fs);
        fi.Add(fs);

        while (GetWayNode().Data == (int)S.JOINSYM || GetWayNode().Data == (int)S.CROSSSYM || GetWayNode().Data == (int)S.INNERSYM || GetWayNode().Data == (int)S.LEFTSYM || GetWayNode().Data == (int)S.RIGHTSYM || GetWayNode().Data == (int)S.FULLSYM)
        {
            joinedTable(out fs);
            fi.Add(fs);
        }
    }

    /// <summary>
    /// Parses the text <c>&lt;expression list&gt;</c> equal <c>&lt;logical expression&gt;</c> | <c>&lt;logical expression&gt;</c>.
    /// </summary>
    /// <param name="el">(living element) specify the expression.</param>
    public void expressionsList(out SQLExpressionList el)
    {
        // The list always has at least one expression.
        el = new SQLExpressionList(sp);
        SQLExpressionItem ei;
        expression(out ei);
        el.Add(ei);

        while (GetWayNode().Data == (int)S.COMMASYM)
        {
            Get();
            expression(out ei);
            el.Add(ei);
        }
    }

    /// <summary>
    /// Calculates the expression.
    /// </summary>
    /// <param name="ei">(living element) specifies the calculation result.</param>
    public void expressionAnd(out SQLExpressionItem ei)
    {
        // This follows the same rule as OR: the AND node appears only once an AND is seen, so a
        // single term is returned unwrapped.
        SQLExpressionAnd exprItem = null;
        expressionNot(out ei);

        while (GetWayNode().Data == (int)S.ANDSYM)
        {
            Get();
            if (exprItem == null)
            {
                exprItem = new SQLExpressionAnd(sp);
                exprItem.Add(ei);
            }
            expressionNot(out ei);
            exprItem.Add(ei);
        }
        if (exprItem != null)
        {
            ei = exprItem;
        }
    }

    /// <summary>
    /// Calculates the expression.
    /// </summary>
    /// <param name="ei">(living element) specifies the calculation result.</param>
    public void expressionNot(out SQLExpressionItem ei)
    {
        switch (GetWayNode().Data)
        {
            // NOT recurses, so "NOT NOT x" gives two nested NOT nodes.
            case (int)S.NOTSYM:
                Get();
                expressionNot(out ei);
                ei = new SQLExpressionNot(sp, ei);
                break;
            default:
                expressionLogicalTerm(out ei);
                break;
        }
    }
    #endregion
}
