/*
 * Recursive-descent routines that turn a MySQL statement into a tree of SQL node objects: FROM
 * sources and joins, select items, GROUP BY, LIMIT, lock modes, boolean and arithmetic
 * expressions, and function-like forms such as CASE, CAST, GROUP_CONCAT, CONVERT and INTERVAL.
 * Each routine reads GetWayNode().Data to pick a branch, consumes tokens with Get(), and takes the
 * text of the token just consumed from this.t.val. The nested tests read one decision after
 * another, so the order of GetWayNode and Get calls within and across methods is part of the
 * contract, and moving one misaligns every choice after it. Boolean precedence runs
 * expressionLogical → expressionAnd → expressionNot → expressionLogicalTerm, and arithmetic runs
 * expressionAdd → expressionFactor → expressionUnary → expressionTerm. Every node receives
 * this.sp, and any unexpected decision value throws Exception("Inadmissible value.").
 */
using System;

namespace Stimulsoft.Database
{
    partial class MySQLParser : BaseParser
    {
        /// <summary>
        /// Builds the FROM clause. The Get consumes the token that opens the clause, and one
        /// decision then says whether a table source follows. If none follows, fc is returned with
        /// no sources. Otherwise fc itself is passed to tableSource as the SQLFromItem that
        /// collects every source and join.
        /// </summary>
        public void fromClause(out SQLFromClause fc)
        {
            fc = new SQLFromClause(this.sp);
            this.Get();
            if (this.GetWayNode().Data == 1) // <table source>
            {
                tableSource(fc);
            }
        }

        /// <summary>
        /// Lowest level of the boolean chain. It parses one AND-level operand, then for each
        /// further decision of 1 it consumes the OR token and parses another operand. The Or node
        /// is created lazily, so a lone operand comes back unwrapped and a chain stays flat.
        /// Example: "a OR b OR c" gives one SQLExpressionOr with three children, while "a" alone
        /// gives the AND-level item itself.
        /// </summary>
        public void expressionLogical(out SQLExpressionItem ei)
        {
            SQLExpressionOr or = null;
            SQLExpressionItem term;
            expressionAnd(out ei);
            while (this.GetWayNode().Data == 1) // OR  	
            {
                this.Get();
                // The Or node is created only when the first OR is seen, so that it can take the
                // operand already held in ei as its first child before the right operand is added.
                if (or == null)
                {
                    or = new SQLExpressionOr(this.sp);
                    or.Add(ei);
                }
                expressionAnd(out term);
                or.Add(term);
            }
            if (or != null)
            {
                ei = or;
            }
        }

        /// <summary>
        /// The two Gets consume the two tokens that open the clause. The first expression is then
        /// read unconditionally, so the list always holds at least one item, and each further item
        /// follows a comma that the loop consumes.
        /// </summary>
        public void groupByList(out SQLGroupByList gbc)
        {
            gbc = new SQLGroupByList(this.sp);
            this.Get();
            this.Get();
            SQLExpressionItem ei;
            this.expression(out ei);
            gbc.Add(ei);
            while (this.GetWayNode().Data == 1) // ,  	
            {
                this.Get();
                this.expression(out ei);
                gbc.Add(ei);
            }

            // Optional trailing modifier made of two tokens. The cast assumes the list's Extender
            // is a MySQLGroupByListExtender, and any other type would throw InvalidCastException.
            if (this.GetWayNode().Data == 1) // WITH ROLLUP	
            {
                this.Get();
                this.Get();
                ((MySQLGroupByListExtender)gbc.Extender).WithRollup = true;
            }
        }

        /// <summary>
        /// Consumes the clause keyword, then one decision picks among three forms. Every value
        /// comes from Int32.Parse on the token text, so a non-numeric token throws FormatException
        /// and a number beyond the Int32 range throws OverflowException.
        /// </summary>
        public void limitClause(out SQLLimit Limit)
        {
            this.Get();
            switch (this.GetWayNode().Data)
            {
                // In this form the first number becomes Limit, the token between the numbers is
                // skipped, and the second number becomes Offset. The cast to SQLOffsetLimit needs
                // SQLLimitOffset to derive from it. Example: tokens 10 , 20 give Limit 10 and
                // Offset 20.
                case 0:   // UINT	
                    this.Get();
                    Limit = new SQLLimitOffset(this.sp);
                    Limit.Limit = Int32.Parse(this.t.val);
                    this.Get();
                    this.Get();
                    ((SQLOffsetLimit)Limit).Offset = Int32.Parse(this.t.val);
                    break;
                // This form reads in the opposite order: the first value becomes Offset, one token
                // is skipped, and the next value becomes Limit. The node type, SQLOffsetLimit
                // rather than SQLLimitOffset, records which order was parsed.
                case 1:   // OFFSET	
                    this.Get();
                    Limit = new SQLOffsetLimit(this.sp);
                    ((SQLOffsetLimit)Limit).Offset = Int32.Parse(this.t.val);
                    this.Get();
                    this.Get();
                    Limit.Limit = Int32.Parse(this.t.val);
                    break;
                // A single value becomes Limit, and a plain SQLLimit carries no offset.
                case 2:   // Parameter 	
                    this.Get();
                    Limit = new SQLLimit(this.sp);
                    Limit.Limit = Int32.Parse(this.t.val);
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Skips the leading token and parses the rest as a function call, so a procedure's name
        /// and arguments follow the same rules as any call handled by SQLfunction.
        /// </summary>
        public void procedureClause(out SQLFunction Proc)
        {
            this.Get();
            this.SQLfunction(out Proc);
        }

        /// <summary>
        /// Writes the lock mode into the given extender instead of returning a node. The number of
        /// Gets in each branch equals the number of keywords in that form: two for FOR UPDATE and
        /// four for LOCK IN SHARE MODE.
        /// </summary>
        public void lockClause(MySQLSubQuerySelectExpressionExtender ex)
        {
            switch (this.GetWayNode().Data)
            {
                case 0:	// FOR UPDATE	
                    this.Get();
                    this.Get();
                    ex.Lock = MySQLSubQueryLockMode.ForUpdate;
                    break;

                case 1:	// LOCK IN SHARE MODE	
                    this.Get();
                    this.Get();
                    this.Get();
                    this.Get();
                    ex.Lock = MySQLSubQueryLockMode.LockInShare;
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Parses a function name and its bracketed arguments. The name comes from dbObject, so it
        /// may be qualified. LEFT and RIGHT are keywords the grammar handles apart from
        /// identifiers, and each gets a fixed one-part name whatever its spelling in the source.
        /// The Get after the name switch consumes the opening bracket, and the final Get consumes
        /// the closing one.
        /// </summary>
        public void SQLfunction(out SQLFunction func)
        {
            func = new SQLFunction(this.sp);
            SQLExpressionItem ei;
            int way = this.GetWayNode().Data;
            switch (way)
            {
                case 0:	// <database object>	
                    this.dbObject(out func.FunctionName);
                    break;
                case 1:	// LEFT	
                    this.Get();
                    func.FunctionName = new SQLDatabaseObject(this.sp);
                    func.FunctionName.AddName("Left");
                    break;
                case 2:	// RIGHT	
                    this.Get();
                    func.FunctionName = new SQLDatabaseObject(this.sp);
                    func.FunctionName.AddName("Right");
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
            this.Get();
            // The outer decision says whether any argument is present. With none, the function
            // keeps an empty argument list. The inner switch reads a second decision: the first
            // argument may be a full logical expression or a plain expression item.
            if (this.GetWayNode().Data == 1)
            {
                switch (this.GetWayNode().Data)
                {
                    case 0:	// <expression logical>	
                        this.expressionLogical(out ei);
                        func.Add(ei);
                        break;
                    case 1:	// <expression item>	
                        this.expression(out ei);
                        func.Add(ei);
                        break;
                    default:
                        throw (new Exception("Inadmissible value."));
                }
                // Arguments after a comma are always parsed as plain expressions, never as logical
                // ones.
                while (this.GetWayNode().Data == 1)	// ,	
                {
                    this.Get();
                    this.expression(out ei);
                    func.Add(ei);
                }
            }
            this.Get();
        }

        /// <summary>
        /// If the first decision is not 1, an empty SQLSelectItems is returned. Otherwise the first
        /// item is read, and each further decision of 1 consumes a comma and reads another item,
        /// keeping source order.
        /// </summary>
        public void selectList(out SQLSelectItems selectList)
        {
            selectList = new SQLSelectItems(this.sp);
            if (this.GetWayNode().Data == 1)// <select item>	
            {
                SQLSelectItem si;
                this.selectItem(out si);
                selectList.Add(si);
                while (this.GetWayNode().Data == 1)// ,   	
                {
                    this.Get();
                    this.selectItem(out si);
                    selectList.Add(si);
                }
            }
        }

        /// <summary>
        /// Optional character-set introducer, then the string token, then an optional collation.
        /// The charset is read by identifier with no separate Get. The cast assumes the literal's
        /// Extender is a MySQLastTokenStringExtender.
        /// </summary>
        public void stringLiteral(out AstTokenString sl)
        {
            sl = new AstTokenString(this.sp);
            MySQLastTokenStringExtender ex = (MySQLastTokenStringExtender)sl.Extender;
            if (this.GetWayNode().Data == 1)// [ <character string set> ]	
            {
                // <character string set>          = <introducer> <identifier>
                this.identifier(out ex.Charset);
            }
            this.Get();
            // Token holds the raw text of the consumed string token, unchanged.
            sl.Token = this.t.val;
            // The Get here consumes the keyword that comes before the collation name, and the name
            // itself is read by identifier.
            if (this.GetWayNode().Data == 1) // [ <coleate>]	
            {
                this.Get();
                this.identifier(out ex.Collation);
            }
        }

        /// <summary>
        /// Three forms: a bare star for all columns, an object name plus one more token for all
        /// columns of that object, or an expression with an optional alias. si starts as null, but
        /// every valid branch replaces it and any other value throws.
        /// </summary>
        public void selectItem(out SQLSelectItem si)
        {
            si = null;
            SQLAliasExpression ai;
            int way = this.GetWayNode().Data;
            switch (way)
            {
                case 0:	// *	
                    this.Get();
                    si = new SQLSelectItemAllColumns(this.sp);
                    break;
                case 1:	// <db name>.*	
                    si = new SQLSelectItemAllTableColumns(this.sp);
                    this.dbObject(out ((SQLSelectItemAllTableColumns)si).DatabaseObject);
                    this.Get();
                    break;
                case 2:	// <expression>	
                    si = new SQLSelectItemExpression(this.sp);
                    this.expression(out ((SQLSelectItemExpression)si).Expression);
                    // The alias is optional. The AS form consumes the keyword and builds an
                    // AsAlias node, while the bare form consumes nothing and builds an Alias node,
                    // so the node type records whether AS was written. Both forms then read the
                    // name through aliasExpression.
                    if (this.GetWayNode().Data == 1)
                    {
                        ai = null;
                        switch (this.GetWayNode().Data)
                        {
                            case 0:	// AS	
                                this.Get();
                                ai = new SQLAliasExpressionAsAlias(this.sp);
                                break;
                            case 1:	// Alias	
                                ai = new SQLAliasExpressionAlias(this.sp);
                                break;
                            default:
                                throw (new Exception("Inadmissible value."));
                        }
                        this.aliasExpression(ai);
                        ((SQLSelectItemExpression)si).Alias = ai;
                    }
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Reads an optional qualifier, then the name. Each part is inserted at index 0, so the
        /// parts end up in reverse source order. Example: for "db.tbl", db is inserted first, then
        /// tbl is inserted before it, giving tbl at index 0 and db at index 1.
        /// </summary>
        public void dbObject(out SQLDatabaseObject o)
        {
            o = new SQLDatabaseObject(this.sp);
            AstTokenIdentifier id;
            if (this.GetWayNode().Data == 1)
            {
                switch (this.GetWayNode().Data)
                {
                    case 0:	// <identifier>	
                        this.identifier(out id);
                        o.Insert(0, id);
                        break;
                    // The temp-table form reads no identifier and puts an empty-name identifier in
                    // the qualifier's slot. The Get after the switch consumes one token in both
                    // forms before the name is read.
                    case 1:	// <identifier for temp tables>	
                        o.InsertIdentifier(0, "", false);
                        break;
                    default:
                        throw (new Exception("Inadmissible value."));
                }
                this.Get();
            }
            this.identifier(out id);
            o.Insert(0, id);
        }

        /// <summary>
        /// Fills an alias node that the caller has already created. The alias may be an identifier
        /// or a string literal, whereas aliasObject accepts only an identifier.
        /// </summary>
        public void aliasExpression(SQLAliasExpression a)
        {
            switch (this.GetWayNode().Data)
            {
                case 0:
                    AstTokenIdentifier id;
                    this.identifier(out id);
                    a.Alias = id;
                    break;
                case 1:
                    AstTokenString str;
                    this.stringLiteral(out str);
                    a.Alias = str;
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Reads the first source, then adds one element per decision of 1 (a comma source, a CROSS
        /// JOIN or a typed join), appending each to fi in source order. The first source gets no
        /// join kind here; each later one carries the JoinKind that joinedTable set on it.
        /// </summary>
        public void tableSource(SQLFromItem fi)
        {
            SQLFromSource fs;
            this.subTableSource(out fs);
            if (fs != null)
            {
                fi.Add(fs);
            }
            while (this.GetWayNode().Data == 1) // <table source> ... 	
            {
                this.joinedTable(out fs);
                if (fs != null)
                {
                    fi.Add(fs);
                }
            }
        }

        /// <summary>
        /// Three source forms: a bracketed group, a function call, or a database object. In the
        /// bracketed form the first Get consumes the opening bracket, and a second decision chooses
        /// between a nested table source and a derived subquery.
        /// </summary>
        public void subTableSource(out SQLFromSource fs)
        {
            int way = this.GetWayNode().Data;
            switch (way)
            {
                case 0:	// (
                    this.Get();
                    switch (this.GetWayNode().Data)
                    {
                        // A nested table source is grouped into its own SQLFromItem. The Get then
                        // consumes the closing bracket, and no alias is read for the group.
                        case 0:	// <table source>
                            fs = new SQLFromItem(this.sp);
                            this.tableSource((SQLFromItem)fs);
                            this.Get();
                            break;
                        // A derived table. After the closing bracket, aliasObject is called
                        // unconditionally, so an alias is required here, unlike the function and
                        // object forms, where it is optional.
                        case 1:	// <select statement>
                            fs = new SQLFromQuery(this.sp);
                            this.subSelectStatement(out ((SQLFromQuery)fs).SubQuery);
                            this.Get();
                            this.aliasObject(out fs.Alias);
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    break;
                case 1:	// <fuction call>
                    fs = new SQLFromFunction(this.sp);
                    this.SQLfunction(out ((SQLFromFunction)fs).FromFunc);
                    if (this.GetWayNode().Data == 1)// [ <alias> ]
                    {
                        this.aliasObject(out fs.Alias);
                    }
                    break;
                case 2:	// <database object> 
                    fs = new SQLFromObject(this.sp);
                    this.dbObject(out ((SQLFromObject)fs).FromObj);
                    if (this.GetWayNode().Data == 1)	// [ <alias> ]
                    {
                        this.aliasObject(out fs.Alias);
                    }
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Parses one element that follows the first source and sets JoinKind on the source it
        /// returns. The comma form leaves JoinKind null and reads no condition. CROSS consumes two
        /// tokens and also reads no condition. A typed join reads its kind, the join keyword, a
        /// source and an ON condition.
        /// </summary>
        public void joinedTable(out SQLFromSource js)
        {
            SQLJoinKind jk;
            int way = this.GetWayNode().Data;
            switch (way)
            {
                case 0:	// ,
                    this.Get();
                    this.subTableSource(out js);
                    js.JoinKind = null;
                    break;
                case 1:	// CROSS
                    this.Get();
                    this.Get();
                    this.subTableSource(out js);
                    js.JoinKind = new SQLJoinKindCross(this.sp);
                    break;
                // A typed join. The first decision chooses between an explicit kind keyword and a
                // bare join. Explicit kinds are INNER or the outer family (LEFT, RIGHT, FULL). The
                // bare form consumes no token here and is modelled as an inner join, so "JOIN" and
                // "INNER JOIN" yield the same kind.
                case 2:	// <join type>
                    jk = null;
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// []
                            switch (this.GetWayNode().Data)
                            {
                                case 0:	// INNER
                                    this.Get();
                                    jk = new SQLJoinKindInner(this.sp);
                                    break;
                                case 1:	// <outer join>
                                    switch (this.GetWayNode().Data)
                                    {
                                        case 0:	// LEFT
                                            this.Get();
                                            jk = new SQLJoinKindLeft(this.sp);
                                            break;
                                        case 1:	// RIGHT
                                            this.Get();
                                            jk = new SQLJoinKindRight(this.sp);
                                            break;
                                        case 2:	// FULL
                                            this.Get();
                                            jk = new SQLJoinKindFull(this.sp);
                                            break;
                                        default:
                                            throw (new Exception("Inadmissible value."));
                                    }
                                    // The optional OUTER keyword sets Outer through a cast to
                                    // SQLJoinKindOuter, so the Left, Right and Full kinds must
                                    // derive from that type.
                                    if (this.GetWayNode().Data == 1)// [ OUTER ]
                                    {
                                        this.Get();
                                        ((SQLJoinKindOuter)jk).Outer = true;
                                    }
                                    break;
                                default:
                                    throw (new Exception("Inadmissible value."));
                            }
                            break;
                        case 1:	// <inner join>
                            jk = new SQLJoinKindInner(this.sp);
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    // This Get consumes the join keyword. The next decision chooses between a
                    // single source and a SQLFromItem that holds a nested chain parsed by
                    // tableSourceInner.
                    this.Get();
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// <table source>
                            this.subTableSource(out js);
                            break;
                        case 1:	// <table source inner>
                            js = new SQLFromItem(this.sp);
                            this.tableSourceInner((SQLFromItem)js);
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    // JoinKind is assigned only after the source is built, because subTableSource
                    // creates a new node. The Get then consumes the ON keyword, and the condition
                    // is parsed as a full logical expression, so every typed join needs one.
                    js.JoinKind = jk;
                    this.Get();
                    this.expressionLogical(out js.JoinOn);
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// An optional AS, recorded by which node type is created, followed by a name that is
        /// always read as an identifier.
        /// </summary>
        public void aliasObject(out SQLAliasObjectAlias a)
        {
            switch (this.GetWayNode().Data)
            {
                case 0:	// AS	
                    this.Get();
                    a = new SQLAliasObjectAsAlias(this.sp);
                    break;
                case 1:	// <alias>
                    a = new SQLAliasObjectAlias(this.sp);
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
            this.identifier(out a.Alias);
        }

        /// <summary>
        /// Unlike tableSource, this requires at least one join after the first source, because the
        /// first joinedTable call is unconditional. Further joins are read while the decision is 1,
        /// and each source is appended to fi in order.
        /// </summary>
        public void tableSourceInner(SQLFromItem fi)
        {
            SQLFromSource fs;
            this.subTableSource(out fs);
            fi.Add(fs);
            this.joinedTable(out fs);
            fi.Add(fs);
            while (this.GetWayNode().Data == 1)
            {
                this.joinedTable(out fs);
                fi.Add(fs);
            }
        }

        /// <summary>
        /// Three identifier forms, each producing an AstTokenIdentifier from the text of the
        /// consumed token.
        /// </summary>
        public void identifier(out AstTokenIdentifier id)
        {
            switch (this.GetWayNode().Data)
            {
                case 0:	// <simple identifier>
                    this.Get();
                    id = new AstTokenIdentifier(this.sp, this.t.val);
                    break;

                // The quoted form drops the first and last characters (the delimiters) and passes
                // true to mark the identifier as quoted. Example: `my col`, eight characters with
                // its backticks, gives Substring(1, 6), the six characters between them. A token
                // shorter than two characters would make Substring throw
                // ArgumentOutOfRangeException.
                case 1:	// <quote delimeted ide
                    this.Get();
                    id = new AstTokenIdentifier(this.sp, this.t.val.Substring(1, this.t.val.Length - 2), true);
                    break;
                // For a keyword used as a name, keywordAsIdentifier does the consuming, and the
                // identifier text is read from t after it returns.
                case 2:	// @<ident ifier>
                    this.keywordAsIdentifier();
                    id = new AstTokenIdentifier(this.sp, this.t.val);
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Reads at least one expression, then one more after each comma the loop consumes. It is
        /// used for the value list of IN.
        /// </summary>
        public void expressionsList(out SQLExpressionList el)
        {
            SQLExpressionItem ei;
            el = new SQLExpressionList(this.sp);
            this.expression(out ei);
            el.Add(ei);
            while (this.GetWayNode().Data == 1) // <expression> ...  	
            {
                this.Get();
                this.expression(out ei);
                el.Add(ei);
            }
        }

        /// <summary>
        /// The same lazy, flat pattern as expressionLogical, one level lower, so AND binds tighter
        /// than OR. Example: "a OR b AND c" gives Or(a, And(b, c)).
        /// </summary>
        public void expressionAnd(out SQLExpressionItem ei)
        {
            SQLExpressionAnd and = null;
            SQLExpressionItem term;
            expressionNot(out ei);
            while (this.GetWayNode().Data == 1) // AND   	
            {
                this.Get();
                if (and == null)
                {
                    and = new SQLExpressionAnd(this.sp);
                    and.Add(ei);
                }
                expressionNot(out term);
                and.Add(term);
            }
            if (and != null)
            {
                ei = and;
            }
        }

        /// <summary>
        /// Each NOT is consumed and wraps the result of a recursive call once, so "NOT NOT x" gives
        /// Not(Not(x)). Because NOT sits below AND in the chain, "NOT a AND b" gives And(Not(a),
        /// b).
        /// </summary>
        public void expressionNot(out SQLExpressionItem ei)
        {
            switch (this.GetWayNode().Data)
            {
                case 0:	// NOT	
                    this.Get();
                    this.expressionNot(out ei);
                    ei = new SQLExpressionNot(this.sp, ei);
                    break;
                case 1:	// <expression logical term>	
                    this.expressionLogicalTerm(out ei);
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// The smallest boolean unit: a bracketed logical expression, a predicate on an optional
        /// left operand, or EXISTS with a subquery.
        /// </summary>
        public void expressionLogicalTerm(out SQLExpressionItem ei)
        {
            SQLExpressionLikeTemplate ElT;
            SQLExpressionBetween Eb;
            SQLExpressionIn Ei;
            SQLOperator oper;
            bool not;
            SQLExpressionConstant ec;
            int way = this.GetWayNode().Data;
            switch (way)
            {
                // The brackets are consumed around a full logical expression, and the result is
                // wrapped in SQLExpressionBrackets so the grouping stays in the tree.
                case 0:	// ( <expression logical> )	
                    this.Get();
                    this.expressionLogical(out ei);
                    this.Get();
                    ei = new SQLExpressionBrackets(this.sp, ei);
                    break;
                case 1:	// [ <expression item> ] <logica operator>	
                    // The first choice consumes nothing and leaves the left operand null. Every
                    // predicate built below then receives that null as its left side.
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// !	
                            ei = null;
                            break;
                        case 1:	// <expression item>	
                            this.expression(out ei);
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    not = false;
                    switch (this.GetWayNode().Data)
                    {
                        // A comparison with a boolean literal. TRUE or FALSE is stored as a
                        // keyword with fixed spelling in a constant, and the whole becomes a
                        // binary "=" node.
                        case 0:	// = <boolean liter>
                            this.Get();
                            oper = new SQLOperator(this.sp, "=");
                            ec = new SQLExpressionConstant(this.sp);
                            switch (this.GetWayNode().Data)
                            {
                                case 0:	// TRUE	
                                    this.Get();
                                    ec.AddKeyword("True", false);
                                    break;
                                case 1:	// FALSE	
                                    this.Get();
                                    ec.AddKeyword("False", false);
                                    break;
                                default:
                                    throw (new Exception("Inadmissible value."));
                            }
                            ei = new SQLExpressionOperatorBinary(this.sp, ei, oper, ec);
                            break;
                        // After the operator, the right side is either an expression stored in
                        // RExpression or a quantified subquery. For the subquery,
                        // expressionCompWithSet receives the current ei as its left operand and
                        // replaces ei with the node it builds.
                        case 1:	// <compare operator>	
                            this.comparisonOperator(out oper);
                            switch (this.GetWayNode().Data)
                            {
                                case 0:	// <expression>	
                                    ei = new SQLExpressionOperatorBinary(this.sp, ei, oper);
                                    this.expression(out ((SQLExpressionOperatorBinary)ei).RExpression);
                                    break;
                                case 1:	// <expression set>	
                                    this.expressionCompWithSet(ei, oper, out ei);
                                    break;
                                default:
                                    throw (new Exception("Inadmissible value."));
                            }
                            break;
                        // IS consumes its keyword, then an optional NOT that is remembered, then
                        // one more token. The node built is SQLExpressionIsNull, and HaveNot is
                        // set through its base type SQLExpressionIs.
                        case 2:	// IS    	
                            this.Get();
                            if (this.GetWayNode().Data == 1)// [ NOT ]	
                            {
                                this.Get();
                                not = true;
                            }
                            this.Get();
                            ei = new SQLExpressionIsNull(this.sp, ei);
                            ((SQLExpressionIs)ei).HaveNot = not;
                            break;
                        // The LikeOperator text is fixed to "Like". The pattern is an expression,
                        // and an optional decision consumes one more keyword and reads an ESCAPE
                        // expression.
                        case 3:	// [NOT] LIKE
                            ElT = new SQLExpressionLikeTemplate(this.sp, ei);
                            ei = ElT;
                            if (this.GetWayNode().Data == 1)// [ NOT ]	
                            {
                                this.Get();
                                ElT.HaveNot = true;
                            }
                            this.Get();
                            ElT.LikeOperator = "Like";
                            this.expression(out ElT.Like);
                            if (this.GetWayNode().Data == 1)
                            {
                                this.Get();
                                this.expression(out ElT.Escape);
                            }
                            break;
                        // The Gets consume BETWEEN and the token that separates the bounds. Min is
                        // parsed as an expression, not a logical one, so that separating AND is
                        // not read as a boolean AND. In "x BETWEEN 1 AND 5 AND y", the last AND is
                        // left for the caller's AND loop.
                        case 4:	// [NOT] BETWEEN   	
                            Eb = new SQLExpressionBetween(this.sp, ei);
                            Eb.LExpression = ei;
                            ei = Eb;
                            if (this.GetWayNode().Data == 1) // [ NOT ]	
                            {
                                this.Get();
                                Eb.HaveNot = true;
                            }
                            this.Get();
                            this.expression(out Eb.Min);
                            this.Get();
                            this.expression(out Eb.Max);
                            break;
                        // Optional NOT, then two Gets for IN and the opening bracket, then either
                        // a subquery or an expression list, then a Get for the closing bracket.
                        // HaveNot is set on whichever node was built.
                        case 5:	// [NOT] IN 	
                            if (this.GetWayNode().Data == 1)// [ NOT ]	
                            {
                                this.Get();
                                not = true;
                            }
                            this.Get();
                            this.Get();
                            Ei = null;
                            switch (this.GetWayNode().Data)
                            {
                                case 0:	// <select statement> 	
                                    Ei = new SQLExpressionInSubQuery(this.sp, ei);
                                    this.subSelectStatement(out ((SQLExpressionInSubQuery)Ei).SubQuery);
                                    break;
                                case 1:	// <expression list> 	
                                    Ei = new SQLExpressionInSet(this.sp, ei);
                                    this.expressionsList(out ((SQLExpressionInSet)Ei).SetItems);
                                    break;
                                default:
                                    throw (new Exception("Inadmissible value."));
                            }
                            Ei.HaveNot = not;
                            ei = Ei;
                            this.Get();
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    break;
                // EXISTS has no left operand. The Gets consume the keyword and the opening
                // bracket, the subquery is parsed, and the final Get consumes the closing bracket.
                case 2:	// EXISTS	
                    this.Get();
                    this.Get();
                    ei = new SQLExpressionExists(this.sp);
                    this.subSelectStatement(out ((SQLExpressionExists)ei).SubQuery);
                    this.Get();
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Each of the ten branches consumes exactly one token, so the switch only checks that the
        /// decision is valid. The operator is built from that token's text, so it stays as written.
        /// For example, "&lt;&gt;" and "!=" remain distinct operators.
        /// </summary>
        public void comparisonOperator(out SQLOperator o)
        {
            switch (this.GetWayNode().Data)
            {
                case 0:	// =	
                    this.Get();
                    break;
                case 1:	// !=	
                    this.Get();
                    break;
                case 2:	// >	
                    this.Get();
                    break;
                case 3:	// <	
                    this.Get();
                    break;
                case 4:	// >=	
                    this.Get();
                    break;
                case 5:	// <= 	
                    this.Get();
                    break;
                case 6:	// <<	
                    this.Get();
                    break;
                case 7:	// >>	
                    this.Get();
                    break;
                case 8:	// <>	
                    this.Get();
                    break;
                case 9:   // <=>	
                    this.Get();
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
            o = new SQLOperator(this.sp, this.t.val);
        }

        /// <summary>
        /// Reads the quantifier, then consumes the opening bracket, parses the subquery and
        /// consumes the closing bracket. The initial All is overwritten by every valid case. The
        /// node is created as SQLExpressionCompWithSubQuery but CompareType is set through
        /// SQLExpressionCompWithSet, so the first type must derive from the second.
        /// </summary>
        public void expressionCompWithSet(SQLExpressionItem e, SQLOperator o, out SQLExpressionItem ei)
        {
            SQLCompareWithSet CT = SQLCompareWithSet.All;
            switch (this.GetWayNode().Data)
            {
                case 0:	// ALL	
                    this.Get();
                    CT = SQLCompareWithSet.All;
                    break;
                case 1:	// SOME	
                    this.Get();
                    CT = SQLCompareWithSet.Some;
                    break;
                case 2:	// ANY	
                    this.Get();
                    CT = SQLCompareWithSet.Any;
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
            this.Get();
            ei = new SQLExpressionCompWithSubQuery(this.sp, e, o);
            this.subSelectStatement(out ((SQLExpressionCompWithSubQuery)ei).SubQuery);
            this.Get();
            ((SQLExpressionCompWithSet)ei).CompareType = CT;
        }

        /// <summary>
        /// Left-associative sum. Each pass wraps the current ei as the left operand of a new binary
        /// node and parses the right operand with expressionFactor. Example: "a - b + c" gives
        /// Binary(Binary(a, -, b), +, c), and "a + b * c" gives Binary(a, +, Binary(b, *, c)).
        /// </summary>
        public void expressionAdd(out SQLExpressionItem ei)
        {
            SQLOperator op;
            this.expressionFactor(out ei);
            // The outer decision asks whether another + or - follows, and the inner one picks
            // which. Both branches only consume the token, and the operator text is then taken
            // from t.
            while (this.GetWayNode().Data == 1)// [+|-]	
            {
                switch (this.GetWayNode().Data)
                {
                    case 0:	// +	
                        this.Get();
                        break;
                    case 1:	// -	
                        this.Get();
                        break;
                    default:
                        throw (new Exception("Inadmissible value."));
                }
                op = new SQLOperator(this.sp, this.t.val);
                ei = new SQLExpressionOperatorBinary(this.sp, ei, op);
                this.expressionFactor(out ((SQLExpressionOperatorBinary)ei).RExpression);
            }
        }

        /// <summary>
        /// The same left-associative loop for /, * and %, one level tighter than + and -, with
        /// operands from expressionUnary. Example: "a / b * c" gives Binary(Binary(a, /, b), *, c).
        /// </summary>
        public void expressionFactor(out SQLExpressionItem ei)
        {
            SQLOperator op;
            this.expressionUnary(out ei);
            while (this.GetWayNode().Data == 1)// [_op_mult_div]   	
            {
                // <_op_mult_div> = 
                //   <operator_div>
                //   | <operator_multiplication>
                //   | <operator_modulo>
                switch (this.GetWayNode().Data)
                {
                    case 0:	// /	
                        this.Get();
                        break;
                    case 1:	// *	
                        this.Get();
                        break;
                    case 2:	// %	
                        this.Get();
                        break;
                    default:
                        throw (new Exception("Inadmissible value."));
                }
                op = new SQLOperator(this.sp, this.t.val);
                ei = new SQLExpressionOperatorBinary(this.sp, ei, op);
                this.expressionUnary(out ((SQLExpressionOperatorBinary)ei).RExpression);
            }
        }

        /// <summary>
        /// A prefix +, - or ~ is consumed and becomes a prefix node holding the token text. Its
        /// operand is parsed by a recursive call, so "- - x" nests two prefix nodes. The operand is
        /// stored in LExpression through a cast to SQLExpressionExpressionItem. Since the operand
        /// is unary-level, "-a * b" gives Binary(Prefix(-, a), *, b).
        /// </summary>
        public void expressionUnary(out SQLExpressionItem ei)
        {
            int way = this.GetWayNode().Data;
            switch (way)
            {
                case 0:
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// +	
                            this.Get();
                            break;
                        case 1:	// -	
                            this.Get();
                            break;
                        case 2:	// ~	
                            this.Get();
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    ei = new SQLExpressionOperatorPrefix(this.sp, t.val);
                    this.expressionUnary(out ((SQLExpressionExpressionItem)ei).LExpression);
                    break;
                case 1:	// <expression term>
                    this.expressionTerm(out ei);
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Thirteen operand forms. Forms 0 and 5 both open with a bracket, and only the recorded
        /// decision tells a bracketed expression from a bracketed subquery. In both, the Gets
        /// consume the opening and closing brackets.
        /// </summary>
        public void expressionTerm(out SQLExpressionItem ei)
        {
            AstTokenIdentifier p;
            int way = this.GetWayNode().Data;
            switch (way)
            {
                case 0:	// ( <expression> )	
                    this.Get();
                    this.expression(out ei);
                    this.Get();
                    ei = new SQLExpressionBrackets(this.sp, ei);
                    break;
                case 1:	// <constant>	
                    this.constant(out ei);
                    break;
                case 2:	// <db column>	
                    ei = new SQLExpressionColumn(this.sp);
                    this.dbColumn(out ((SQLExpressionColumn)ei).Column);
                    break;
                case 3:	// <aggregate function> 	
                    this.SQLAggregateFunction(out ei);
                    break;
                case 4:	// <function call>	
                    ei = new SQLExpressionFunction(this.sp);
                    this.SQLfunction(out ((SQLExpressionFunction)ei).SQLFunction);
                    break;
                case 5:	// ( <select statement> )	
                    ei = new SQLExpressionSelect(this.sp);
                    this.Get();
                    this.subSelectStatement(out ((SQLExpressionSelect)ei).SubQuery);
                    this.Get();
                    break;
                case 6:	// <case function>	
                    this.caseFunction(out ei);
                    break;
                case 7:	// <cast function>	
                    this.castFunction(out ei);
                    break;
                case 8:	// <group_concat function>	
                    this.groupConcatFunction(out ei);
                    break;
                case 9:	// <convert function>	
                    this.convertFunction(out ei);
                    break;
                case 10:	// INTERVAL expression	
                    this.intervalExpression(out ei);
                    break;
                // An anonymous parameter with the "?" symbol. An optional decision consumes one
                // more token, whose text becomes the parameter's numeric name.
                case 11:	// Parameter symbol anonimous	
                    this.Get();
                    ei = new SQLExpressionParameter(this.sp);
                    ((SQLExpressionParameter)ei).Symbol = new AstTokenSymbol(this.sp, "?");
                    if (this.GetWayNode().Data == 1) // [ :<number> ]	
                    {
                        this.Get();
                        ((SQLExpressionParameter)ei).Name = new AstTokenNumber(this.sp, this.t.val);
                    }
                    break;
                // A named parameter with the ":" symbol. Its name is either an identifier or a
                // number token, stored as an AstTokenNumber.
                case 12:	// Parameter symbol named	
                    this.Get();
                    ei = new SQLExpressionParameter(this.sp);
                    ((SQLExpressionParameter)ei).Symbol = new AstTokenSymbol(this.sp, ":");
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// <identifier>	
                            this.identifier(out p);
                            ((SQLExpressionParameter)ei).Name = p;
                            break;
                        case 1:	// :<number>	
                            this.Get();
                            ((SQLExpressionParameter)ei).Name = new AstTokenNumber(this.sp, this.t.val);
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Builds one SQLExpressionConstant with a single item. Numeric literals keep their source
        /// text through AddNumber. NULL, CURRENT_TIMESTAMP and CURRENT_USER are stored as keywords
        /// with fixed spelling, and a string literal node is added whole.
        /// </summary>
        public void constant(out SQLExpressionItem ei)
        {
            ei = new SQLExpressionConstant(this.sp);
            switch (this.GetWayNode().Data)
            {
                case 0:	// INT COLOR   	
                    this.Get();
                    ((SQLExpressionConstant)ei).AddNumber(this.t.val, false);
                    break;
                case 1:	// UINT DOT    	
                    this.Get();
                    ((SQLExpressionConstant)ei).AddNumber(this.t.val, false);
                    break;
                case 2:	// NULL	
                    this.Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Null", false);
                    break;
                case 3:	// <string literal> 	
                    AstTokenString str;
                    this.stringLiteral(out str);
                    ((SQLExpressionConstant)ei).Add(str);
                    break;
                case 4:	// TRUE	
                    this.Get();
                    ((SQLExpressionConstant)ei).AddNumber(this.t.val, false);
                    break;
                case 5:	// FALSE	
                    this.Get();
                    ((SQLExpressionConstant)ei).AddString(this.t.val, false);
                    break;
                // For a system variable, the keyword text is taken from t after systemVariable
                // returns.
                case 6:	// <system variable>	
                    this.systemVariable();
                    ((SQLExpressionConstant)ei).AddKeyword(this.t.val, false);
                    break;
                case 7:	// CURRENT_TIMESTAMP	
                    this.Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Current_TimeStamp", false);
                    break;
                case 8:	// CURRENT_USER	
                    this.Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Current_User", false);
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// Up to three name parts, each inserted at the front as in dbObject. The outer decision
        /// says a table qualifier is present, and the inner one says another qualifier comes before
        /// it. Example: "db.tbl.col" gives [col, tbl, db], and a plain "col" gives [col]. Each Get
        /// after a qualifier consumes its separator.
        /// </summary>
        public void dbColumn(out SQLObjectColumn c)
        {
            c = new SQLObjectColumn(this.sp);
            AstTokenIdentifier id;
            if (this.GetWayNode().Data == 1)
            {
                if (this.GetWayNode().Data == 1)
                {
                    // [ <identifier>.
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// <identifier>	
                            this.identifier(out id);
                            c.Insert(0, id);
                            break;
                        case 1:	// <identifier for temp tables>	
                            c.InsertIdentifier(0, "", false);
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    this.Get();
                }
                // <identifier>.
                this.identifier(out id);
                c.Insert(0, id);
                this.Get();
            }
            // <identifier>
            this.identifier(out id);
            c.Insert(0, id);
        }

        /// <summary>
        /// Three groups of functions. In each, the name comes from the text of the consumed name
        /// token and becomes a one-part SQLQualifiedName.
        /// </summary>
        public void SQLAggregateFunction(out SQLExpressionItem ei)
        {
            SQLExpressionAggregate aggregateParam;
            SQLQualifiedName fName;
            int w = this.GetWayNode().Data;
            switch (w)
            {
                // AVG, SUM, MIN, MAX and COUNT. The Get after the name consumes the opening
                // bracket. ALL is consumed but not recorded, leaving Prefix as constructed, so
                // "SUM(ALL x)" and "SUM(x)" build the same node. DISTINCT sets Prefix. One
                // argument follows, then the closing bracket.
                case 0:
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// AVG
                            this.Get();
                            break;
                        case 1:	// SUM
                            this.Get();
                            break;
                        case 2:	// MIN
                            this.Get();
                            break;
                        case 3:	// MAX
                            this.Get();
                            break;
                        case 4:	// COUNT
                            this.Get();
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    aggregateParam = new SQLExpressionAggregate1ParamWPrefix(this.sp);
                    ei = aggregateParam;
                    aggregateParam.FuncName = new SQLQualifiedName(this.sp);
                    aggregateParam.FuncName.Add(new AstTokenIdentifier(this.sp, this.t.val));
                    this.Get();
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// <expression>
                            break;
                        case 1:	// ALL
                            this.Get();
                            break;
                        case 2:	// DISTINCT
                            this.Get();
                            ((SQLExpressionAggregate1ParamWPrefix)aggregateParam).Prefix = SQLAggregateParamPrefixes.Distinct;
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    this.expression(out ((SQLExpressionAggregate1ParamWPrefix)aggregateParam).Param);
                    this.Get();
                    break;
                // Ten statistical and bitwise functions. They take one argument between the
                // bracket tokens and have no ALL or DISTINCT prefix.
                case 1:
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// VAR_POP
                            this.Get();
                            break;
                        case 1:	// VAR_SAMP
                            this.Get();
                            break;
                        case 2:	// VARIANCE
                            this.Get();
                            break;
                        case 3:	// STD
                            this.Get();
                            break;
                        case 4:	// STDDEV
                            this.Get();
                            break;
                        case 5:	// BIT_OR
                            this.Get();
                            break;
                        case 6:	// BIT_AND
                            this.Get();
                            break;
                        case 7:	// BIT_XOR
                            this.Get();
                            break;
                        case 8:	// STDDEV_POP
                            this.Get();
                            break;
                        case 9:	// STDDEV_SAMP
                            this.Get();
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    aggregateParam = new SQLExpressionAggregate1Param(this.sp);
                    ei = aggregateParam;
                    aggregateParam.FuncName = new SQLQualifiedName(this.sp);
                    aggregateParam.FuncName.Add(new AstTokenIdentifier(this.sp, this.t.val));
                    this.Get();
                    this.expression(out ((SQLExpressionAggregate1Param)aggregateParam).Param);
                    this.Get();
                    break;
                // A standard function: the name token, then the opening bracket. The no-parameter
                // branch consumes one token inside the brackets and builds a bare
                // SQLExpressionAggregate. The other branch handles the prefix as in the first
                // group. The Get after the switch consumes the closing bracket for both.
                case 2:	// <standard function>
                    this.Get();
                    fName = new SQLQualifiedName(this.sp);
                    fName.Add(new AstTokenIdentifier(this.sp, this.t.val));
                    this.Get();
                    switch (this.GetWayNode().Data)
                    {
                        case 0:	// <none param>
                            this.Get();
                            aggregateParam = new SQLExpressionAggregate(this.sp);
                            ei = aggregateParam;
                            aggregateParam.FuncName = fName;
                            break;
                        case 1:	// <>
                            aggregateParam = new SQLExpressionAggregate1ParamWPrefix(this.sp);
                            ei = aggregateParam;
                            aggregateParam.FuncName = fName;
                            switch (this.GetWayNode().Data)
                            {
                                case 0:	// <expression>
                                    break;
                                case 1:	// ALL
                                    this.Get();
                                    break;
                                case 2:	// DISTINCT
                                    this.Get();
                                    ((SQLExpressionAggregate1ParamWPrefix)aggregateParam).Prefix = SQLAggregateParamPrefixes.Distinct;
                                    break;
                                default:
                                    throw (new Exception("Inadmissible value."));
                            }
                            this.expression(out ((SQLExpressionAggregate1ParamWPrefix)aggregateParam).Param);
                            break;
                        default:
                            throw (new Exception("Inadmissible value."));
                    }
                    this.Get();
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }

        /// <summary>
        /// The first Get consumes CASE. In the simple form, a value is compared against tests that
        /// are plain expressions. In the searched form, each test is a logical expression. Each
        /// form parses one WHEN/THEN pair before its loop, so at least one is required, and pairs
        /// are appended in source order.
        /// </summary>
        public void caseFunction(out SQLExpressionItem ei)
        {
            SQLCaseFunctionItem cfi;
            SQLExpressionCaseFunction cf = new SQLExpressionCaseFunction(this.sp);
            ei = cf;
            this.Get();
            switch (this.GetWayNode().Data)
            {
                case 0:	// <expression item> <when part list>	
                    this.expression(out cf.Value);
                    // WHEN
                    cfi = new SQLCaseFunctionItem(this.sp);
                    cf.Add(cfi);
                    this.Get();
                    this.expression(out cfi.Test);
                    // THEN
                    this.Get();
                    this.expression(out cfi.Result);
                    // Each further pair repeats the same steps: the Get before the test consumes
                    // WHEN, and the Get before the result consumes THEN.
                    while (this.GetWayNode().Data == 1)// <when part list>   	
                    {
                        // WHEN
                        cfi = new SQLCaseFunctionItem(this.sp);
                        cf.Add(cfi);
                        this.Get();
                        this.expression(out cfi.Test);
                        // THEN
                        this.Get();
                        this.expression(out cfi.Result);
                    }
                    break;
                case 1:	// <when part> <when part list> 	
                    // WHEN
                    cfi = new SQLCaseFunctionItem(this.sp);
                    cf.Add(cfi);
                    this.Get();
                    this.expressionLogical(out cfi.Test);
                    // THEN
                    this.Get();
                    this.expression(out cfi.Result);
                    while (this.GetWayNode().Data == 1)// <when part list>  	
                    {
                        // WHEN
                        cfi = new SQLCaseFunctionItem(this.sp);
                        cf.Add(cfi); this.Get();
                        this.expressionLogical(out cfi.Test);
                        // THEN
                        this.Get();
                        this.expression(out cfi.Result);
                    }
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
            // The ELSE part is optional. The final Get consumes the token that closes the CASE
            // expression.
            if (this.GetWayNode().Data == 1) // [ELSE <expression>]	
            {
                this.Get();
                this.expression(out cf.ElseExpression);
            }
            this.Get();
        }

        /// <summary>
        /// The Gets consume, in order: the function keyword and opening bracket, then, after the
        /// operand, the keyword before the target type, and, after the type parsed by SQLType, the
        /// closing bracket.
        /// </summary>
        public void castFunction(out SQLExpressionItem ei)
        {
            SQLExpressionCast ce = new SQLExpressionCast(this.sp);
            ei = ce;
            this.Get();
            this.Get();
            this.expression(out ce.LExpression);
            this.Get();
            this.SQLType(out ce.CastToType);
            this.Get();
        }

        /// <summary>
        /// Builds no dedicated node. It re-creates the call as a flat AstNodeWithList inside a
        /// SQLExpressionNodeList, with fixed-spelling keywords and soft spaces. Example: a call
        /// with DISTINCT, arguments a and b, and a separator literal s yields Group_Concat (
        /// Distinct space a , space b space Separator space s ).
        /// </summary>
        public void groupConcatFunction(out SQLExpressionItem ei)
        {
            ei = new SQLExpressionNodeList(this.sp);
            AstNodeWithList n = new AstNodeWithList(this.sp);
            ((SQLExpressionNodeList)ei).Items = n;
            this.Get();
            this.Get();
            n.AddKeyword("Group_Concat", false);
            n.AddSymbol("(", false);
            if (this.GetWayNode().Data == 1)
            {
                this.Get();
                n.AddKeyword("Distinct", false);
                n.AddSpace(SQLSpaceKinds.Soft);
            }
            SQLExpressionItem e;
            this.expression(out e);
            n.Add(e);
            // After the first argument, each comma is consumed and re-emitted as "," plus a soft
            // space before the next expression.
            while (this.GetWayNode().Data == 1)
            {
                this.Get();
                this.expression(out e);
                n.AddSymbol(",", false);
                n.AddSpace(SQLSpaceKinds.Soft);
                n.Add(e);
            }
            // An ordering clause, when present, is parsed by orderByClause and added after a soft
            // space.
            if (this.GetWayNode().Data == 1)
            {
                SQLOrderByClause ob;
                this.orderByClause(out ob);
                n.AddSpace(SQLSpaceKinds.Soft);
                n.Add(ob);
            }
            // The Get consumes the separator keyword, stringLiteral reads the separator, and the
            // output uses the fixed spelling "Separator".
            if (this.GetWayNode().Data == 1)
            {
                this.Get();
                AstTokenString se;
                this.stringLiteral(out se);
                n.AddSpace(SQLSpaceKinds.Soft);
                n.AddKeyword("Separator", false);
                n.AddSpace(SQLSpaceKinds.Soft);
                n.Add(se);
            }
            this.Get();
            n.AddSymbol(")", false);
        }

        /// <summary>
        /// Handles only the form with an expression, a keyword and a name. The Gets consume the
        /// function keyword and opening bracket, the keyword before the name, and the closing
        /// bracket. Everything is parsed before the node is built, and the output list is Convert (
        /// e space Using space id ).
        /// </summary>
        public void convertFunction(out SQLExpressionItem ei)
        {
            AstNodeWithList n;
            this.Get();
            this.Get();
            SQLExpressionItem e;
            this.expression(out e);
            this.Get();
            AstTokenIdentifier id;
            this.identifier(out id);
            this.Get();
            ei = new SQLExpressionNodeList(this.sp);
            n = new AstNodeWithList(this.sp);
            ((SQLExpressionNodeList)ei).Items = n;
            n.AddKeyword("Convert", false);
            n.AddSymbol("(", false);
            n.Add(e);
            n.AddSpace(SQLSpaceKinds.Soft);
            n.AddKeyword("Using", false);
            n.AddSpace(SQLSpaceKinds.Soft);
            n.Add(id);
            n.AddSymbol(")", false);
        }

        /// <summary>
        /// Emits Interval, a soft space, the amount expression, another soft space, and then the
        /// unit. Each of the twenty units consumes one token and adds a keyword with fixed
        /// spelling. Example: "interval 3 day" yields Interval, space, 3, space, Day inside a
        /// SQLExpressionConstant, even though the amount may be any expression.
        /// </summary>
        public void intervalExpression(out SQLExpressionItem ei)
        {
            SQLExpressionItem e;
            SQLExpressionConstant c = new SQLExpressionConstant(this.sp);
            ei = c;
            this.Get();
            c.AddKeyword("Interval", false);
            c.AddSpace(SQLSpaceKinds.Soft);
            this.expression(out e);
            c.Add(e);
            c.AddSpace(SQLSpaceKinds.Soft);
            switch (this.GetWayNode().Data)
            {
                case 0:	// MICROSECOND
                    this.Get();
                    c.AddKeyword("Microsecond", false);
                    break;
                case 1:	// SECOND
                    this.Get();
                    c.AddKeyword("Second", false);
                    break;
                case 2:	// MINUTE
                    this.Get();
                    c.AddKeyword("Minute", false);
                    break;
                case 3:	// HOUR
                    this.Get();
                    c.AddKeyword("Hour", false);
                    break;
                case 4:	// DAY
                    this.Get();
                    c.AddKeyword("Day", false);
                    break;
                case 5:	// WEEK
                    this.Get();
                    c.AddKeyword("Week", false);
                    break;
                case 6:	// MONTH
                    this.Get();
                    c.AddKeyword("Month", false);
                    break;
                case 7:	// QUARTER
                    this.Get();
                    c.AddKeyword("Quarter", false);
                    break;
                case 8:	// YEAR
                    this.Get();
                    c.AddKeyword("Year", false);
                    break;
                case 9:	// SECOND_MICROSECOND
                    this.Get();
                    c.AddKeyword("Second_Microsecond", false);
                    break;
                case 10:	// MINUTE_MICROSECOND
                    this.Get();
                    c.AddKeyword("Minute_Microsecond", false);
                    break;
                case 11:	// MINUTE_SECOND
                    this.Get();
                    c.AddKeyword("Minute_Second", false);
                    break;
                case 12:	// HOUR_MICROSECOND
                    this.Get();
                    c.AddKeyword("Hour_Microsecond", false);
                    break;
                case 13:	// HOUR_SECOND
                    this.Get();
                    c.AddKeyword("Hour_Second", false);
                    break;
                case 14:	// HOUR_MINUTE
                    this.Get();
                    c.AddKeyword("Hour_Minute", false);
                    break;
                case 15:	// DAY_MICROSECOND
                    this.Get();
                    c.AddKeyword("Day_Microsecond", false);
                    break;
                case 16:	// DAY_SECOND
                    this.Get();
                    c.AddKeyword("Day_Second", false);
                    break;
                case 17:	// DAY_MINUTE
                    this.Get();
                    c.AddKeyword("Day_Minute", false);
                    break;
                case 18:	// DAY_HOUR
                    this.Get();
                    c.AddKeyword("Day_Hour", false);
                    break;
                case 19:	// YEAR_MONTH
                    this.Get();
                    c.AddKeyword("Year_Month", false);
                    break;
                default:
                    throw (new Exception("Inadmissible value."));
            }
        }
    }
}
