namespace Stimulsoft.Database
{
    /// <summary>
    /// The way rules of the MySQL grammar that the other parts of the parser call and no part holds:
    /// the tails of a predicate (IS, LIKE, BETWEEN, IN), the comparison and set operators, the
    /// additive and multiplicative chains, prefix operators, terms, constants, column names and
    /// aggregates. Each records the way nodes in the order in which the building rules of
    /// MySQLParser.BuildingRules.cs read them back.
    /// </summary>
    internal partial class MySQLParser
    {
        #region Token sets
        /// <summary>
        /// The tokens that may start an expression (the set that Alt28 and Alt46 check).
        /// </summary>
        private static readonly int[] expressionStart = { 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 78, 86, 22, 16, 206, 217, 210, 100, 97, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 96, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181 };

        /// <summary>
        /// The tokens that may start a term: those of an expression without the prefix operators + - ~.
        /// </summary>
        private static readonly int[] termStart = { 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 78, 86, 22, 16, 206, 217, 210, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181 };

        /// <summary>
        /// The tokens that may start an identifier (the set that Opt27 checks).
        /// </summary>
        private static readonly int[] identifierStart = { 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179 };

        /// <summary>
        /// The tokens that may start a constant: numbers, NULL, a string with its character set,
        /// hexadecimal and ODBC date literals, system variables, CURRENT_TIMESTAMP and CURRENT_USER.
        /// </summary>
        /// <summary>
        /// The tokens that may start a string literal: the string, or the character set before it.
        /// </summary>
        private static readonly int[] stringStart = { 7, 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179 };

        private static readonly int[] constantStart = { 1, 2, 89, 7, 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179, 6, 3, 181, 182, 183, 184, 185, 186, 187, 188, 189, 190, 191, 192, 193, 194, 195, 196, 197, 198, 199, 200, 201, 202, 203, 204, 205, 206, 207, 208, 209, 210, 211, 212, 213, 216, 217 };

        /// <summary>
        /// The tokens that may start a column name: an identifier, or the dot of an empty qualifier.
        /// </summary>
        private static readonly int[] columnStart = { 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179, 180 };

        /// <summary>
        /// The tokens that may start a function call (the set that Alt8 checks).
        /// </summary>
        private static readonly int[] functionStart = { 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179, 77, 78 };

        /// <summary>
        /// The names that start an aggregate (AVG, SUM, MIN, MAX, COUNT and the ten of Alt43) or
        /// GROUP_CONCAT; the plain function call leaves them to their own rules.
        /// </summary>
        private static readonly int[] aggregateStart = { 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };

        private static readonly int[] systemVariableStart = { 181, 182, 183, 184, 185, 186, 187, 188, 189, 190, 191, 192, 193, 194, 195, 196, 197, 198, 199, 200, 201, 202, 203, 204, 205, 206, 207, 208, 209, 210, 211, 212, 213 };
        #endregion

        #region Rules
        /// <summary>
        /// [ NOT ] after IS.
        /// </summary>
        protected void Opt34(WayPointList ends)
        {
            OptNot(ends);
        }

        /// <summary>
        /// [ NOT ] before LIKE.
        /// </summary>
        protected void Opt35(WayPointList ends)
        {
            OptNot(ends);
        }

        /// <summary>
        /// [ ESCAPE expression ] after the LIKE pattern.
        /// </summary>
        protected void Opt36(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var skip = Helpers.WayPointListCache.Get();
            try
            {
                skip.CopyFrom(ends);
                AddWayNode(skip, 0);
                if (CheckLAToken(ends, 91)) { AddWayNode(ends, 1); Expect(ends, 91); expressionWayCalc(ends); }
                ends.AddFrom(skip);
            }
            finally
            {
                Helpers.WayPointListCache.Put(skip);
            }
        }

        /// <summary>
        /// [ NOT ] before BETWEEN.
        /// </summary>
        protected void Opt37(WayPointList ends)
        {
            OptNot(ends);
        }

        /// <summary>
        /// [ NOT ] before IN.
        /// </summary>
        protected void Opt38(WayPointList ends)
        {
            OptNot(ends);
        }

        private void OptNot(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var skip = Helpers.WayPointListCache.Get();
            try
            {
                skip.CopyFrom(ends);
                AddWayNode(skip, 0);
                if (CheckLAToken(ends, 84)) { AddWayNode(ends, 1); Expect(ends, 84); }
                ends.AddFrom(skip);
            }
            finally
            {
                Helpers.WayPointListCache.Put(skip);
            }
        }

        /// <summary>
        /// Inside IN ( ): a subquery (0) or a list of expressions (1).
        /// </summary>
        protected void Alt29(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();
            try
            {
                origin.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 46, 33)) { AddWayNode(ends, 0); subSelectStatementWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, expressionStart)) { AddWayNode(ends, 1); expressionsListWayCalc(ends); result.AddFrom(ends); }
                    ends.MoveFrom(result);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(result);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// The comparison operators, in the order of comparisonOperator's cases:
        /// = != &gt; &lt; &gt;= &lt;= !&lt; !&gt; &lt;&gt; &lt;=&gt;.
        /// </summary>
        protected void Alt30(WayPointList ends)
        {
            OneTokenOf(ends, 85, 219, 225, 222, 223, 220, 224, 221, 218, 226);
        }

        /// <summary>
        /// ALL, SOME or ANY before the subquery of a set comparison.
        /// </summary>
        protected void Alt31(WayPointList ends)
        {
            OneTokenOf(ends, 32, 94, 95);
        }

        /// <summary>
        /// The additive chain after the first factor: * ( ( + | - ) factor ).
        /// </summary>
        protected void Iter12(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var exits = Helpers.WayPointListCache.Get();
            try
            {
                exits.CopyFrom(ends);
                AddWayNode(exits, 0);
                do
                {
                    if (CheckLAToken(ends, 96, 97)) { AddWayNode(ends, 1); Alt32(ends); expressionFactorWayCalc(ends); ListAddWithWayNode(exits, ends, 0); }
                } while (ends.Count != 0);
                ends.MoveFrom(exits);
            }
            finally
            {
                Helpers.WayPointListCache.Put(exits);
            }
        }

        /// <summary>
        /// + or -.
        /// </summary>
        protected void Alt32(WayPointList ends)
        {
            OneTokenOf(ends, 96, 97);
        }

        /// <summary>
        /// The multiplicative chain after the first operand: * ( ( / | * | % ) unary ).
        /// </summary>
        protected void Iter13(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var exits = Helpers.WayPointListCache.Get();
            try
            {
                exits.CopyFrom(ends);
                AddWayNode(exits, 0);
                do
                {
                    if (CheckLAToken(ends, 98, 70, 99)) { AddWayNode(ends, 1); Alt33(ends); expressionUnaryWayCalc(ends); ListAddWithWayNode(exits, ends, 0); }
                } while (ends.Count != 0);
                ends.MoveFrom(exits);
            }
            finally
            {
                Helpers.WayPointListCache.Put(exits);
            }
        }

        /// <summary>
        /// / or * or %.
        /// </summary>
        protected void Alt33(WayPointList ends)
        {
            OneTokenOf(ends, 98, 70, 99);
        }

        /// <summary>
        /// A prefix operator before another unary expression (0) or a term (1).
        /// </summary>
        protected void Alt34(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();
            try
            {
                origin.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 96, 97, 100)) { AddWayNode(ends, 0); Alt35(ends); expressionUnaryWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, termStart)) { AddWayNode(ends, 1); expressionTermWayCalc(ends); result.AddFrom(ends); }
                    ends.MoveFrom(result);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(result);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// + or - or ~.
        /// </summary>
        protected void Alt35(WayPointList ends)
        {
            OneTokenOf(ends, 96, 97, 100);
        }

        /// <summary>
        /// The terms, in the order of expressionTerm's cases: ( expression ), constant, column,
        /// aggregate, function call, ( subquery ), CASE, CAST, GROUP_CONCAT, CONVERT, INTERVAL,
        /// the anonymous parameter ? [ number ] and the named parameter : ( identifier | number ).
        /// </summary>
        protected void Alt36(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();
            try
            {
                origin.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 33)) { AddWayNode(ends, 0); Expect(ends, 33); expressionWayCalc(ends); Expect(ends, 34); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, constantStart)) { AddWayNode(ends, 1); constantWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, columnStart)) { AddWayNode(ends, 2); dbColumnWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 9, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24)) { AddWayNode(ends, 3); SQLAggregateFunctionWayCalc(ends); result.AddFrom(ends); }
                    // The aggregate names and GROUP_CONCAT are left to their own branches, as the
                    // SQL-92 grammar leaves its aggregates, so that one call is not read twice.
                    ends.CopyFrom(origin); if (CheckLANotToken(ends, aggregateStart) && CheckLAToken(ends, functionStart)) { AddWayNode(ends, 4); SQLfunctionWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 33)) { AddWayNode(ends, 5); Expect(ends, 33); subSelectStatementWayCalc(ends); Expect(ends, 34); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 127)) { AddWayNode(ends, 6); caseFunctionWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 179)) { AddWayNode(ends, 7); castFunctionWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 10)) { AddWayNode(ends, 8); groupConcatFunctionWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 124)) { AddWayNode(ends, 9); convertFunctionWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 103)) { AddWayNode(ends, 10); intervalExpressionWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 101)) { AddWayNode(ends, 11); Expect(ends, 101); Opt39(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 102)) { AddWayNode(ends, 12); Expect(ends, 102); Alt37(ends); result.AddFrom(ends); }
                    ends.MoveFrom(result);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(result);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// [ number ] after the anonymous parameter symbol.
        /// </summary>
        protected void Opt39(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var skip = Helpers.WayPointListCache.Get();
            try
            {
                skip.CopyFrom(ends);
                AddWayNode(skip, 0);
                if (CheckLAToken(ends, 1)) { AddWayNode(ends, 1); Expect(ends, 1); }
                ends.AddFrom(skip);
            }
            finally
            {
                Helpers.WayPointListCache.Put(skip);
            }
        }

        /// <summary>
        /// The name of a named parameter: an identifier (0) or a number (1).
        /// </summary>
        protected void Alt37(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();
            try
            {
                origin.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, identifierStart)) { AddWayNode(ends, 0); identifierWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 1)) { AddWayNode(ends, 1); Expect(ends, 1); result.AddFrom(ends); }
                    ends.MoveFrom(result);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(result);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// The constants, in the order of constant's cases: integer, real, NULL, string literal,
        /// hexadecimal literal, ODBC date and time, system variable, CURRENT_TIMESTAMP, CURRENT_USER.
        /// </summary>
        protected void Alt38(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();
            try
            {
                origin.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 1)) { AddWayNode(ends, 0); Expect(ends, 1); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 2)) { AddWayNode(ends, 1); Expect(ends, 2); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 89)) { AddWayNode(ends, 2); Expect(ends, 89); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, stringStart)) { AddWayNode(ends, 3); stringLiteralWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 6)) { AddWayNode(ends, 4); Expect(ends, 6); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 3)) { AddWayNode(ends, 5); Expect(ends, 3); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, systemVariableStart)) { AddWayNode(ends, 6); systemVariableWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 216)) { AddWayNode(ends, 7); Expect(ends, 216); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 217)) { AddWayNode(ends, 8); Expect(ends, 217); result.AddFrom(ends); }
                    ends.MoveFrom(result);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(result);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// The qualifiers of a column: [ [ ( identifier | ) "." ] identifier "." ].
        /// </summary>
        protected void Opt40(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var skip = Helpers.WayPointListCache.Get();
            try
            {
                skip.CopyFrom(ends);
                AddWayNode(skip, 0);
                if (CheckLAToken(ends, columnStart)) { AddWayNode(ends, 1); Opt41(ends); identifierWayCalc(ends); Expect(ends, 180); }
                ends.AddFrom(skip);
            }
            finally
            {
                Helpers.WayPointListCache.Put(skip);
            }
        }

        protected void Opt41(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var skip = Helpers.WayPointListCache.Get();
            try
            {
                skip.CopyFrom(ends);
                if (CheckLAToken(skip, identifierStart)) AddWayNode(skip, 0);
                if (CheckLAToken(ends, columnStart)) { AddWayNode(ends, 1); Alt39(ends); Expect(ends, 180); }
                ends.AddFrom(skip);
            }
            finally
            {
                Helpers.WayPointListCache.Put(skip);
            }
        }

        /// <summary>
        /// The outermost qualifier: an identifier (0) or none (1), as for temporary tables.
        /// </summary>
        protected void Alt39(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();
            try
            {
                origin.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, identifierStart)) { AddWayNode(ends, 0); identifierWayCalc(ends); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 180)) { AddWayNode(ends, 1); result.AddFrom(ends); }
                    ends.MoveFrom(result);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(result);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// The aggregates, in the order of SQLAggregateFunction's cases: AVG, SUM, MIN or MAX with
        /// an optional ALL or DISTINCT (0); one of the statistical and bit aggregates (1); COUNT
        /// with * or an optionally prefixed expression (2).
        /// </summary>
        protected void Alt40(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();
            try
            {
                origin.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 9, 13, 11, 12)) { AddWayNode(ends, 0); Alt41(ends); Expect(ends, 33); Alt42(ends); expressionWayCalc(ends); Expect(ends, 34); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23)) { AddWayNode(ends, 1); Alt43(ends); Expect(ends, 33); expressionWayCalc(ends); Expect(ends, 34); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 24)) { AddWayNode(ends, 2); Expect(ends, 24); Expect(ends, 33); Alt44(ends); Expect(ends, 34); result.AddFrom(ends); }
                    ends.MoveFrom(result);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(result);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// AVG, SUM, MIN or MAX.
        /// </summary>
        protected void Alt41(WayPointList ends)
        {
            OneTokenOf(ends, 9, 13, 11, 12);
        }

        /// <summary>
        /// The prefix of an aggregate's argument: none (0), ALL (1) or DISTINCT (2).
        /// </summary>
        protected void Alt42(WayPointList ends)
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();
            try
            {
                origin.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, expressionStart)) { AddWayNode(ends, 0); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 32)) { AddWayNode(ends, 1); Expect(ends, 32); result.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, 47)) { AddWayNode(ends, 2); Expect(ends, 47); result.AddFrom(ends); }
                    ends.MoveFrom(result);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(result);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// One of the tokens, the way node telling which (its index in the list).
        /// </summary>
        private void OneTokenOf(WayPointList ends, params int[] kinds)
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();
            try
            {
                origin.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    for (int index = 0; index < kinds.Length; index++)
                    {
                        ends.CopyFrom(origin); if (CheckLAToken(ends, kinds[index])) { AddWayNode(ends, index); Expect(ends, kinds[index]); result.AddFrom(ends); }
                    }
                    ends.MoveFrom(result);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(result);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }
        #endregion
    }
}
