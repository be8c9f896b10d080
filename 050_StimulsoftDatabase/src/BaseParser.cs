using System;
using System.Collections.Generic;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The base of the dialects' SQL parsers. A parse runs in two passes. The way calculation
    /// (the ...WayCalc rules) follows every path through the grammar that the tokens allow at once,
    /// dropping a path at the first token it cannot take, and records on each path the choice it
    /// made at every branch (AddWayNode). Of the paths that end with the text, the first is then
    /// replayed by the building rules, which read its choices back in order (GetWayNode) while
    /// they consume the tokens (Get) and build the syntax tree.
    /// </summary>
    public abstract class BaseParser
    {
        #region Fields
        protected BaseScanner scanner;
        protected BaseSyntaxProvider sp;

        /// <summary>
        /// The token last consumed by Get, and the one after it.
        /// </summary>
        protected Token t;
        protected Token la;

        /// <summary>
        /// The server version the dialect's parser reads for (set by the syntax provider).
        /// </summary>
        public int ServerVersion { get; set; }

        /// <summary>
        /// Whether a predicate must have its left operand; without it a condition may start with its
        /// operator ("> 5", as the criteria grid writes one).
        /// </summary>
        protected bool fStrictLogicalExpressions = true;

        private List<Token> tokens = new List<Token>();
        private int tokenIndex;
        private List<WayNode> way = new List<WayNode>();
        private int wayIndex;
        private int farthestIndex;

        /// <summary>
        /// Whether a text is being read: the building rules of some dialects make their identifiers
        /// through the syntax provider, which must then not read with this parser again.
        /// </summary>
        internal bool IsParsing { get; private set; }
        #endregion

        #region Way calculation
        private Token TokenAt(int index)
        {
            return index < tokens.Count ? tokens[index] : tokens[tokens.Count - 1];
        }

        private static bool Contains(int[] kinds, int kind)
        {
            for (int index = 0; index < kinds.Length; index++)
            {
                if (kinds[index] == kind) return true;
            }
            return false;
        }

        /// <summary>
        /// Records the choice on every path of the list.
        /// </summary>
        protected void AddWayNode(WayPointList ways, int data)
        {
            for (int index = 0; index < ways.Count; index++)
            {
                var point = ways[index];
                point.Last = new WayNode(data, point.Last);
            }
        }

        /// <summary>
        /// Adds to the list a copy of each path of the other list, with the choice recorded on the copies only.
        /// </summary>
        protected void ListAddWithWayNode(WayPointList list, WayPointList ways, int data)
        {
            for (int index = 0; index < ways.Count; index++)
            {
                var point = Helpers.WayPointCache.Get();
                point.Assign(ways[index]);
                point.Last = new WayNode(data, point.Last);
                list.Add(point);
            }
        }

        /// <summary>
        /// Keeps the paths whose next token is one of the kinds; true when any is left.
        /// </summary>
        protected bool CheckLAToken(WayPointList ways, params int[] kinds)
        {
            ways.RemoveWhere(point => !Contains(kinds, TokenAt(point.TokenIndex).kind));
            return ways.Count > 0;
        }

        /// <summary>
        /// Keeps the paths whose next token is none of the kinds; true when any is left.
        /// </summary>
        protected bool CheckLANotToken(WayPointList ways, params int[] kinds)
        {
            ways.RemoveWhere(point => Contains(kinds, TokenAt(point.TokenIndex).kind));
            return ways.Count > 0;
        }

        /// <summary>
        /// Moves the paths whose next token is of the kind past it and drops the others.
        /// </summary>
        protected void Expect(WayPointList ways, int kind)
        {
            ways.RemoveWhere(point => TokenAt(point.TokenIndex).kind != kind);
            for (int index = 0; index < ways.Count; index++)
            {
                var point = ways[index];
                if (point.TokenIndex < tokens.Count - 1)
                    point.TokenIndex++;
                if (point.TokenIndex > farthestIndex)
                    farthestIndex = point.TokenIndex;
            }
        }
        #endregion

        #region Building
        /// <summary>
        /// Consumes the next token.
        /// </summary>
        protected void Get()
        {
            t = TokenAt(tokenIndex);
            if (tokenIndex < tokens.Count - 1)
                tokenIndex++;
            la = TokenAt(tokenIndex);
        }

        /// <summary>
        /// Returns the next choice of the path being built.
        /// </summary>
        protected WayNode GetWayNode()
        {
            if (wayIndex >= way.Count)
                throw new Exception("Inadmissible value.");
            return way[wayIndex++];
        }
        #endregion

        #region Parse
        /// <summary>
        /// Reads the whole text with one start rule: its way calculation and its building rule.
        /// Throws SQLError at the token where the last path stopped.
        /// </summary>
        internal T Parse<T>(string text, Action<WayPointList> wayCalc, Func<T> build)
        {
            IsParsing = true;
            try
            {
                return ParseText(text, wayCalc, build);
            }
            finally
            {
                IsParsing = false;
            }
        }

        private T ParseText<T>(string text, Action<WayPointList> wayCalc, Func<T> build)
        {
            tokens = scanner.ScanAll(text);
            farthestIndex = 0;

            var ways = Helpers.WayPointListCache.Get();
            try
            {
                var first = Helpers.WayPointCache.Get();
                first.TokenIndex = 0;
                first.Last = null;
                ways.Add(first);

                wayCalc(ways);
                ways.RemoveWhere(point => TokenAt(point.TokenIndex).kind != Helpers.eofSym);

                if (ways.Count == 0)
                {
                    var errorToken = TokenAt(farthestIndex);
                    throw new SQLError(
                        errorToken.kind == Helpers.eofSym
                            ? "Unexpected end of the SQL text."
                            : string.Format("Syntax error near \"{0}\" (line {1}, column {2}).", errorToken.val, errorToken.pos.line, errorToken.pos.col),
                        errorToken.val, errorToken.pos);
                }

                way = new List<WayNode>();
                for (var node = ways[0].Last; node != null; node = node.Prev)
                    way.Add(node);
                way.Reverse();
            }
            finally
            {
                Helpers.WayPointListCache.Put(ways);
            }

            wayIndex = 0;
            tokenIndex = 0;
            t = null;
            la = TokenAt(0);
            return build();
        }

        /// <summary>
        /// Whether the whole text reads as an identifier. Only the way is worked out: nothing is
        /// built, so this may run while the syntax tree is being written as text.
        /// </summary>
        internal bool ReadsAsIdentifier(string text)
        {
            IsParsing = true;
            var ways = Helpers.WayPointListCache.Get();
            try
            {
                tokens = scanner.ScanAll(text);
                farthestIndex = 0;
                var first = Helpers.WayPointCache.Get();
                first.TokenIndex = 0;
                first.Last = null;
                ways.Add(first);

                ParseIdentifierWayCalc(ways);
                ways.RemoveWhere(point => TokenAt(point.TokenIndex).kind != Helpers.eofSym);
                return ways.Count > 0;
            }
            finally
            {
                Helpers.WayPointListCache.Put(ways);
                IsParsing = false;
            }
        }

        public SQLSelectStatement ParseSelect(string text)
        {
            return Parse(text, ParseSelectWayCalc, ParseSelect);
        }

        public SQLDatabaseObject ParseObjectName(string text)
        {
            return Parse(text, ParseObjectNameWayCalc, ParseObjectName);
        }

        public SQLExpressionItem ParseExpression(string text)
        {
            return Parse(text, ParseExpressionWayCalc, ParseExpression);
        }

        public SQLSelectItem ParseSelectItem(string text)
        {
            return Parse(text, ParseSelectItemWayCalc, ParseSelectItem);
        }

        public SQLExpressionItem ParseLogicalExpression(string text)
        {
            return Parse(text, ParseLogicalExpressionWayCalc, ParseLogicalExpression);
        }

        public SQLFromSource ParseFromSource(string text)
        {
            return Parse(text, ParseFromSourceWayCalc, ParseFromSource);
        }

        public AstTokenIdentifier ParseIdentifier(string text)
        {
            return Parse(text, ParseIdentifierWayCalc, ParseIdentifier);
        }
        #endregion

        #region Start rules
        public abstract void ParseSelectWayCalc(WayPointList ways);

        public abstract SQLSelectStatement ParseSelect();

        public abstract void ParseObjectNameWayCalc(WayPointList ways);

        public abstract SQLDatabaseObject ParseObjectName();

        public abstract void ParseExpressionWayCalc(WayPointList ways);

        public abstract SQLExpressionItem ParseExpression();

        public abstract void ParseSelectItemWayCalc(WayPointList ways);

        public abstract SQLSelectItem ParseSelectItem();

        public abstract void ParseLogicalExpressionWayCalc(WayPointList ways);

        public abstract SQLExpressionItem ParseLogicalExpression();

        public abstract void ParseFromSourceWayCalc(WayPointList ways);

        public abstract SQLFromSource ParseFromSource();

        public abstract void ParseIdentifierWayCalc(WayPointList ways);

        public abstract AstTokenIdentifier ParseIdentifier();
        #endregion

        protected BaseParser(BaseScanner AScanner, BaseSyntaxProvider ASyntaxProvider)
        {
            scanner = AScanner;
            sp = ASyntaxProvider;
        }
    }
}
