/*
 * Advances a list of parse positions through grammar constructs of the parser, using one token of
 * lookahead, so the parser can work out where a partly read statement may continue. Each method
 * takes the current WayPointList and returns at once if it is empty. Otherwise it leaves in that
 * same list the positions reachable after its construct, and it tags each path it takes with
 * AddWayNode and a branch number. Alternatives replay the saved input once per branch and merge
 * the branches that matched. Repetitions and optional parts keep a skip path alongside the
 * consumed one. Scratch lists come from WayPointListCache, are handed back with Put in finally
 * blocks, and nested rules go to the *WayCalc methods or to other methods here.
 */
namespace Stimulsoft.Database
{
    internal partial class MySQLParser : BaseParser
    {
        /// <summary>
        /// Chooses among ten single-token branches whose branch number is the token minus 14:
        /// lookahead 19 takes branch 5, and Expect(ends, 19) consumes it. Each branch starts from
        /// its own copy of the saved input, so one branch cannot change what the next one sees.
        /// </summary>
        protected void Alt43(WayPointList ends) // FlowControl, L = 1
        {
            // An empty list means no live path reaches this point, and returning early also avoids
            // taking pooled lists from the cache for nothing.
            if (ends.Count == 0) return;

            // origin holds the incoming positions for the whole method; because it comes from the
            // pool, the finally below hands it back even when a branch throws.
            var origin = Helpers.WayPointListCache.Get();

            try
            {
                // Saves the input in origin; from here on, ends is only a working list that each
                // branch overwrites with CopyFrom.
                origin.MoveFrom(ends);

                // fresh1 accumulates, via AddFrom, the positions of each branch that matched, so
                // the results of several branches can be merged.
                var fresh1 = Helpers.WayPointListCache.Get();

                try
                {
                    // Restoring ends from origin before every check keeps the branches
                    // independent; without it, one branch's output would become the next branch's
                    // input.
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 14 })) { AddWayNode(ends, 0); Expect(ends, 14); fresh1.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 15 })) { AddWayNode(ends, 1); Expect(ends, 15); fresh1.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 16 })) { AddWayNode(ends, 2); Expect(ends, 16); fresh1.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 17 })) { AddWayNode(ends, 3); Expect(ends, 17); fresh1.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 18 })) { AddWayNode(ends, 4); Expect(ends, 18); fresh1.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 19 })) { AddWayNode(ends, 5); Expect(ends, 19); fresh1.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 20 })) { AddWayNode(ends, 6); Expect(ends, 20); fresh1.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 21 })) { AddWayNode(ends, 7); Expect(ends, 21); fresh1.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 22 })) { AddWayNode(ends, 8); Expect(ends, 22); fresh1.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 23 })) { AddWayNode(ends, 9); Expect(ends, 23); fresh1.AddFrom(ends); }

                    // Hands the merged results back to the caller through ends; when no branch
                    // matched, nothing was added to fresh1 here, and the methods in this file
                    // return at once on an empty list.
                    ends.MoveFrom(fresh1);
                }
                finally
                {
                    // The inner finally returns fresh1 before the outer finally returns origin, so
                    // the two pooled lists go back in reverse order of taking.
                    Helpers.WayPointListCache.Put(fresh1);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Two branches: token 70 alone, or a relational operator from Alt45 followed by an
        /// expression. The second branch's lookahead set is Alt45's branch 0 set plus 32 and 47,
        /// the tokens of Alt45's other two branches; lookahead 32, for example, enters branch 1
        /// here and then branch 1 of Alt45, which consumes it before expressionWayCalc runs.
        /// </summary>
        protected void Alt44(WayPointList ends) // and_op, L = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.MoveFrom(ends);

                var fresh2 = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 70 })) { AddWayNode(ends, 0); Expect(ends, 70); fresh2.AddFrom(ends); }
                    // Alt45 may consume nothing, through its branch 0, in which case
                    // expressionWayCalc starts at the current token.
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 32, 78, 86, 22, 16, 206, 217, 210, 100, 97, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 96, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 47, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181 })) { AddWayNode(ends, 1); Alt45(ends); expressionWayCalc(ends); fresh2.AddFrom(ends); }

                    ends.MoveFrom(fresh2);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(fresh2);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Branch 0 has no Expect, so it is an empty alternative that only tags the path and passes
        /// the positions through. It applies when the lookahead is already in the set this file
        /// checks before an expressionWayCalc call. Branches 1 and 2 each consume one token, 32 or
        /// 47.
        /// </summary>
        protected void Alt45(WayPointList ends) // relational_op, L = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.MoveFrom(ends);

                var fresh3 = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 78, 86, 22, 16, 206, 217, 210, 100, 97, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 96, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181 })) { AddWayNode(ends, 0); fresh3.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 32 })) { AddWayNode(ends, 1); Expect(ends, 32); fresh3.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 47 })) { AddWayNode(ends, 2); Expect(ends, 47); fresh3.AddFrom(ends); }

                    ends.MoveFrom(fresh3);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(fresh3);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Two shapes of the clause. Branch 0 opens with an expression before its first 128 and
        /// repeats through Iter14. Branch 1 opens directly with 128, reads between 128 and 129 with
        /// expressionLogicalWayCalc, and repeats through Iter15. Branch 0's set lacks 128, so
        /// lookahead 128 can only take branch 1.
        /// </summary>
        protected void Alt46(WayPointList ends) // WhenThenElseClause, L = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.MoveFrom(ends);

                var fresh4 = Helpers.WayPointListCache.Get();

                try
                {
                    // After the leading expression, one 128 … 129 pair is required before Iter14
                    // adds any further pairs.
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 78, 86, 22, 16, 206, 217, 210, 100, 97, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 96, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181 })) { AddWayNode(ends, 0); expressionWayCalc(ends); Expect(ends, 128); expressionWayCalc(ends); Expect(ends, 129); expressionWayCalc(ends); Iter14(ends); fresh4.AddFrom(ends); }
                    // The first pair is read here before Iter15, so this shape always has at least
                    // one pair.
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 128 })) { AddWayNode(ends, 1); Expect(ends, 128); expressionLogicalWayCalc(ends); Expect(ends, 129); expressionWayCalc(ends); Iter15(ends); fresh4.AddFrom(ends); }

                    ends.MoveFrom(fresh4);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(fresh4);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Loops over zero or more groups of 128, expression, 129, expression. origin gathers every
        /// point where the loop may stop: the input itself for zero repetitions, and the positions
        /// after each completed group, each added through ListAddWithWayNode with way node 0.
        /// </summary>
        protected void Iter14(WayPointList ends) // * ( "WHEN" expression "THEN" expression ), W = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                // CopyFrom rather than MoveFrom: ends must still hold the input so the loop can
                // try the first repetition from it.
                origin.CopyFrom(ends);
                // The zero-repetition exit is tagged only on lookahead 131 or 130, which match
                // Opt42: it skips on 131 and starts on 130.
                if (CheckLAToken(origin, new int[] { 131, 130 })) AddWayNode(origin, 0); // EmptyW
                
                // The loop ends only when ends becomes empty, and nothing in the body clears ends
                // directly, so termination depends on CheckLAToken and the calls in the branch
                // leaving no positions once no further 128 can be read.
                do
                {
                    if (CheckLAToken(ends, new int[] { 128 })) { AddWayNode(ends, 1); Expect(ends, 128); expressionWayCalc(ends); Expect(ends, 129); expressionWayCalc(ends); ListAddWithWayNode(origin, ends, 0); }
                } while (ends.Count != 0);
                
                // The result is the stop points collected in origin, not what the last pass left
                // in ends.
                ends.MoveFrom(origin);
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Same loop as Iter14, except that the part after 128 goes through
        /// expressionLogicalWayCalc; the exit set {131, 130} is the same, so both clause shapes
        /// share the same exit tokens.
        /// </summary>
        protected void Iter15(WayPointList ends) // * ( "WHEN" logicalExpression "THEN" expression ), W = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.CopyFrom(ends);
                if (CheckLAToken(origin, new int[] { 131, 130 })) AddWayNode(origin, 0); // EmptyW
                
                do
                {
                    if (CheckLAToken(ends, new int[] { 128 })) { AddWayNode(ends, 1); Expect(ends, 128); expressionLogicalWayCalc(ends); Expect(ends, 129); expressionWayCalc(ends); ListAddWithWayNode(origin, ends, 0); }
                } while (ends.Count != 0);
                
                ends.MoveFrom(origin);
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// fresh5 keeps a copy of the input as the skip path, tagged 0 only when the lookahead is
        /// 131. Meanwhile ends tries the taken path, tagged 1, which consumes 130 and an
        /// expression. AddFrom then merges the skip path into ends, so the caller gets both kinds
        /// of position.
        /// </summary>
        protected void Opt42(WayPointList ends) // [ "ELSE" expression ], W = 1
        {
            if (ends.Count == 0) return;

            var fresh5 = Helpers.WayPointListCache.Get();

            try
            {
                fresh5.CopyFrom(ends);
                if (CheckLAToken(fresh5, new int[] { 131 })) AddWayNode(fresh5, 0); // EmptyW

                // When the lookahead is not 130 this block does nothing more, and the merge below
                // still follows.
                if (CheckLAToken(ends, new int[] { 130 })) { AddWayNode(ends, 1); Expect(ends, 130); expressionWayCalc(ends); }

                ends.AddFrom(fresh5);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fresh5);
            }
        }

        /// <summary>
        /// Optional single token 47. The skip path is tagged on the same lookahead set that Alt45
        /// branch 0 and Alt46 branch 0 use before an expression.
        /// </summary>
        protected void Opt43(WayPointList ends) // L = 1
        {
            if (ends.Count == 0) return;

            var fresh6 = Helpers.WayPointListCache.Get();

            try
            {
                fresh6.CopyFrom(ends);
                if (CheckLAToken(fresh6, new int[] { 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 78, 86, 22, 16, 206, 217, 210, 100, 97, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 96, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181 })) AddWayNode(fresh6, 0); // EmptyW

                if (CheckLAToken(ends, new int[] { 47 })) { AddWayNode(ends, 1); Expect(ends, 47); }

                ends.AddFrom(fresh6);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fresh6);
            }
        }

        /// <summary>
        /// Zero or more groups of token 28 followed by an expression. The exit set {34, 126, 26}
        /// equals Opt44's start token 26 plus Opt44's exit set {34, 126}. That set in turn equals
        /// Opt45's start token 126 plus its exit 34, so editing one of these sets alone would leave
        /// them out of step.
        /// </summary>
        protected void Iter16(WayPointList ends) // * ( expression ), W = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.CopyFrom(ends);
                if (CheckLAToken(origin, new int[] { 34, 126, 26 })) AddWayNode(origin, 0); // EmptyW
                
                do
                {
                    // Each completed group joins origin as a stop point with way node 0, while
                    // ends carries on toward the next 28.
                    if (CheckLAToken(ends, new int[] { 28 })) { AddWayNode(ends, 1); Expect(ends, 28); expressionWayCalc(ends); ListAddWithWayNode(origin, ends, 0); }
                } while (ends.Count != 0);
                
                ends.MoveFrom(origin);
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Takes the optional clause only on lookahead 26. No Expect comes before
        /// orderByClauseWayCalc, so token 26 is left for that method.
        /// </summary>
        protected void Opt44(WayPointList ends) // [ orderByClause ], W = 1
        {
            if (ends.Count == 0) return;

            var fresh7 = Helpers.WayPointListCache.Get();

            try
            {
                fresh7.CopyFrom(ends);
                // The skip path is tagged on 34 or 126, the tokens Opt45 decides on.
                if (CheckLAToken(fresh7, new int[] { 34, 126 })) AddWayNode(fresh7, 0); // EmptyW

                if (CheckLAToken(ends, new int[] { 26 })) { AddWayNode(ends, 1); orderByClauseWayCalc(ends); }

                ends.AddFrom(fresh7);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fresh7);
            }
        }

        /// <summary>
        /// Optional 126 followed by a string literal; the skip path is tagged only when 34 comes
        /// next.
        /// </summary>
        protected void Opt45(WayPointList ends) // [ "ESCAPE" stringLiteral ], W = 1
        {
            if (ends.Count == 0) return;

            var fresh8 = Helpers.WayPointListCache.Get();

            try
            {
                fresh8.CopyFrom(ends);
                if (CheckLAToken(fresh8, new int[] { 34 })) AddWayNode(fresh8, 0); // EmptyW

                if (CheckLAToken(ends, new int[] { 126 })) { AddWayNode(ends, 1); Expect(ends, 126); stringLiteralWayCalc(ends); }

                ends.AddFrom(fresh8);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fresh8);
            }
        }

        /// <summary>
        /// Twenty single-token branches over tokens 104 to 123, where the branch number is the
        /// token minus 104, so lookahead 110 takes branch 6. Token 112 also appears as branch 8 of
        /// Alt51 and in Alt49's branch 1 set.
        /// </summary>
        protected void Alt47(WayPointList ends) // dataType, L = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.MoveFrom(ends);

                var fresh9 = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 104 })) { AddWayNode(ends, 0); Expect(ends, 104); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 105 })) { AddWayNode(ends, 1); Expect(ends, 105); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 106 })) { AddWayNode(ends, 2); Expect(ends, 106); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 107 })) { AddWayNode(ends, 3); Expect(ends, 107); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 108 })) { AddWayNode(ends, 4); Expect(ends, 108); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 109 })) { AddWayNode(ends, 5); Expect(ends, 109); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 110 })) { AddWayNode(ends, 6); Expect(ends, 110); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 111 })) { AddWayNode(ends, 7); Expect(ends, 111); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 112 })) { AddWayNode(ends, 8); Expect(ends, 112); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 113 })) { AddWayNode(ends, 9); Expect(ends, 113); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 114 })) { AddWayNode(ends, 10); Expect(ends, 114); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 115 })) { AddWayNode(ends, 11); Expect(ends, 115); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 116 })) { AddWayNode(ends, 12); Expect(ends, 116); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 117 })) { AddWayNode(ends, 13); Expect(ends, 117); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 118 })) { AddWayNode(ends, 14); Expect(ends, 118); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 119 })) { AddWayNode(ends, 15); Expect(ends, 119); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 120 })) { AddWayNode(ends, 16); Expect(ends, 120); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 121 })) { AddWayNode(ends, 17); Expect(ends, 121); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 122 })) { AddWayNode(ends, 18); Expect(ends, 122); fresh9.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 123 })) { AddWayNode(ends, 19); Expect(ends, 123); fresh9.AddFrom(ends); }

                    ends.MoveFrom(fresh9);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(fresh9);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Zero or more groups of an identifier followed by 180. The same 21-token set serves both
        /// as the stop condition and as the start of a repetition. A leading identifier therefore
        /// both tags the zero-repetition exit and enters the loop, and the stop points from each
        /// pass end up together in origin.
        /// </summary>
        protected void Iter17(WayPointList ends) // * ( identifier "." ), W = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.CopyFrom(ends);
                if (CheckLAToken(origin, new int[] { 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179 })) AddWayNode(origin, 0); // EmptyW
                
                do
                {
                    // identifierWayCalc reads the identifier, Expect takes 180, and the position
                    // after the pair is recorded as a stop point before the next pass.
                    if (CheckLAToken(ends, new int[] { 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179 })) { AddWayNode(ends, 1); identifierWayCalc(ends); Expect(ends, 180); ListAddWithWayNode(origin, ends, 0); }
                } while (ends.Count != 0);
                
                ends.MoveFrom(origin);
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Branch 0 starts on the same 21-token set as Iter17 and goes to SQLTypeUserWayCalc.
        /// Branch 1's set is exactly the union of Alt49's four branch sets: tokens 132 to 178
        /// without 165 and 172, plus 112.
        /// </summary>
        protected void Alt48(WayPointList ends) // primaryExpression, L = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.MoveFrom(ends);

                var fresh10 = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179 })) { AddWayNode(ends, 0); SQLTypeUserWayCalc(ends); fresh10.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 144, 155, 162, 142, 167, 175, 157, 178, 143, 171, 138, 166, 160, 168, 141, 177, 163, 145, 173, 137, 147, 164, 139, 132, 174, 112, 176, 169, 151, 150, 153, 133, 156, 148, 136, 134, 170, 154, 152, 140, 161, 158, 159, 149, 146, 135 })) { AddWayNode(ends, 1); Alt49(ends); fresh10.AddFrom(ends); }

                    ends.MoveFrom(fresh10);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(fresh10);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Four groups. Branch 0 hands tokens 132 to 150 to Alt50. Branch 1 hands Alt51's 19-token
        /// set to Alt51 and then Opt48. Branch 2 hands six tokens to Alt53 and then Opt50. Branch 3
        /// takes 177 or 178 through Alt54, then 33, a string literal, Iter18 and a closing 34.
        /// </summary>
        protected void Alt49(WayPointList ends) // call_only, L = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.MoveFrom(ends);

                var fresh11 = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 132, 149, 138, 140, 135, 133, 141, 134, 145, 142, 148, 139, 136, 147, 143, 146, 150, 137, 144 })) { AddWayNode(ends, 0); Alt50(ends); fresh11.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 166, 157, 169, 158, 152, 112, 163, 153, 151, 156, 168, 155, 154, 164, 162, 160, 161, 167, 159 })) { AddWayNode(ends, 1); Alt51(ends); Opt48(ends); fresh11.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 170, 171, 174, 173, 176, 175 })) { AddWayNode(ends, 2); Alt53(ends); Opt50(ends); fresh11.AddFrom(ends); }
                    // This is the only branch here that fixes the tokens around its arguments: 33
                    // must follow Alt54, and 34 must come after Iter18.
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 177, 178 })) { AddWayNode(ends, 3); Alt54(ends); Expect(ends, 33); stringLiteralWayCalc(ends); Iter18(ends); Expect(ends, 34); fresh11.AddFrom(ends); }

                    ends.MoveFrom(fresh11);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(fresh11);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Nineteen single-token branches over tokens 132 to 150, where the branch number is the
        /// token minus 132, so lookahead 140 takes branch 8. The token range is exactly Alt49's
        /// branch 0 set.
        /// </summary>
        protected void Alt50(WayPointList ends) // datePartArg, L = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.MoveFrom(ends);

                var fresh12 = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 132 })) { AddWayNode(ends, 0); Expect(ends, 132); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 133 })) { AddWayNode(ends, 1); Expect(ends, 133); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 134 })) { AddWayNode(ends, 2); Expect(ends, 134); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 135 })) { AddWayNode(ends, 3); Expect(ends, 135); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 136 })) { AddWayNode(ends, 4); Expect(ends, 136); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 137 })) { AddWayNode(ends, 5); Expect(ends, 137); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 138 })) { AddWayNode(ends, 6); Expect(ends, 138); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 139 })) { AddWayNode(ends, 7); Expect(ends, 139); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 140 })) { AddWayNode(ends, 8); Expect(ends, 140); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 141 })) { AddWayNode(ends, 9); Expect(ends, 141); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 142 })) { AddWayNode(ends, 10); Expect(ends, 142); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 143 })) { AddWayNode(ends, 11); Expect(ends, 143); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 144 })) { AddWayNode(ends, 12); Expect(ends, 144); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 145 })) { AddWayNode(ends, 13); Expect(ends, 145); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 146 })) { AddWayNode(ends, 14); Expect(ends, 146); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 147 })) { AddWayNode(ends, 15); Expect(ends, 147); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 148 })) { AddWayNode(ends, 16); Expect(ends, 148); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 149 })) { AddWayNode(ends, 17); Expect(ends, 149); fresh12.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 150 })) { AddWayNode(ends, 18); Expect(ends, 150); fresh12.AddFrom(ends); }

                    ends.MoveFrom(fresh12);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(fresh12);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Branch numbers follow token order with three exceptions: 112 sits at branch 8, between
        /// 158 and 159; branch 12 is a compound branch for 162, 163 or 164; and 165 gets no branch.
        /// Lookahead 159 takes branch 9, and 166 takes branch 13.
        /// </summary>
        protected void Alt51(WayPointList ends) // extractArg, L = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.MoveFrom(ends);

                var fresh13 = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 151 })) { AddWayNode(ends, 0); Expect(ends, 151); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 152 })) { AddWayNode(ends, 1); Expect(ends, 152); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 153 })) { AddWayNode(ends, 2); Expect(ends, 153); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 154 })) { AddWayNode(ends, 3); Expect(ends, 154); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 155 })) { AddWayNode(ends, 4); Expect(ends, 155); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 156 })) { AddWayNode(ends, 5); Expect(ends, 156); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 157 })) { AddWayNode(ends, 6); Expect(ends, 157); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 158 })) { AddWayNode(ends, 7); Expect(ends, 158); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 112 })) { AddWayNode(ends, 8); Expect(ends, 112); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 159 })) { AddWayNode(ends, 9); Expect(ends, 159); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 160 })) { AddWayNode(ends, 10); Expect(ends, 160); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 161 })) { AddWayNode(ends, 11); Expect(ends, 161); fresh13.AddFrom(ends); }
                    // Lookahead 162 is consumed by Opt46 before Alt52 runs; with 163 or 164, Opt46
                    // takes its skip path and Alt52 consumes the token; Opt47 may then take 165.
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 164, 163, 162 })) { AddWayNode(ends, 12); Opt46(ends); Alt52(ends); Opt47(ends); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 166 })) { AddWayNode(ends, 13); Expect(ends, 166); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 167 })) { AddWayNode(ends, 14); Expect(ends, 167); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 168 })) { AddWayNode(ends, 15); Expect(ends, 168); fresh13.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 169 })) { AddWayNode(ends, 16); Expect(ends, 169); fresh13.AddFrom(ends); }

                    ends.MoveFrom(fresh13);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(fresh13);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Optional 162. Its skip exit {163, 164} is exactly Alt52's token set, which matches its
        /// use just before Alt52 in Alt51.
        /// </summary>
        protected void Opt46(WayPointList ends) // W = 1
        {
            if (ends.Count == 0) return;

            var fresh14 = Helpers.WayPointListCache.Get();

            try
            {
                fresh14.CopyFrom(ends);
                if (CheckLAToken(fresh14, new int[] { 163, 164 })) AddWayNode(fresh14, 0); // EmptyW

                if (CheckLAToken(ends, new int[] { 162 })) { AddWayNode(ends, 1); Expect(ends, 162); }

                ends.AddFrom(fresh14);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fresh14);
            }
        }

        /// <summary>
        /// Two single-token branches: 163 is branch 0 and 164 is branch 1.
        /// </summary>
        protected void Alt52(WayPointList ends) // selectEditem, L = 1
        {
            if (ends.Count == 0) return;

            var origin = Helpers.WayPointListCache.Get();

            try
            {
                origin.MoveFrom(ends);

                var fresh15 = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 163 })) { AddWayNode(ends, 0); Expect(ends, 163); fresh15.AddFrom(ends); }
                    ends.CopyFrom(origin); if (CheckLAToken(ends, new int[] { 164 })) { AddWayNode(ends, 1); Expect(ends, 164); fresh15.AddFrom(ends); }

                    ends.MoveFrom(fresh15);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(fresh15);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(origin);
            }
        }

        /// <summary>
        /// Unlike the other optional parts here, the skip path is tagged with no lookahead check,
        /// so it is marked whatever token follows; the taken path consumes 165.
        /// </summary>
        protected void Opt47(WayPointList ends) // [ "*" ], W = 1
        {
            if (ends.Count == 0) return;

            var fresh16 = Helpers.WayPointListCache.Get();

            try
            {
                fresh16.CopyFrom(ends);
                AddWayNode(fresh16, 0); // EmptyW
                
                if (CheckLAToken(ends, new int[] { 165 })) { AddWayNode(ends, 1); Expect(ends, 165); }

                ends.AddFrom(fresh16);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fresh16);
            }
        }
    }
}
