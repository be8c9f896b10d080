/*
 * Advances a set of candidate parse positions, held in a WayPointList, through the optional parts
 * (Opt), repetitions (Iter) and choices (Alt) of a query syntax. Single tokens are read with
 * Expect and larger pieces with the *WayCalc rule methods. Every helper takes the caller's ends
 * list, changes it in place and leaves in it the positions that can follow its construct, so
 * callers chain helpers one after another, as Alt5 runs Opt15 and then Opt20. Before taking a
 * branch, each helper asks CheckLAToken about the listed token numbers and tags the route with
 * AddWayNode and a branch index. Scratch lists are borrowed from Helpers.WayPointListCache and
 * handed back in finally blocks, and an empty ends list makes any helper return at once.
 */
namespace Stimulsoft.Database
{
    internal partial class MySQLParser : BaseParser
    {

        /// <summary>
        /// Passes the scanner and syntax provider straight to BaseParser. The helpers below keep no
        /// fields of their own; their only working state is the lists they borrow from the pool for
        /// a single call.
        /// </summary>
        public MySQLParser(BaseScanner AScanner, BaseSyntaxProvider ASyntaxProvider)
            : base(AScanner, ASyntaxProvider)
        {
        }

        #region Rules
        /// <summary>
        /// Makes token 25 optional. The route that skips it and the route that reads it both
        /// survive, so the caller gets positions both before and after a possible token 25. Opt3
        /// has the same body, so a change to one does not carry over to the other.
        /// </summary>
        protected void Opt1(WayPointList ends)
        {
            // With no positions, nothing can reach this construct, so the method returns before it
            // borrows a pooled list.
            if (ends.Count == 0)
                return;
            // This scratch list belongs to the pool. It must go back through Put in the finally
            // block and must not be used after that.
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                // This is a snapshot of the incoming positions, kept as the skip route while ends
                // goes on to try token 25.
                startNodes.CopyFrom(ends);
                // Branch 0 marks the skip route and branch 1 below marks the taken route, so the
                // two routes can be told apart later.
                AddWayNode(startNodes, 0);
                // The taking branch runs only when CheckLAToken accepts token 25 for ends.
                // Otherwise ends is not touched here and only the snapshot is added back.
                if (CheckLAToken(ends, 25))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 25);
                }
                // Merges the skip route back in. For example, if ends starts with 2 positions,
                // startNodes copies both, and after this line ends holds whatever Expect left plus
                // those 2 skip positions.
                ends.AddFrom(startNodes);
            }
            finally
            {
                // The list goes back to the pool even when Expect or a nested rule throws.
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional orderByClause, entered when CheckLAToken accepts token 26. Opt5 has this
        /// exact body.
        /// </summary>
        protected void Opt2(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 26))
                {
                    AddWayNode(ends, 1);
                    // Unlike Opt1, no Expect runs here. Token 26 is only checked, and ends goes
                    // straight into orderByClauseWayCalc.
                    orderByClauseWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        protected void Opt3(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 25))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 25);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Zero or more repetitions of token 31, an optional token 32 from Opt4, and then a
        /// subQueryExpression. startNodes gathers the exit positions after each finished repetition
        /// and becomes the result.
        /// </summary>
        protected void Iter1(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                // The exit after zero repetitions is the untouched input, tagged as branch 0.
                AddWayNode(startNodes, 0);
                // The do-while ends only once ends is empty. Each pass that accepts token 31
                // pushes ends through one more repetition, and the positions reached are kept as
                // extra exits before the next pass.
                do
                {
                    if (CheckLAToken(ends, 31))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 31);
                        // Opt4 runs before the subquery, so the subquery rule sees positions both
                        // with and without token 32.
                        Opt4(ends);
                        subQueryExpressionWayCalc(ends);
                        // Adds the positions after this repetition to the exit set with branch 0.
                        // After two repetitions, startNodes holds exits after zero, one and two.
                        ListAddWithWayNode(startNodes, ends, 0);
                    }
                } while (ends.Count != 0);
                // By the loop condition ends is empty here, so after MoveFrom it carries just the
                // collected exits.
                ends.MoveFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional token 32 whose skip route is not always tagged. Branch 0 is recorded only
        /// when the snapshot passes the check for tokens 46 or 33.
        /// </summary>
        protected void Opt4(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                // The check runs against startNodes rather than ends, so the skip route is judged
                // on the snapshot taken before token 32 is read.
                if (CheckLAToken(startNodes, 46, 33))
                {
                    AddWayNode(startNodes, 0);
                }
                if (CheckLAToken(ends, 32))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 32);
                }
                // If the skip check failed, startNodes is still the untagged snapshot, and it is
                // merged back in all the same.
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Zero or more orderByItem entries, each led by token 28. Iter5 has the same shape with
        /// expression, and Iter7 has it with selectItem.
        /// </summary>
        protected void Iter2(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                do
                {
                    if (CheckLAToken(ends, 28))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 28);
                        orderByItemWayCalc(ends);
                        // The positions after each token-28 item join the exit set. A list of
                        // three items therefore yields exits after zero, one, two and three extra
                        // items.
                        ListAddWithWayNode(startNodes, ends, 0);
                    }
                } while (ends.Count != 0);
                ends.MoveFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Same body as Opt2: an optional orderByClause entered on token 26.
        /// </summary>
        protected void Opt5(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 26))
                {
                    AddWayNode(ends, 1);
                    orderByClauseWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional choice between tokens 30 and 29. The gate accepts either one, and Alt1 then
        /// decides which is read.
        /// </summary>
        protected void Opt6(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                // The gate lists both tokens, so Alt1 is entered whenever either of its branches
                // could apply. Alt1 checks each token again on its own.
                if (CheckLAToken(ends, 30, 29))
                {
                    AddWayNode(ends, 1);
                    Alt1(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// A choice of token 29 (branch 0) or token 30 (branch 1). Each branch starts from a fresh
        /// copy of the incoming positions, and the results of every branch that passes its check
        /// are pooled, so both are followed when both checks pass.
        /// </summary>
        protected void Alt1(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                // startNodes takes over the incoming positions. ends is reloaded from it before
                // each branch, so one branch's Expect cannot change what the next branch starts
                // from.
                startNodes.MoveFrom(ends);
                // A second pooled list. It is returned in its own inner finally, before startNodes
                // is returned in the outer one.
                WayPointList altResult = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 29))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 29);
                        // Saves this branch's end positions now, because the next CopyFrom
                        // overwrites ends.
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 30))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 30);
                        altResult.AddFrom(ends);
                    }
                    // ends receives the pooled results of the branches that were taken, in place
                    // of the starting positions.
                    ends.MoveFrom(altResult);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altResult);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// A query operand. Either a querySpecification is read when token 46 is accepted, or token
        /// 33 is followed by a nested queryExpression and then token 34.
        /// </summary>
        protected void Alt2(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.MoveFrom(ends);
                WayPointList altResult = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 46))
                    {
                        AddWayNode(ends, 0);
                        // Token 46 is checked but not read here; ends goes straight into
                        // querySpecificationWayCalc.
                        querySpecificationWayCalc(ends);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 33))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 33);
                        // Calling back into queryExpressionWayCalc lets this branch nest inside
                        // itself. Token 34 is expected after the nested part.
                        queryExpressionWayCalc(ends);
                        Expect(ends, 34);
                        altResult.AddFrom(ends);
                    }
                    ends.MoveFrom(altResult);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altResult);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional fromClause, gated on token 73. The token itself is passed on to
        /// fromClauseWayCalc rather than read here.
        /// </summary>
        protected void Opt7(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 73))
                {
                    AddWayNode(ends, 1);
                    fromClauseWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional token 35 followed by a logical expression. Opt10 has the same form with
        /// token 36.
        /// </summary>
        protected void Opt8(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 35))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 35);
                    // The expression continues from the positions left after token 35, so only
                    // routes that read 35 reach it.
                    expressionLogicalWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional groupByList gated on token 67. Nothing is read here before the rule call.
        /// </summary>
        protected void Opt9(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 67))
                {
                    AddWayNode(ends, 1);
                    groupByListWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional token 36 followed by a logical expression, built the same way as Opt8.
        /// </summary>
        protected void Opt10(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 36))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 36);
                    expressionLogicalWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional limitClause, entered when CheckLAToken accepts token 44.
        /// </summary>
        protected void Opt11(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 44))
                {
                    AddWayNode(ends, 1);
                    limitClauseWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional procedureClause, entered when CheckLAToken accepts token 43.
        /// </summary>
        protected void Opt12(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 43))
                {
                    AddWayNode(ends, 1);
                    procedureClauseWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional lockClause that opens on token 39 or 37. Alt7 below tests the same two
        /// tokens as the starts of its two sequences.
        /// </summary>
        protected void Opt13(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 39, 37))
                {
                    AddWayNode(ends, 1);
                    lockClauseWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// A four-way choice. Tokens 32, 47 and 48 are branches 0 to 2, and branch 3 reads nothing
        /// and is always taken. Because branch 3 has no condition, the result always holds the
        /// incoming positions tagged 3, even when one of the tokens is also accepted.
        /// </summary>
        protected void Alt3(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.MoveFrom(ends);
                WayPointList altResult = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(startNodes);
                    // Each token branch reloads ends from startNodes first, so a passed check on
                    // one branch does not shift the start of the next.
                    if (CheckLAToken(ends, 32))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 32);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 47))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 47);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 48))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 48);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    // There is no CheckLAToken here. The empty branch joins altResult on every
                    // call, and that is what makes the whole choice optional.
                    AddWayNode(ends, 3);
                    altResult.AddFrom(ends);
                    ends.MoveFrom(altResult);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altResult);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Zero or more of the eight tokens 49 to 56, in any order and any count, with Alt4 picking
        /// which one each pass reads.
        /// </summary>
        protected void Iter3(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                do
                {
                    // The gate lists the same eight tokens as Alt4's branches, in a different
                    // order. A token added to Alt4 must also be added here, or it is never
                    // reached.
                    if (CheckLAToken(ends, 51, 52, 54, 55, 53, 50, 56, 49))
                    {
                        AddWayNode(ends, 1);
                        Alt4(ends);
                        ListAddWithWayNode(startNodes, ends, 0);
                    }
                } while (ends.Count != 0);
                ends.MoveFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// One of tokens 49 to 56. The branch index equals the token minus 49, so token 53 is
        /// recorded as branch 4 and token 56 as branch 7.
        /// </summary>
        protected void Alt4(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.MoveFrom(ends);
                WayPointList altResult = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 49))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 49);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 50))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 50);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 51))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 51);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 52))
                    {
                        AddWayNode(ends, 3);
                        Expect(ends, 52);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 53))
                    {
                        AddWayNode(ends, 4);
                        Expect(ends, 53);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 54))
                    {
                        AddWayNode(ends, 5);
                        Expect(ends, 54);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 55))
                    {
                        AddWayNode(ends, 6);
                        Expect(ends, 55);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 56))
                    {
                        AddWayNode(ends, 7);
                        Expect(ends, 56);
                        altResult.AddFrom(ends);
                    }
                    ends.MoveFrom(altResult);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altResult);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional construct opened by token 57. The gate checks 57, and Alt5 then chooses
        /// between its two forms, both of which start with 57.
        /// </summary>
        protected void Opt14(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 57))
                {
                    AddWayNode(ends, 1);
                    Alt5(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Two alternatives that both begin with token 57. Branch 0 goes on with 58, a string
        /// literal, and the optional Opt15 and Opt20 parts; branch 1 goes on with 66 and a string
        /// literal.
        /// </summary>
        protected void Alt5(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.MoveFrom(ends);
                WayPointList altResult = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(startNodes);
                    // Both branches pass the same check for 57, so both run from the same copy.
                    // They part only at the second token, 58 or 66.
                    if (CheckLAToken(ends, 57))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 57);
                        Expect(ends, 58);
                        stringLiteralWayCalc(ends);
                        // Opt15 runs before Opt20, so the optional part that opens on token 59 can
                        // only come before the one that opens on 64.
                        Opt15(ends);
                        Opt20(ends);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 57))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 57);
                        Expect(ends, 66);
                        stringLiteralWayCalc(ends);
                        altResult.AddFrom(ends);
                    }
                    ends.MoveFrom(altResult);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altResult);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional token 59 followed by three optional parts in a fixed order: Opt16 (token
        /// 60), Opt17 (tokens 61 and 62) and Opt19 (token 63). Each part can be left out on its
        /// own.
        /// </summary>
        protected void Opt15(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 59))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 59);
                    // Each optional part gets the positions produced by the one before, which
                    // keeps them in sequence. For example, the token-63 part can follow the
                    // token-60 part, but not the other way round.
                    Opt16(ends);
                    Opt17(ends);
                    Opt19(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional token 60, then token 27 and a string literal. Opt22 has exactly the same
        /// body but is reached from Opt20.
        /// </summary>
        protected void Opt16(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 60))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 60);
                    Expect(ends, 27);
                    stringLiteralWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional part made of an optional token 61 (from Opt18), then token 62, token 27 and
        /// a string literal. The gate accepts 62 or 61, so it opens whether or not the leading 61
        /// is present.
        /// </summary>
        protected void Opt17(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 62, 61))
                {
                    AddWayNode(ends, 1);
                    // Opt18 keeps both routes, with and without token 61, so the Expect for 62
                    // below works on positions from both.
                    Opt18(ends);
                    Expect(ends, 62);
                    Expect(ends, 27);
                    stringLiteralWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional token 61 whose skip route is tagged only when the snapshot passes the check
        /// for token 62. Token 62 is what Opt17 expects right after this option.
        /// </summary>
        protected void Opt18(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                if (CheckLAToken(startNodes, 62))
                {
                    AddWayNode(startNodes, 0);
                }
                if (CheckLAToken(ends, 61))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 61);
                }
                // An untagged snapshot is still merged back when the check for 62 fails, just as
                // in Opt4.
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional token 63, then token 27 and a string literal, in the same form as Opt16 and
        /// Opt21.
        /// </summary>
        protected void Opt19(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 63))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 63);
                    Expect(ends, 27);
                    stringLiteralWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional token 64 followed by two optional parts: Opt21 (token 65) and then Opt22
        /// (token 60).
        /// </summary>
        protected void Opt20(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 64))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 64);
                    Opt21(ends);
                    Opt22(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional token 65, then token 27 and a string literal.
        /// </summary>
        protected void Opt21(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 65))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 65);
                    Expect(ends, 27);
                    stringLiteralWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Same body as Opt16: an optional token 60, then token 27 and a string literal.
        /// </summary>
        protected void Opt22(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 60))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 60);
                    Expect(ends, 27);
                    stringLiteralWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional tableSource behind a 25-token gate. The gate is the set of tokens Alt8
        /// checks across all three of its branches, with 33 added.
        /// </summary>
        protected void Opt23(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                // If tableSource gains a new starting token, this list must gain it as well, or
                // the option is skipped whenever that token comes up.
                if (CheckLAToken(ends, 22, 21, 23, 78, 214, 9, 14, 5, 11, 24, 86, 17, 10, 77, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179, 33))
                {
                    AddWayNode(ends, 1);
                    tableSourceWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Zero or more expressionAnd parts, each led by token 82. The exits after every stage are
        /// collected in startNodes, as in Iter1.
        /// </summary>
        protected void Iter4(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                do
                {
                    if (CheckLAToken(ends, 82))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 82);
                        expressionAndWayCalc(ends);
                        ListAddWithWayNode(startNodes, ends, 0);
                    }
                } while (ends.Count != 0);
                ends.MoveFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Token 28 followed by an expression, repeated zero or more times; the shape is the same
        /// as Iter2 and Iter7.
        /// </summary>
        protected void Iter5(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                do
                {
                    if (CheckLAToken(ends, 28))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 28);
                        expressionWayCalc(ends);
                        ListAddWithWayNode(startNodes, ends, 0);
                    }
                } while (ends.Count != 0);
                ends.MoveFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional fixed pair: token 68 followed by token 69, both read through Expect on the
        /// same route.
        /// </summary>
        protected void Opt24(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 68))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 68);
                    Expect(ends, 69);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Three forms that all open with token 1: "1 45 1" as branch 0, "1 28 1" as branch 1, and
        /// a lone "1" as branch 2. All three pass the same check, so all are followed from the same
        /// start.
        /// </summary>
        protected void Alt6(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.MoveFrom(ends);
                WayPointList altResult = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 1))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 1);
                        Expect(ends, 45);
                        Expect(ends, 1);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 1))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 1);
                        Expect(ends, 28);
                        Expect(ends, 1);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    // Branch 2 is a prefix of the other two. For the tokens 1 45 1, branch 0 reads
                    // all three while branch 2 reads only the first, so altResult can hold
                    // positions after one token and after three.
                    if (CheckLAToken(ends, 1))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 1);
                        altResult.AddFrom(ends);
                    }
                    ends.MoveFrom(altResult);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altResult);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Two fixed token sequences: 37 38 as branch 0, or 39 40 41 42 as branch 1.
        /// </summary>
        protected void Alt7(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.MoveFrom(ends);
                WayPointList altResult = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 37))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 37);
                        Expect(ends, 38);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 39))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 39);
                        Expect(ends, 40);
                        Expect(ends, 41);
                        Expect(ends, 42);
                        altResult.AddFrom(ends);
                    }
                    ends.MoveFrom(altResult);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altResult);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Three choices: a dbObject when one of the 22 listed tokens is accepted, the single token
        /// 77, or the single token 78.
        /// </summary>
        protected void Alt8(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.MoveFrom(ends);
                WayPointList altResult = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(startNodes);
                    // Opt27 gates identifierWayCalc on this same list minus 180.
                    if (CheckLAToken(ends, 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179))
                    {
                        AddWayNode(ends, 0);
                        dbObjectWayCalc(ends);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 77))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 77);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 78))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 78);
                        altResult.AddFrom(ends);
                    }
                    ends.MoveFrom(altResult);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altResult);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional list made of one Alt9 item followed by Iter6's token-28-led items. The route
        /// that skips the list is tagged only when the snapshot passes the check for token 34, and
        /// Iter6 applies the same test to its own zero-item exit.
        /// </summary>
        protected void Opt25(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                if (CheckLAToken(startNodes, 34))
                {
                    AddWayNode(startNodes, 0);
                }
                // This gate is the same token list as Alt9's branch 0, so the list is entered
                // whenever at least the expressionLogical branch can apply.
                if (CheckLAToken(ends, 179, 216, 182, 210, 189, 90, 197, 102, 100, 204, 211, 184, 16, 5, 13, 22, 191, 186, 20, 226, 4, 93, 222, 3, 213, 96, 192, 199, 87, 33, 78, 97, 9, 101, 180, 124, 223, 1, 196, 40, 89, 220, 11, 200, 92, 198, 225, 88, 17, 21, 206, 85, 185, 214, 127, 202, 86, 217, 195, 194, 14, 77, 18, 207, 224, 193, 7, 181, 208, 103, 23, 203, 201, 6, 24, 187, 209, 12, 221, 190, 19, 205, 212, 15, 188, 84, 2, 218, 10, 183, 219))
                {
                    AddWayNode(ends, 1);
                    Alt9(ends);
                    // Iter6 continues from every position Alt9 produced, whichever branch it came
                    // from.
                    Iter6(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An item read either as a logical expression (branch 0) or as a plain expression (branch
        /// 1). Each of branch 1's 75 listed tokens also appears in branch 0's 91, so whenever
        /// branch 1 passes its check, branch 0 is tried too and both results are kept.
        /// </summary>
        protected void Alt9(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.MoveFrom(ends);
                WayPointList altResult = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(startNodes);
                    if (CheckLAToken(ends, 179, 216, 182, 210, 189, 90, 197, 102, 100, 204, 211, 184, 16, 5, 13, 22, 191, 186, 20, 226, 4, 93, 222, 3, 213, 96, 192, 199, 87, 33, 78, 97, 9, 101, 180, 124, 223, 1, 196, 40, 89, 220, 11, 200, 92, 198, 225, 88, 17, 21, 206, 85, 185, 214, 127, 202, 86, 217, 195, 194, 14, 77, 18, 207, 224, 193, 7, 181, 208, 103, 23, 203, 201, 6, 24, 187, 209, 12, 221, 190, 19, 205, 212, 15, 188, 84, 2, 218, 10, 183, 219))
                    {
                        AddWayNode(ends, 0);
                        expressionLogicalWayCalc(ends);
                        altResult.AddFrom(ends);
                    }
                    ends.CopyFrom(startNodes);
                    // Adding a token to this list without adding it to branch 0's list would break
                    // the subset relation above.
                    if (CheckLAToken(ends, 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 78, 86, 22, 16, 206, 217, 210, 100, 97, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 96, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181))
                    {
                        AddWayNode(ends, 1);
                        expressionWayCalc(ends);
                        altResult.AddFrom(ends);
                    }
                    ends.MoveFrom(altResult);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altResult);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Zero or more token-28 items, each an expression. The exit before any item is tagged only
        /// when the snapshot passes the check for token 34.
        /// </summary>
        protected void Iter6(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                // Only the zero-item exit is conditional. Exits after one or more items are added
                // with branch 0 by ListAddWithWayNode in every case.
                if (CheckLAToken(startNodes, 34))
                {
                    AddWayNode(startNodes, 0);
                }
                do
                {
                    if (CheckLAToken(ends, 28))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 28);
                        expressionWayCalc(ends);
                        ListAddWithWayNode(startNodes, ends, 0);
                    }
                } while (ends.Count != 0);
                ends.MoveFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional select list: a selectItem followed by Iter7's token-28-led items. Its gate
        /// holds the same tokens as Alt9's branch 1, plus 70.
        /// </summary>
        protected void Opt26(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                if (CheckLAToken(ends, 183, 179, 33, 192, 23, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 70, 78, 86, 22, 16, 206, 217, 100, 97, 2, 195, 216, 1, 101, 188, 189, 210, 15, 18, 203, 214, 201, 17, 212, 96, 198, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 11, 187, 9, 204, 20, 209, 13, 190, 87, 182, 213, 127, 24, 202, 19, 199, 186, 200, 181))
                {
                    AddWayNode(ends, 1);
                    // The first item is read without a leading token 28. Only the items that
                    // follow, handled by Iter7, need it.
                    selectItemWayCalc(ends);
                    Iter7(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// Repeats token 28 then selectItem, collecting the exits after each item into startNodes,
        /// which becomes the result.
        /// </summary>
        protected void Iter7(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                AddWayNode(startNodes, 0);
                do
                {
                    if (CheckLAToken(ends, 28))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 28);
                        selectItemWayCalc(ends);
                        ListAddWithWayNode(startNodes, ends, 0);
                    }
                } while (ends.Count != 0);
                ends.MoveFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }

        /// <summary>
        /// An optional identifier. The skip route gets branch 0 only when the snapshot passes the
        /// check for token 7.
        /// </summary>
        protected void Opt27(WayPointList ends)
        {
            if (ends.Count == 0)
                return;
            WayPointList startNodes = Helpers.WayPointListCache.Get();
            try
            {
                startNodes.CopyFrom(ends);
                if (CheckLAToken(startNodes, 7))
                {
                    AddWayNode(startNodes, 0);
                }
                // These are the tokens identifierWayCalc is entered on: Alt8's dbObject list
                // without 180.
                if (CheckLAToken(ends, 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179))
                {
                    AddWayNode(ends, 1);
                    identifierWayCalc(ends);
                }
                ends.AddFrom(startNodes);
            }
            finally
            {
                Helpers.WayPointListCache.Put(startNodes);
            }
        }
        #endregion
    }
}
