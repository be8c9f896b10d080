/*
 * Recursive-descent grammar rules that turn a SQL token stream into syntax-tree nodes for SELECT
 * queries, conditions and expressions. Each rule consumes tokens with Get() and chooses between
 * alternatives by the value of GetWayNode().Data, reading a fresh value for every choice. When
 * that value matches no alternative, the rule throws Exception("Inadmissible value."). Results
 * come back through out parameters, so callers usually pass a field of the node being filled.
 * Conditions descend through OR, AND, NOT and single predicates, and values through bitwise,
 * additive, multiplicative, unary and primary terms, so deeper rules bind tighter; the FOR and
 * OPTION rules only consume tokens and record nothing.
 */
using System;

namespace Stimulsoft.Database
{
    internal partial class MSSQLParser : BaseParser
    {
        /// <summary>
        /// Handles the FOR BROWSE and FOR XML forms purely by consuming tokens: no node is built
        /// and nothing is returned, so the clause leaves no trace in the tree.
        /// </summary>
        public void forClause()
        {
            // The clause's leading token is taken before the mode decision is read.
            Get();
            switch (GetWayNode().Data)
            {
                case 0:	//Browse
                    Get();
                    break;
                // The XML form requires one of AUTO, EXPLICIT or RAW before any of its optional
                // suffixes.
                case 1:	//XML
                    Get();
                    switch (GetWayNode().Data)
                    {
                        case 0:	//Auto
                            Get();
                            break;
                        case 1:	//Explicit
                            Get();
                            break;
                        case 2:	//Raw
                            Get();
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }
                    // The three optional suffixes are tested once each in a fixed order, so they
                    // are accepted only as XMLData, then Elements, then BinaryBase64; the first
                    // two take two tokens each and the last takes three.
                    if (GetWayNode().Data == 1)
                    { //XMLData
                        Get();
                        Get();
                    }
                    if (GetWayNode().Data == 1)
                    {	//Elements
                        Get();
                        Get();
                    }
                    if (GetWayNode().Data == 1)
                    {	//BinaryBase64
                        Get();
                        Get();
                        Get();
                        break;
                    }
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Takes two leading tokens, then one or more hints separated by one token each, then one
        /// closing token. For example, two hints give Get, Get, hint, Get, hint, Get.
        /// </summary>
        public void optionClause()
        {
            Get();
            Get();

            // At least one hint is required before the loop looks for separators.
            queryHint();
            while (GetWayNode().Data == 1)
            {
                Get();
                queryHint();
            }

            Get();
        }
        /// <summary>
        /// The statement node is created first so queryExpression can fill it in place. ORDER BY is
        /// accepted only after the whole query expression, which is why it is attached to the
        /// statement rather than to one SELECT.
        /// </summary>
        public void subSelectStatement(out SQLSubSelectStatement stmt)
        {
            stmt = new SQLSubSelectStatement(sp);
            queryExpression(stmt);
            if (GetWayNode().Data == 1)
            {	//Order by
                orderByClause(out stmt.OrderBy);
            }
        }
        /// <summary>
        /// Requires at least one identifier; each further one is preceded by a separator token that
        /// is consumed and not stored, so a, b, c yields a list of three.
        /// </summary>
        public void identifiersList(out AstIdentifierList il)
        {
            il = new AstIdentifierList(sp);

            AstTokenIdentifier ident;
            identifier(out ident);
            il.Add(ident);

            while (GetWayNode().Data == 1)
            {
                Get();
                identifier(out ident);
                il.Add(ident);
            }
        }
        /// <summary>
        /// A name is accepted in three forms: a plain token, a delimited token, or a keyword used
        /// as a name.
        /// </summary>
        public void identifier(out AstTokenIdentifier id)
        {
            switch (GetWayNode().Data)
            {
                case 0:	//IDENT
                    Get();
                    // A plain name is taken from t.val unchanged, right after Get().
                    id = new AstTokenIdentifier(sp, t.val);
                    break;
                case 1:	//staph
                    Get();
                    // The delimited form drops the first and last character of the token text, so
                    // [Order] becomes Order; only this branch passes true as the third constructor
                    // argument.
                    id = new AstTokenIdentifier(sp, t.val.Substring(1, t.val.Length - 2), true);
                    break;
                case 2:
                    // There is no Get() here: the name is read from t.val as keywordAsIdentifier
                    // leaves it.
                    keywordAsIdentifier();
                    id = new AstTokenIdentifier(sp, t.val);
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Parses one WITH item: a name, an optional column list inside its own pair of tokens,
        /// then AS and an opening token, the subquery, and a final Get() for the token that closes
        /// it.
        /// </summary>
        public void withClauseItem(out SQLWithClauseItem wi)
        {
            wi = new SQLWithClauseItem(sp);

            identifier(out wi.Name);
            if (GetWayNode().Data == 1)
            {	//ColumnList
                // The tokens on either side of the column list are consumed around identifiersList
                // and are not stored.
                Get();
                identifiersList(out wi.ColumnNamesList);
                Get();
            }
            Get();	//AS
            Get();	//'('

            subSelectStatement(out wi.SubQuery);

            Get();
        }
        /// <summary>
        /// Only DESC changes Sort; ASC, or no direction at all, leaves the value SQLOrderByItem was
        /// created with.
        /// </summary>
        public void orderByItem(out SQLOrderByItem obi)
        {
            obi = new SQLOrderByItem(sp);
            expression(out obi.Expression);

            // The presence test and the direction switch each read their own GetWayNode value,
            // which is how ASC can be case 0 inside a test for 1.
            if (GetWayNode().Data == 1)
            {
                switch (GetWayNode().Data)
                {
                    case 0:	//ASC
                        Get();
                        break;
                    case 1:	//DESC
                        Get();
                        obi.Sort = SQLOrderByOrders.Desc;
                        break;
                    default:
                        throw new Exception("Inadmissible value.");
                }
            }
        }
        /// <summary>
        /// Entry point for value expressions. Bitwise &amp; and | form the loosest-binding level.
        /// </summary>
        public void expression(out SQLExpressionItem ei)
        {
            expressionBitwise(out ei);
        }
        /// <summary>
        /// Accepts either a single SELECT specification or a query expression between two tokens
        /// that are consumed and not stored. The second form is typed as SQLSubQueryExpressions so
        /// queryExpression can fill it.
        /// </summary>
        public void subQueryExpression(out SQLSubQueryExpression subExpr)
        {
            subExpr = null;
            switch (GetWayNode().Data)
            {
                case 0:
                    querySpecification(out subExpr);
                    break;
                case 1:
                    Get();	//parBr
                    subExpr = new SQLSubQueryExpressions(sp);
                    queryExpression((SQLSubQueryExpressions)subExpr);
                    Get();	//parBr
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Builds the SELECT node, then checks for FROM, WHERE, GROUP BY and HAVING once each in
        /// that order, so clauses written in another order are not taken by this rule.
        /// </summary>
        public void querySpecification(out SQLSubQueryExpression subExpr)
        {
            subExpr = new SQLSubQuerySelectExpression(sp);
            selectClause((SQLSubQuerySelectExpression)subExpr);

            if (GetWayNode().Data == 1)
            {	//From...
                // Each optional clause writes into its own field of the select node through an out
                // argument; a clause that is absent leaves its field untouched.
                fromClause(out ((SQLSubQuerySelectExpression)subExpr).From);
            }

            if (GetWayNode().Data == 1)
            {	//Where
                // The WHERE keyword is consumed here, whereas groupByList consumes its own GROUP
                // BY tokens.
                Get();
                expressionLogical(out ((SQLSubQuerySelectExpression)subExpr).Where);
            }

            if (GetWayNode().Data == 1)
            {
                groupByList(out ((SQLSubQuerySelectExpression)subExpr).GroupBy);
            }

            if (GetWayNode().Data == 1)
            {	//Having
                Get();
                expressionLogical(out ((SQLSubQuerySelectExpression)subExpr).Having);
            }
        }
        public void selectClause(SQLSubQuerySelectExpression subExpr)
        {
            Get();	//(SELECT)

            switch (GetWayNode().Data)
            {
                // When there is no mode keyword, nothing is consumed but a default-mode node is
                // still created, so SelectMode is always set after this switch or an exception is
                // thrown.
                case 0:	//select mode
                    subExpr.SelectMode = new SQLSubQuerySelectModeDefault(sp);
                    break;
                case 1:	//ALL
                    Get();
                    subExpr.SelectMode = new SQLSubQuerySelectModeAll(sp);
                    break;
                case 2:	//DISTINCT
                    Get();
                    subExpr.SelectMode = new SQLSubQuerySelectModeDistinct(sp);
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }

            if (GetWayNode().Data == 1)
            {	//TOP ...
                Get();

                // TOP data is kept on the dialect extender. The cast throws InvalidCastException
                // if subExpr.Extender is of another type.
                var extender = (MSSQLSubQuerySelectExpressionExtender)subExpr.Extender;

                switch (GetWayNode().Data)
                {
                    // For TOP n, the number token's text becomes the row count, so TOP 10 stores
                    // 10.
                    case 0:	//num
                        Get();
                        extender.Top = new SQLSubQueryTopRows(sp);
                        ((SQLSubQueryTopRows)extender.Top).Count = new AstTokenNumber(sp, t.val);
                        break;
                    case 1:	//(num)
                        // Either of two token kinds supplies the percent count from t.val, and one
                        // further token is consumed after it.
                        extender.Top = new SQLSubQueryTopPercent(sp);
                        switch (GetWayNode().Data)
                        {
                            case 0:
                                Get();
                                break;
                            case 1:
                                Get();
                                break;
                            default:
                                throw new Exception("Inadmissible value.");
                        }
                        ((SQLSubQueryTopPercent)extender.Top).Count = new AstTokenNumber(sp, t.val);
                        Get();
                        break;
                    default:
                        throw new Exception("Inadmissible value.");
                }

                // WITH TIES takes two tokens and is recognised only after a TOP clause; it is set
                // on whichever Top node was created, rows or percent.
                if (GetWayNode().Data == 1)
                {	//WITH TIES
                    Get();
                    extender.Top.WithTies = new SQLSubQueryTopWithTies(sp);
                    Get();	//Ties
                }
            }

            // The select list is parsed last and may come back empty.
            selectList(out subExpr.SelectItems);
        }
        /// <summary>
        /// Consumes the clause's leading token. tableSource fills fc only when the next decision is
        /// 1; otherwise the clause node stays empty.
        /// </summary>
        public void fromClause(out SQLFromClause fc)
        {
            fc = new SQLFromClause(sp);
            Get();
            if (GetWayNode().Data == 1)
                tableSource(fc);
        }
        /// <summary>
        /// Collects OR operands into one flat node instead of nesting them: a OR b OR c becomes a
        /// single SQLExpressionOr holding a, b and c. With no OR, the AND-level result is returned
        /// unwrapped.
        /// </summary>
        public void expressionLogical(out SQLExpressionItem ei)
        {
            SQLExpressionOr eiOr = null;

            expressionAnd(out ei);

            while (GetWayNode().Data == 1)
            {
                Get();	//or

                // The OR node is created on the first OR, so the left operand already parsed
                // becomes its first child.
                if (eiOr == null)
                {
                    eiOr = new SQLExpressionOr(sp);
                    eiOr.Add(ei);
                }

                expressionAnd(out ei);
                eiOr.Add(ei);
            }

            if (eiOr != null)
                ei = eiOr;
        }
        public void groupByList(out SQLGroupByList gbc)
        {
            gbc = new SQLGroupByList(sp);

            SQLExpressionItem ei;

            // GROUP BY ALL and WITH CUBE/ROLLUP are kept on the dialect extender rather than on
            // the list. The cast throws InvalidCastException if the extender is of another type.
            var extender = (MSSQLGroupByListExtender)gbc.Extender;

            Get();	//Group
            Get();	//By

            if (GetWayNode().Data == 1)
            {
                Get();	//All
                extender.All = true;
            }

            // At least one grouping expression is required; the separators between them are
            // consumed and not stored.
            expression(out ei);
            gbc.Add(ei);
            while (GetWayNode().Data == 1)
            {
                Get();	//,
                expression(out ei);
                gbc.Add(ei);
            }

            if (GetWayNode().Data == 1)
            {
                Get();	//With

                // Exactly one of CUBE or ROLLUP must follow WITH; anything else throws.
                switch (GetWayNode().Data)
                {
                    case 0:	//Cube   
                        Get();
                        extender.GroupWith = MSSQLGroupByWith.Cube;
                        break;
                    case 1:	//Rollup
                        Get();
                        extender.GroupWith = MSSQLGroupByWith.Rollup;
                        break;
                    default:
                        throw new Exception("Inadmissible value.");
                }
            }
        }
        /// <summary>
        /// Returns an empty SQLSelectItems when the first decision is not 1; otherwise it holds one
        /// or more items in source order, with separators dropped.
        /// </summary>
        public void selectList(out SQLSelectItems selectList)
        {
            selectList = new SQLSelectItems(sp);

            if (GetWayNode().Data == 1)
            {	//*,... Selectlist
                SQLSelectItem item;
                selectItem(out item);
                selectList.Add(item);

                while (GetWayNode().Data == 1)
                {
                    Get();	//,
                    selectItem(out item);
                    selectList.Add(item);
                }
            }
        }
        /// <summary>
        /// Consumes one query hint and records nothing. Every hint takes exactly two tokens; for
        /// HASH and CONCAT, the second token must be one of the alternatives listed under them.
        /// </summary>
        public void queryHint()
        {
            switch (GetWayNode().Data)
            {
                case 0:	//HASH
                    Get();
                    switch (GetWayNode().Data)
                    {
                        case 0:	//CUBE
                            Get();
                            break;
                        case 1:	//GROUP
                            Get();
                            break;
                        case 2:	//UNION
                            Get();
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }
                    break;
                case 1:	//ORDER
                    Get();
                    Get();
                    break;
                case 2:	//MERGE
                    Get();
                    Get();
                    break;
                case 3:	//CONCAT
                    Get();
                    switch (GetWayNode().Data)
                    {
                        case 0:	//Union
                            Get();
                            break;
                        case 1:	//Join
                            Get();
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }
                    break;
                case 4:	//FORCE
                    Get();
                    Get();
                    break;
                case 5:	//KEEP
                    Get();
                    Get();
                    break;
                case 6:	//KEEPFIXED
                    Get();
                    Get();
                    break;
                case 7:	//ROBUST
                    Get();
                    Get();
                    break;
                case 8:	//EXPAND
                    Get();
                    Get();
                    break;
                case 9:	//OPTIMIZE 
                    Get();
                    Get();
                    break;
                case 10:	//PARAMETERIZATION
                    Get();
                    Get();
                    break;
                case 11:	//RECOMPILE
                    Get();
                    Get();
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Accepts one of nine aggregate names and returns it as a one-part qualified name.
        /// </summary>
        public void computeFunction(out SQLQualifiedName qn)
        {
            switch (GetWayNode().Data)
            {
                case 0:	//AVG
                    Get();
                    break;
                case 1:	//BINARY_CHECKSUM
                    Get();
                    break;
                case 2:	//CHECKSUM
                    Get();
                    break;
                case 3:	//CHECKSUM_AGG
                    Get();
                    break;
                case 4:	//COUNT
                    Get();
                    break;
                case 5:	//COUNT_BIG
                    Get();
                    break;
                case 6:	//GROUPING
                    Get();
                    break;
                case 7:	//STDEV
                    Get();
                    break;
                case 8:	//STDEVP
                    Get();
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
            // The name node is built after the switch from t.val, so it holds the text of
            // whichever function token was consumed.
            qn = new SQLQualifiedName(sp);
            qn.AddIdentifier(t.val);
        }
        /// <summary>
        /// One or more expressions separated by consumed tokens, added to the list in source order.
        /// </summary>
        public void expressionList(out SQLExpressionList el)
        {
            el = new SQLExpressionList(sp);

            SQLExpressionItem ei;
            expression(out ei);

            el.Add(ei);

            while (GetWayNode().Data == 1)
            {
                Get();	//,
                expression(out ei);
                el.Add(ei);
            }
        }
        /// <summary>
        /// Uses the same flat collection as expressionLogical one level down: x AND y AND z gives
        /// one SQLExpressionAnd with three children. Because OR is built from these results, AND
        /// binds tighter than OR.
        /// </summary>
        public void expressionAnd(out SQLExpressionItem ei)
        {
            SQLExpressionAnd eiAnd = null;

            expressionNot(out ei);

            while (GetWayNode().Data == 1)
            {
                Get();	//and

                if (eiAnd == null)
                {
                    eiAnd = new SQLExpressionAnd(sp);
                    eiAnd.Add(ei);
                }

                expressionNot(out ei);
                eiAnd.Add(ei);
            }

            if (eiAnd != null)
                ei = eiAnd;
        }
        /// <summary>
        /// NOT recurses on itself, so NOT NOT p becomes Not(Not(p)). Each NOT applies only to the
        /// predicate that follows it, not to a whole AND chain.
        /// </summary>
        public void expressionNot(out SQLExpressionItem ei)
        {
            switch (GetWayNode().Data)
            {
                case 0:	//Not
                    Get();
                    expressionNot(out ei);
                    ei = new SQLExpressionNot(sp, ei);
                    break;
                case 1:	//{Not} Logical
                    expressionLogicalTerm(out ei);
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Parses one predicate: a bracketed condition, a test on a value (comparison, IS, LIKE,
        /// BETWEEN, IN), EXISTS, or a CONTAINS/FREETEXT call.
        /// </summary>
        public void expressionLogicalTerm(out SQLExpressionItem ei)
        {
            SQLExpressionLikeTemplate eiLike;
            SQLExpressionBetween eiBetween;
            SQLExpressionIn eiIn;
            SQLOperator op;

            bool not;

            SQLExpressionConstant econst;
            AstTokenString strl;

            switch (GetWayNode().Data)
            {
                // The brackets are kept as a node, so the grouping survives in the tree.
                case 0:	//Brackets
                    Get();	//(
                    expressionLogical(out ei);
                    Get();	//)
                    ei = new SQLExpressionBrackets(sp, ei);
                    break;
                case 1:	//Comparison
                    switch (GetWayNode().Data)
                    {
                        // The left operand may be absent. In that case ei is null, and the nodes
                        // built below get a null left side.
                        case 0:	//EMPTY
                            ei = null;
                            break;
                        case 1:
                            expression(out ei);
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }
                    // not is reset for every test on a value and is read only by the IS and IN
                    // branches.
                    not = false;
                    switch (GetWayNode().Data)
                    {
                        // This IS TRUE or IS FALSE form becomes a binary equality with a keyword
                        // constant, so x IS TRUE is stored as x = True.
                        case 0:	//is
                            Get();
                            op = new SQLOperator(sp, "=");
                            econst = new SQLExpressionConstant(sp);
                            switch (GetWayNode().Data)
                            {
                                case 0:	//true
                                    Get();
                                    econst.AddKeyword("True");
                                    break;
                                case 1:	//false
                                    Get();
                                    econst.AddKeyword("False");
                                    break;
                                default:
                                    throw new Exception("Inadmissible value.");
                            }
                            ei = new SQLExpressionOperatorBinary(sp, ei, op, econst);
                            break;
                        case 1:	//comparison operator
                            comparisonOperator(out op);
                            // After the operator comes either a plain right-hand expression or
                            // ALL/SOME/ANY with a subquery. In the second case, the left operand
                            // and operator are handed to expressionCompWithSet.
                            switch (GetWayNode().Data)
                            {
                                case 0:
                                    // The binary node is created before its right side is parsed,
                                    // so expression writes straight into RExpression.
                                    ei = new SQLExpressionOperatorBinary(sp, ei, op);
                                    expression(out ((SQLExpressionOperatorBinary)ei).RExpression);
                                    break;
                                case 1:
                                    expressionCompWithSet(ei, op, out ei);
                                    break;
                                default:
                                    throw new Exception("Inadmissible value.");
                            }
                            break;
                        case 2:	//Is [not] null | False | true | unknown
                            // IS has been consumed. An optional NOT is held in not until the
                            // specific node exists.
                            Get();
                            if (GetWayNode().Data == 1)
                            { //not
                                Get();
                                not = true;
                            }

                            // Each outcome builds a different node type, and HaveNot is set after
                            // the switch because the node does not exist before it.
                            switch (GetWayNode().Data)
                            {
                                case 0:	//null
                                    Get();
                                    ei = new SQLExpressionIsNull(sp, ei);
                                    break;
                                case 1:	//False           
                                    Get();
                                    ei = new SQLExpressionIsFalse(sp, ei);
                                    break;
                                case 2:	//True
                                    Get();
                                    ei = new SQLExpressionIsTrue(sp, ei);
                                    break;
                                case 3:	//Unknown             
                                    Get();
                                    ei = new SQLExpressionIsUnknown(sp, ei);
                                    break;
                                default:
                                    throw new Exception("Inadmissible value.");
                            }
                            ((SQLExpressionIs)ei).HaveNot = not;
                            break;
                        case 3:	//[not] like
                            // The LIKE node wraps the left operand before NOT is seen, so HaveNot
                            // is set on it directly.
                            eiLike = new SQLExpressionLikeTemplate(sp, ei);
                            ei = eiLike;

                            if (GetWayNode().Data == 1)
                            { //not
                                Get();
                                eiLike.HaveNot = true;
                            }

                            // LikeOperator is stored as the fixed text Like, not the token text.
                            Get();	//like
                            eiLike.LikeOperator = "Like";
                            expression(out eiLike.Like);

                            // ESCAPE is optional; when it is absent, Escape stays unset.
                            if (GetWayNode().Data == 1)
                            {	//Escape
                                Get(); //escape
                                expression(out eiLike.Escape);
                            }
                            break;
                        case 4:	//[not] between
                            eiBetween = new SQLExpressionBetween(sp, ei);
                            eiBetween.LExpression = ei;
                            ei = eiBetween;

                            // In order: an optional NOT, the BETWEEN token, the lower bound, a
                            // separating token, and the upper bound.
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                eiBetween.HaveNot = true;
                            }

                            Get();
                            expression(out eiBetween.Min);
                            Get();
                            expression(out eiBetween.Max);
                            break;
                        case 5:	//[not] In
                            // NOT is kept in the local not because the kind of IN node depends on
                            // what follows the opening token.
                            if (GetWayNode().Data == 1)
                            { //not
                                Get();
                                not = true;
                            }

                            Get();//in
                            Get();	//(

                            eiIn = null;
                            // The content is either a subquery or a value list. Both node kinds
                            // share HaveNot and the left operand, so these are set once after the
                            // switch.
                            switch (GetWayNode().Data)
                            {
                                case 0: //(subselect)
                                    eiIn = new SQLExpressionInSubQuery(sp, ei);
                                    subSelectStatement(out ((SQLExpressionInSubQuery)eiIn).SubQuery);
                                    break;
                                case 1: //(list)
                                    eiIn = new SQLExpressionInSet(sp, ei);
                                    expressionList(out ((SQLExpressionInSet)eiIn).SetItems);
                                    break;
                                default:
                                    throw new Exception("Inadmissible value.");
                            }
                            eiIn.HaveNot = not;
                            ei = eiIn;

                            Get();	//)
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }
                    break;
                case 2:	//Exists (subselect)
                    // EXISTS takes two tokens before the subquery and one after it.
                    Get();
                    Get();	//(
                    ei = new SQLExpressionExists(sp);
                    subSelectStatement(out ((SQLExpressionExists)ei).SubQuery);
                    Get();	//)
                    break;
                case 3:
                    {
                        // The function keyword is stored under a fixed spelling, Contains or
                        // FreeText, rather than the token text.
                        AstTokenKeyword funcName = null;
                        switch (GetWayNode().Data)
                        {
                            case 0:	//Contains
                                Get();
                                funcName = new AstTokenKeyword(sp, "Contains");
                                break;
                            case 1:	//FreeText
                                Get();
                                funcName = new AstTokenKeyword(sp, "FreeText");
                                break;
                            default:
                                throw new Exception("Inadmissible value.");
                        }

                        ei = new SQLExpressionFulltextSearchItem(sp);
                        ((SQLExpressionFulltextSearchItem)ei).FunctionName = funcName;

                        Get();	//(
                        // The target is a column or *. With *, the token is consumed and Column
                        // keeps its initial value.
                        switch (GetWayNode().Data)
                        {
                            case 0:
                                dbColumn(out ((SQLExpressionFulltextSearchItem)ei).Column);
                                break;
                            case 1:
                                Get();	//*
                                break;
                            default:
                                throw new Exception("Inadmissible value.");
                        }
                        Get();	//,

                        // The search text must be a string literal, not a general expression.
                        stringLiteral(out strl);
                        ((SQLExpressionFulltextSearchItem)ei).What = strl;
                        Get();	//)
                        break;
                    }
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Accepts one of nine operators and stores the token text as it appears, so &lt;&gt; and
        /// != stay distinct in the tree.
        /// </summary>
        public void comparisonOperator(out SQLOperator o)
        {
            switch (GetWayNode().Data)
            {
                case 0:	//=
                    Get();
                    break;
                case 1:	//>
                    Get();
                    break;
                case 2:	//<
                    Get();
                    break;
                case 3:	//>=
                    Get();
                    break;
                case 4:	//<=
                    Get();
                    break;
                case 5:	//<>
                    Get();
                    break;
                case 6:	//!=
                    Get();
                    break;
                case 7:	//!<
                    Get();
                    break;
                case 8:	//!>
                    Get();
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }

            o = new SQLOperator(sp, t.val);
        }
        /// <summary>
        /// Builds e op ALL|SOME|ANY (subquery). Every accepted branch assigns cws, and CompareType
        /// is set only after the closing token is consumed.
        /// </summary>
        public void expressionCompWithSet(SQLExpressionItem e, SQLOperator o, out SQLExpressionItem ei)
        {
            SQLCompareWithSet cws = SQLCompareWithSet.All;
            switch (GetWayNode().Data)
            {
                case 0:	//all
                    Get();
                    cws = SQLCompareWithSet.All;
                    break;
                case 1:	//some
                    Get();
                    cws = SQLCompareWithSet.Some;
                    break;
                case 2:	//any
                    Get();
                    cws = SQLCompareWithSet.Any;
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }

            Get();	//(
            // The node is created before the subquery so subSelectStatement can write into its
            // SubQuery field.
            ei = new SQLExpressionCompWithSubQuery(sp, e, o);
            subSelectStatement(out ((SQLExpressionCompWithSubQuery)ei).SubQuery);

            Get();	//)
            ((SQLExpressionCompWithSet)ei).CompareType = cws;
        }
        /// <summary>
        /// Reads a dotted name of up to five parts. Each part is inserted at index 0, so the stored
        /// order is the reverse of the source: a.b.c ends up as c, b, a.
        /// </summary>
        public void dbColumn(out SQLObjectColumn c)
        {
            c = new SQLObjectColumn(sp);
            AstTokenIdentifier ident;

            if (GetWayNode().Data == 1)
            {
                if (GetWayNode().Data == 1)
                {
                    if (GetWayNode().Data == 1)
                    {
                        if (GetWayNode().Data == 1)
                        {
                            // In these nested qualifier positions, a part may be omitted: an empty
                            // identifier is inserted in its place and only the following separator
                            // token is consumed. The qualifier directly before the final part has
                            // no such option.
                            switch (GetWayNode().Data)
                            {
                                case 0:
                                    identifier(out ident);
                                    c.Insert(0, ident);
                                    break;
                                case 1:
                                    c.InsertIdentifier(0, "");
                                    break;
                                default:
                                    throw new Exception("Inadmissible value.");
                            }
                            Get();
                        }
                        switch (GetWayNode().Data)
                        {
                            case 0:
                                identifier(out ident);
                                c.Insert(0, ident);
                                break;
                            case 1:
                                c.InsertIdentifier(0, "");
                                break;
                            default:
                                throw new Exception("Inadmissible value.");
                        }
                        Get();
                    }
                    switch (GetWayNode().Data)
                    {
                        case 0:
                            identifier(out ident);
                            c.Insert(0, ident);
                            break;
                        case 1:
                            c.InsertIdentifier(0, "");
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }
                    Get();
                }
                identifier(out ident);
                c.Insert(0, ident);
                Get();
            }

            // The final part is either a name or the IDENTITYCOL/ROWGUIDCOL keyword, which is
            // stored as a keyword rather than an identifier.
            switch (GetWayNode().Data)
            {
                case 0:
                    identifier(out ident);
                    c.Insert(0, ident);
                    break;
                case 1:
                    Get();
                    c.InsertKeyword(0, "IdentityCol");
                    break;
                case 2:
                    Get();
                    c.InsertKeyword(0, "RowGUIDCol");
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Both branches make the same constructor call with the token text, so the node is built
        /// the same way for either literal kind.
        /// </summary>
        public void stringLiteral(out AstTokenString sl)
        {
            switch (GetWayNode().Data)
            {
                case 0:	//CHAR
                    Get();
                    sl = new AstTokenString(sp, t.val);
                    break;
                case 1:	//NCHAR
                    Get();
                    sl = new AstTokenString(sp, t.val);
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Left-associative: a &amp; b | c becomes (a &amp; b) | c. Each new binary node takes the
        /// tree built so far as its left side before the right operand is parsed into RExpression,
        /// and a + b &amp; c groups as (a + b) &amp; c.
        /// </summary>
        public void expressionBitwise(out SQLExpressionItem ei)
        {
            expressionAdd(out ei);

            while (GetWayNode().Data == 1)
            {
                switch (GetWayNode().Data)
                {
                    case 0:	//&
                        Get();
                        break;
                    case 1:	// |
                        Get();
                        break;
                    default:
                        throw new Exception("Inadmissible value.");
                }

                SQLOperator op;
                op = new SQLOperator(sp, t.val);

                ei = new SQLExpressionOperatorBinary(sp, ei, op);
                expressionAdd(out ((SQLExpressionOperatorBinary)ei).RExpression);
            }
        }
        /// <summary>
        /// Uses the same left folding as the bitwise level for +, - and ||. So a - b - c yields (a
        /// - b) - c.
        /// </summary>
        public void expressionAdd(out SQLExpressionItem ei)
        {
            expressionFactor(out ei);

            while (GetWayNode().Data == 1)
            {
                switch (GetWayNode().Data)
                {
                    case 0:
                        Get();	// +
                        break;
                    case 1:
                        Get();	// -
                        break;
                    case 2:
                        Get();	// ||
                        break;
                    default:
                        throw new Exception("Inadmissible value.");
                }

                // The operator node takes t.val, so the three operators differ only in that text.
                SQLOperator op = new SQLOperator(sp, t.val);

                ei = new SQLExpressionOperatorBinary(sp, ei, op);
                expressionFactor(out ((SQLExpressionOperatorBinary)ei).RExpression);
            }
        }
        /// <summary>
        /// *, / and % bind tighter than + and -: in a + b * c, this level builds b * c before
        /// expressionAdd combines it with a.
        /// </summary>
        public void expressionFactor(out SQLExpressionItem ei)
        {
            expressionUnary(out ei);
            while (GetWayNode().Data == 1)
            {
                switch (GetWayNode().Data)
                {
                    case 0:	//*        
                        Get();
                        break;
                    case 1:	// /        
                        Get();
                        break;
                    case 2:	// %        
                        Get();
                        break;
                    default:
                        throw new Exception("Inadmissible value.");
                }

                SQLOperator op;
                op = new SQLOperator(sp, t.val);

                ei = new SQLExpressionOperatorBinary(sp, ei, op);
                expressionUnary(out ((SQLExpressionOperatorBinary)ei).RExpression);
            }
        }
        /// <summary>
        /// Prefix +, - and ~ nest by recursion, so - -x becomes a prefix node whose operand is
        /// another prefix node wrapping x.
        /// </summary>
        public void expressionUnary(out SQLExpressionItem ei)
        {
            switch (GetWayNode().Data)
            {
                case 0:	//+-~
                    switch (GetWayNode().Data)
                    {
                        case 0:
                            Get();	// +
                            break;
                        case 1:
                            Get();	// -
                            break;
                        case 2:
                            Get();	// ~
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }

                    // The prefix node is made from the operator text before its operand is parsed
                    // into LExpression through the SQLExpressionExpressionItem cast.
                    ei = new SQLExpressionOperatorPrefix(sp, t.val);
                    expressionUnary(out ((SQLExpressionExpressionItem)ei).LExpression);
                    break;
                case 1:
                    expressionTerm(out ei);
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Picks one primary operand, then allows an optional COLLATE on whatever was built.
        /// </summary>
        public void expressionTerm(out SQLExpressionItem ei)
        {
            AstTokenIdentifier ident;

            switch (GetWayNode().Data)
            {
                // A bracketed expression is kept as a brackets node. Case 5 also starts with a
                // bracket but holds a subquery, and only the decision value tells the two apart.
                case 0: // '(' Expression ')'
                    Get();
                    expression(out ei);
                    Get();
                    ei = new SQLExpressionBrackets(sp, ei);
                    break;
                case 1: // Constant
                    constant(out ei);
                    break;
                case 2: // DBColumn    
                    ei = new SQLExpressionColumn(sp);
                    dbColumn(out ((SQLExpressionColumn)ei).Column);
                    break;
                case 3:	// SQLAggregateFunction
                    SQLAggregateFunction(out ei);
                    break;
                case 4: // SQLFunction
                    ei = new SQLExpressionFunction(sp);
                    SQLfunction(out ((SQLExpressionFunction)ei).SQLFunction);
                    break;
                case 5: // '(' SubSelectStatement ')'
                    ei = new SQLExpressionSelect(sp);
                    Get();	//(
                    subSelectStatement(out ((SQLExpressionSelect)ei).SubQuery);
                    Get();	//)
                    break;
                case 6: // AnalyticExpression
                    analyticExpression(out ei);
                    break;
                case 7: // CASE
                    caseFunction(out ei);
                    break;
                case 8: // CAST '(' ... as dataType ')'
                    castFunction(out ei);
                    break;
                case 9: // CONVERT '(' parameter, expression, style ')'
                    convertFunction(out ei);
                    break;
                // For ?, the number after it is optional, so Name stays unset for a bare ?.
                case 10: // '?'
                    {
                        Get();
                        ei = new SQLExpressionParameter(sp);
                        ((SQLExpressionParameter)ei).Symbol = new AstTokenSymbol(sp, "?");
                        if (GetWayNode().Data == 1)
                        {
                            Get();
                            ((SQLExpressionParameter)ei).Name = new AstTokenNumber(sp, t.val);
                        }
                        break;
                    }
                // The : and @ forms require a name, either an identifier or a number token.
                case 11: // ':'
                    {
                        Get();
                        ei = new SQLExpressionParameter(sp);
                        ((SQLExpressionParameter)ei).Symbol = new AstTokenSymbol(sp, ":");
                        switch (GetWayNode().Data)
                        {
                            case 0:
                                identifier(out ident);
                                ((SQLExpressionParameter)ei).Name = ident;
                                break;
                            case 1:
                                Get();
                                ((SQLExpressionParameter)ei).Name = new AstTokenNumber(sp, t.val);
                                break;
                            default:
                                throw new Exception("Inadmissible value.");
                        }
                        break;
                    }
                case 12: // '@'
                    {
                        Get();
                        ei = new SQLExpressionParameter(sp);
                        ((SQLExpressionParameter)ei).Symbol = new AstTokenSymbol(sp, "@");
                        switch (GetWayNode().Data)
                        {
                            case 0:
                                identifier(out ident);
                                ((SQLExpressionParameter)ei).Name = ident;
                                break;
                            case 1:
                                Get();
                                ((SQLExpressionParameter)ei).Name = new AstTokenNumber(sp, t.val);
                                break;
                            default:
                                throw new Exception("Inadmissible value.");
                        }
                        break;
                    }
                default:
                    throw new Exception("Inadmissible value.");
            }


            // COLLATE applies after any branch above, parameters included, and is stored on the
            // node's extender. The cast throws InvalidCastException if ei.Extender is of another
            // type.
            if (GetWayNode().Data == 1)
                collate(out ((MSSQLExpressionItemExtender)ei.Extender).Collate);
        }
        /// <summary>
        /// Every branch makes exactly one Add call on a new SQLExpressionConstant. Special values
        /// such as NULL and CURRENT_USER are stored under fixed spellings rather than the source
        /// text.
        /// </summary>
        public void constant(out SQLExpressionItem ei)
        {
            ei = new SQLExpressionConstant(sp);
            switch (GetWayNode().Data)
            {
                case 0:	//num
                    Get();
                    ((SQLExpressionConstant)ei).AddNumber(t.val);
                    break;
                case 1:	//connum
                    Get();
                    ((SQLExpressionConstant)ei).AddNumber(t.val);
                    break;
                case 2:	//NULL
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Null");
                    break;
                case 3:	//String
                    AstTokenString s;
                    stringLiteral(out s);
                    ((SQLExpressionConstant)ei).Add(s);
                    break;
                case 4:	//CHAR                
                    Get();
                    ((SQLExpressionConstant)ei).AddNumber(t.val);
                    break;
                case 5:	//NCHAR
                    Get();
                    ((SQLExpressionConstant)ei).AddString(t.val);
                    break;
                case 6:	//SystemVariable       
                    // The keyword is taken from t.val as systemVariable leaves it.
                    systemVariable();
                    ((SQLExpressionConstant)ei).AddKeyword(t.val);
                    break;
                case 7:	//current_timestamp
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Current_TimeStamp");
                    break;
                case 8:	//current_user
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Current_User");
                    break;
                case 9:	//session_user
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Session_User");
                    break;
                case 10:	//system_user
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("System_User");
                    break;
                case 11:	//IDENTITYCOL
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("IdentityCol");
                    break;
                case 12:	//USER
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("User");
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }
        }
        /// <summary>
        /// Handles three families of built-in calls: aggregates with an optional ALL/DISTINCT
        /// prefix; SUM/MIN, whose argument may be a single token instead of an expression; and
        /// ISNULL/NULLIF with one or more arguments.
        /// </summary>
        public void SQLAggregateFunction(out SQLExpressionItem ei)
        {
            SQLExpressionAggregate expr;
            SQLQualifiedName funcName;
            switch (GetWayNode().Data)
            {
                case 0:	//Aggregate parameters available...
                    switch (GetWayNode().Data)
                    {
                        case 0:	//AVG
                            Get();
                            break;
                        case 1:	//BINARY_CHECKSUM
                            Get();
                            break;
                        case 2:	//CHECKSUM
                            Get();
                            break;
                        case 3:	//CHECKSUM_AGG
                            Get();
                            break;
                        case 4:	//COUNT
                            Get();
                            break;
                        case 5:	//COUNT_BIG
                            Get();
                            break;
                        case 6:	//GROUPING
                            Get();
                            break;
                        case 7:	//STDEV
                            Get();
                            break;
                        case 8:	//STDEVP
                            Get();
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }
                    // The function name comes from the token just consumed. The following Get()
                    // takes the token before the argument.
                    funcName = new SQLQualifiedName(sp);
                    funcName.Add(new AstTokenIdentifier(sp, t.val));
                    expr = new SQLExpressionAggregate1ParamWPrefix(sp);
                    ei = expr;
                    expr.FuncName = funcName;
                    Get();
                    // Only DISTINCT is recorded. ALL is consumed but leaves Prefix at its initial
                    // value, the same as writing no prefix.
                    switch (GetWayNode().Data)
                    {
                        case 0:
                            break;
                        case 1:	//All
                            Get();
                            break;
                        case 2:	//Distinct
                            Get();
                            ((SQLExpressionAggregate1ParamWPrefix)expr).Prefix = SQLAggregateParamPrefixes.Distinct;
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }
                    expression(out ((SQLExpressionAggregate1ParamWPrefix)expr).Param);
                    Get(); //)        
                    break;
                case 1:	//Aggregate parameters not available...
                    switch (GetWayNode().Data)
                    {
                        case 0:	//SUM...
                            Get();
                            break;
                        case 1:	//MIN...
                            Get();
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }

                    funcName = new SQLQualifiedName(sp);
                    funcName.Add(new AstTokenIdentifier(sp, t.val));
                    Get();
                    // Case 0 consumes one token as the whole argument and builds a plain
                    // SQLExpressionAggregate with no parameter. Case 1 parses an optionally
                    // prefixed expression, as in the first family.
                    switch (GetWayNode().Data)
                    {
                        case 0:	//ID
                            Get();
                            expr = new SQLExpressionAggregate(sp);
                            ei = expr;
                            expr.FuncName = funcName;
                            break;
                        case 1:	//ALL|Distinct
                            expr = new SQLExpressionAggregate1ParamWPrefix(sp);
                            ei = expr;
                            expr.FuncName = funcName;
                            switch (GetWayNode().Data)
                            {
                                case 0:
                                    break;
                                case 1:	//All
                                    Get();
                                    break;
                                case 2:	//Distinct
                                    Get();
                                    ((SQLExpressionAggregate1ParamWPrefix)expr).Prefix = SQLAggregateParamPrefixes.Distinct;
                                    break;
                                default:
                                    throw new Exception("Inadmissible value.");
                            }
                            expression(out ((SQLExpressionAggregate1ParamWPrefix)expr).Param);
                            break;
                        default:
                            throw new Exception("Inadmissible value.");
                    }
                    // The closing token is consumed here for both argument forms.
                    Get(); //)
                    break;
                case 2:
                    {
                        switch (GetWayNode().Data)
                        {
                            case 0:	//ISNULL
                                Get();
                                break;
                            case 1:	//NULLIF
                                Get();
                                break;
                            default:
                                throw new Exception("Inadmissible value.");
                        }
                        // ei starts as null here and is set to the node built below once its
                        // parameters have been read.
                        ei = null;
                        funcName = new SQLQualifiedName(sp);
                        funcName.Add(new AstTokenIdentifier(sp, t.val));
                        Get(); //(
                        // Case 0 again takes a single token and stores no parameter. Case 1
                        // collects one or more separated expressions into Params in source order.
                        switch (GetWayNode().Data)
                        {
                            case 0:	//Two or more parameters...
                                Get();
                                expr = new SQLExpressionAggregate(sp);
                                expr.FuncName = funcName;
                                break;
                            case 1:	//Parameter list...
                                {
                                    expr = new SQLExpressionAggregateWParams(sp);
                                    expr.FuncName = funcName;

                                    SQLExpressionItem ei2;
                                    expression(out ei2);
                                    ((SQLExpressionAggregateWParams)expr).Params.Add(ei2);
                                    
                                    while (GetWayNode().Data == 1)
                                    { //,
                                        Get();
                                        expression(out ei2);
                                        ((SQLExpressionAggregateWParams)expr).Params.Add(ei2);
                                    }
                                    
                                    break;
                                }								
                            default:
                                throw new Exception("Inadmissible value.");
                        }
                        // ei gets the node only here, after either branch has produced expr.
                        ei = expr;
                        Get(); //)
                        break;
                    }
                default:
                    throw new Exception("Inadmissible value.");
            }

        }
        /// <summary>
        /// A function call: the name comes from a database object or a built-in name, followed by
        /// an argument list that may be empty. So f() adds nothing, and f(a, b) adds two arguments
        /// in order.
        /// </summary>
        public void SQLfunction(out SQLFunction func)
        {
            func = new SQLFunction(sp);

            switch (GetWayNode().Data)
            {
                case 0:
                    dbObject(out func.FunctionName);
                    break;
                case 1:
                    builtInFunctionName(out func.FunctionName);
                    break;
                default:
                    throw new Exception("Inadmissible value.");
            }

            Get();	//(

            // Arguments are optional; when the first decision is not 1, only the closing token is
            // consumed.
            if (GetWayNode().Data == 1)
            {	//parameters here...         	
                SQLExpressionItem ei;
                expression(out ei);
                func.Add(ei);
                while (GetWayNode().Data == 1)
                {
                    Get();	//,
                    expression(out ei);
                    func.Add(ei);
                }
            }

            Get();	//)
        }
    }
}
