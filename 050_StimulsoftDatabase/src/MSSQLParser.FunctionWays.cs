/*
 * Walks sets of parse positions through part of the MSSQL grammar, with one method per option,
 * choice or repetition, each advancing the caller's WayPointList in place instead of returning a
 * value. Option methods split the incoming points into a skip way and a taken way and merge the
 * two. Choice methods restart every branch from a saved copy and gather what the branches reach.
 * Repetition methods loop over a separator and collect an exit way before the first pass and after
 * each pass. Branches are chosen by lookahead token tests and tagged through AddWayNode with a
 * per-method branch number; tokens are consumed through Expect or the WayCalc rules, and Alt42
 * drives Alt43 to Alt49 directly or through Alt46.
 */
using static Stimulsoft.Database.Helpers;
namespace Stimulsoft.Database
{
    internal partial class MSSQLParser : BaseParser
    {
        #region Opt

        /// <summary>
        /// Optional token 87 followed by collateWayCalc. Unlike the other options here, the skip
        /// way is tagged 0 without any lookahead test. Points that see 87 are tagged 1 and walked
        /// through collateWayCalc, and both sets end up in ends.
        /// </summary>
        protected void Opt35(WayPointList ends)
        {
            // With nothing to advance, returning here also avoids leasing a scratch list from the
            // cache.
            if(ends.Count == 0)
                return;
            // forward holds the skip way; it is leased from the pool and handed back in finally
            // even if a rule call throws.
            var forward = WayPointListCache.Get();
            try
            {
                // This copies rather than moves, because ends itself must keep the same points to
                // try the option.
                forward.CopyFrom(ends);
                //0,1
                AddWayNode(forward, 0);
                if(CheckLAToken(ends, 87))
                {
                    AddWayNode(ends, 1);
                    collateWayCalc(ends);
                }
                // The union of the taken and skipped ways is what the caller sees in ends.
                ends.AddFrom(forward);
                return;
            }
            finally
            {
                 // Returning the list even on an exception keeps pooled lists from leaking;
                 // forward must not be touched after this.
                 WayPointListCache.Put(forward);
            }
        }

        #endregion
        #region Alt

        /// <summary>
        /// Choice among thirteen branches, tagged 0 to 12. Eleven of them consume a single token
        /// through Expect, tokens 7 or 8 go through stringLiteralWayCalc, and tokens 286 to 318 go
        /// through systemVariableWayCalc.
        /// </summary>
        protected void Alt41(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                // forward keeps the incoming points as the common start for every branch, and ends
                // is refilled from it before each test.
                forward.MoveFrom(ends);
                // result gathers what each branch reaches; it is leased inside the outer try so
                // that forward is still returned if this lease fails.
                var result = WayPointListCache.Get();
                try
                {
                    // Restoring ends before each branch keeps branches independent; without it, a
                    // branch would start from points the previous branch had already advanced past
                    // its token.
                    ends.CopyFrom(forward);
                    // Branch numbers follow the order of the tests, not the token numbers: token 1
                    // is branch 0, token 2 is branch 1 and token 148 is branch 2.
                    if(CheckLAToken(ends, 1))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 1);
                        // Branch results are added rather than replaced, so more than one branch
                        // can survive if lookahead sets overlap.
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 2))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 2);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 148))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 148);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    // Tokens 7 and 8 share one branch number and both lead to the string-literal
                    // rule.
                    if(CheckLAToken(ends, new [] { 7, 8 }))
                    {
                        AddWayNode(ends, 3);
                        stringLiteralWayCalc(ends);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 6))
                    {
                        AddWayNode(ends, 4);
                        Expect(ends, 6);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 3))
                    {
                        AddWayNode(ends, 5);
                        Expect(ends, 3);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    // The set is every token from 286 to 318, listed out of order, and all of them
                    // go to systemVariableWayCalc as branch 6.
                    if(CheckLAToken(ends, new [] { 297, 292, 313, 310, 287, 286, 298, 315, 299, 300, 295, 316, 289, 303, 304, 291, 308, 294, 314, 309, 296, 305, 293, 288, 306, 290, 317, 307, 301, 311, 318, 302, 312 }))
                    {
                        AddWayNode(ends, 6);
                        systemVariableWayCalc(ends);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 129))
                    {
                        AddWayNode(ends, 7);
                        Expect(ends, 129);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 132))
                    {
                        AddWayNode(ends, 8);
                        Expect(ends, 132);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 101))
                    {
                        AddWayNode(ends, 9);
                        Expect(ends, 101);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 119))
                    {
                        AddWayNode(ends, 10);
                        Expect(ends, 119);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 88))
                    {
                        AddWayNode(ends, 11);
                        Expect(ends, 88);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 167))
                    {
                        AddWayNode(ends, 12);
                        Expect(ends, 167);
                        result.AddFrom(ends);
                    }
                    // The union of all branches becomes the caller's ends; result received nothing
                    // if no branch test passed.
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     // result is returned to the pool once its points have been moved into ends.
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 // forward is released last, because ends was refilled from it up to the final
                 // branch.
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Choice among three bracketed forms, each opened by token 198 and closed by 199. Branch 0
        /// takes the nine tokens that Alt43 splits, then Alt44 and one expression. Branch 1 takes
        /// 11 or 12 through Alt45 and Alt46, and branch 2 takes 20 or 21 through Alt48 and Alt49.
        /// The three first-token sets are disjoint, so at most one branch test matches a given
        /// lookahead.
        /// </summary>
        protected void Alt42(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                // The incoming points move into forward, which serves as the fixed start for all
                // three branches.
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    // These are the same nine tokens Alt43 tests one by one, so Alt43 only records
                    // which of them was seen.
                    if(CheckLAToken(ends, new [] { 19, 9, 16, 10, 14, 18, 13, 15, 17 }))
                    {
                        AddWayNode(ends, 0);
                        Alt43(ends);
                        // The opening 198 is required right after the chosen token; Alt44 and the
                        // expression sit between it and the closing 199.
                        Expect(ends, 198);
                        Alt44(ends);
                        expressionWayCalc(ends);
                        Expect(ends, 199);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, new [] { 11, 12 }))
                    {
                        AddWayNode(ends, 1);
                        Alt45(ends);
                        Expect(ends, 198);
                        // Alt46 accepts either token 227 alone or an expression with an optional
                        // Alt47 prefix.
                        Alt46(ends);
                        Expect(ends, 199);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, new [] { 20, 21 }))
                    {
                        AddWayNode(ends, 2);
                        Alt48(ends);
                        Expect(ends, 198);
                        // Alt49 accepts 227 or a list of expressions separated by 197, read by
                        // Iter18.
                        Alt49(ends);
                        Expect(ends, 199);
                        result.AddFrom(ends);
                    }
                    // ends receives whichever of the three bracketed forms matched.
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Nine single-token branches tagged 0 to 8 in the token order 9, 13, 14, 15, 16, 17, 10,
        /// 18, 19, so branch numbers do not follow token order; each branch consumes its token with
        /// Expect.
        /// </summary>
        protected void Alt43(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 9))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 9);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 13))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 13);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 14))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 14);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 15))
                    {
                        AddWayNode(ends, 3);
                        Expect(ends, 15);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 16))
                    {
                        AddWayNode(ends, 4);
                        Expect(ends, 16);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 17))
                    {
                        AddWayNode(ends, 5);
                        Expect(ends, 17);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 10))
                    {
                        AddWayNode(ends, 6);
                        Expect(ends, 10);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 18))
                    {
                        AddWayNode(ends, 7);
                        Expect(ends, 18);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 19))
                    {
                        AddWayNode(ends, 8);
                        Expect(ends, 19);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Optional prefix before an expression. Branch 0 consumes nothing when the lookahead is in
        /// the large set, branch 1 consumes 25 and branch 2 consumes 165. The large set also
        /// contains 25 and 165, so a lookahead of 25 passes both branch 0 and branch 1. result then
        /// keeps both ways: one where 25 is the prefix and one where 25 begins what follows.
        /// </summary>
        protected void Alt44(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    // This is the empty branch: the test looks at what can come next, and the
                    // points go to result with only the branch tag added.
                    if(CheckLAToken(ends, new [] { 221, 230, 271, 78, 282, 301, 10, 307, 124, 317, 288, 283, 262, 167, 292, 207, 222, 186, 206, 279, 311, 299, 217, 304, 285, 86, 295, 287, 231, 14, 214, 298, 274, 198, 165, 210, 9, 268, 286, 1, 111, 6, 296, 129, 313, 5, 303, 213, 293, 315, 201, 13, 302, 309, 237, 202, 204, 276, 300, 272, 212, 19, 290, 314, 208, 7, 15, 20, 235, 278, 238, 219, 215, 312, 25, 148, 2, 297, 284, 216, 320, 316, 21, 310, 8, 236, 16, 119, 308, 319, 11, 205, 280, 3, 220, 17, 294, 200, 209, 88, 211, 203, 318, 132, 18, 12, 259, 70, 218, 273, 289, 4, 291, 305, 281, 101, 306 }))
                    {
                        AddWayNode(ends, 0);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 25))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 25);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 165))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 165);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Two-token choice for the second branch of Alt42: token 11 is branch 0 and token 12 is
        /// branch 1.
        /// </summary>
        protected void Alt45(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 11))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 11);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 12))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 12);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Contents of the brackets in Alt42's second branch: either token 227 alone (branch 0) or
        /// an Alt47 prefix followed by one expression (branch 1). Token 227 is absent from the
        /// large set, so both branches never pass for the same lookahead.
        /// </summary>
        protected void Alt46(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 227))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 227);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, new [] { 221, 230, 271, 78, 282, 301, 10, 307, 124, 317, 288, 283, 262, 167, 292, 207, 222, 186, 206, 279, 311, 299, 217, 304, 285, 86, 295, 287, 231, 14, 214, 298, 274, 198, 165, 210, 9, 268, 286, 1, 111, 6, 296, 129, 313, 5, 303, 213, 293, 315, 201, 13, 302, 309, 237, 202, 204, 276, 300, 272, 212, 19, 290, 314, 208, 7, 15, 20, 235, 278, 238, 219, 215, 312, 25, 148, 2, 297, 284, 216, 320, 316, 21, 310, 8, 236, 16, 119, 308, 319, 11, 205, 280, 3, 220, 17, 294, 200, 209, 88, 211, 203, 318, 132, 18, 12, 259, 70, 218, 273, 289, 4, 291, 305, 281, 101, 306 }))
                    {
                        AddWayNode(ends, 1);
                        // Alt47 may take 25 or 165 first, or nothing, before the expression.
                        Alt47(ends);
                        expressionWayCalc(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Has the same branches and sets as Alt44: an empty way for the large set, or a consumed
        /// 25 or 165. Because 25 and 165 are also in the large set, both readings of those tokens
        /// survive.
        /// </summary>
        protected void Alt47(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, new [] { 221, 230, 271, 78, 282, 301, 10, 307, 124, 317, 288, 283, 262, 167, 292, 207, 222, 186, 206, 279, 311, 299, 217, 304, 285, 86, 295, 287, 231, 14, 214, 298, 274, 198, 165, 210, 9, 268, 286, 1, 111, 6, 296, 129, 313, 5, 303, 213, 293, 315, 201, 13, 302, 309, 237, 202, 204, 276, 300, 272, 212, 19, 290, 314, 208, 7, 15, 20, 235, 278, 238, 219, 215, 312, 25, 148, 2, 297, 284, 216, 320, 316, 21, 310, 8, 236, 16, 119, 308, 319, 11, 205, 280, 3, 220, 17, 294, 200, 209, 88, 211, 203, 318, 132, 18, 12, 259, 70, 218, 273, 289, 4, 291, 305, 281, 101, 306 }))
                    {
                        AddWayNode(ends, 0);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 25))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 25);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 165))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 165);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Two-token choice for Alt42's third branch: token 20 is branch 0 and token 21 is branch
        /// 1.
        /// </summary>
        protected void Alt48(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 20))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 20);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, 21))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 21);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Contents of the brackets in Alt42's third branch: token 227 alone, or one expression
        /// followed by Iter18's further expressions, each led by 197.
        /// </summary>
        protected void Alt49(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    // Token 227 is not in the expression set below, so the two branches cannot
                    // both match.
                    if(CheckLAToken(ends, 227))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 227);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, new [] { 221, 230, 271, 78, 282, 301, 10, 307, 124, 317, 288, 283, 262, 167, 292, 207, 222, 186, 206, 279, 311, 299, 217, 304, 285, 86, 295, 287, 231, 14, 214, 298, 274, 198, 165, 210, 9, 268, 286, 1, 111, 6, 296, 129, 313, 5, 303, 213, 293, 315, 201, 13, 302, 309, 237, 202, 204, 276, 300, 272, 212, 19, 290, 314, 208, 7, 15, 20, 235, 278, 238, 219, 215, 312, 25, 148, 2, 297, 284, 216, 320, 316, 21, 310, 8, 236, 16, 119, 308, 319, 11, 205, 280, 3, 220, 17, 294, 200, 209, 88, 211, 203, 318, 132, 18, 12, 259, 70, 218, 273, 289, 4, 291, 305, 281, 101, 306 }))
                    {
                        AddWayNode(ends, 1);
                        expressionWayCalc(ends);
                        // Iter18 then reads zero or more pairs of 197 and an expression, stopping
                        // before the closing 199 that Alt42 expects.
                        Iter18(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Repetition of 197 followed by an expression, ending before 199. forward collects the
        /// ways that leave the loop: the arriving points, tagged 0 when 199 is next, plus the
        /// points reached after each pass, added through ListAddWithWayNode with tag 0. Meanwhile
        /// the loop pushes ends through one more pass at a time.
        /// </summary>
        protected void Iter18(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                // A copy is needed because ends must still hold the same points to enter the first
                // pass.
                forward.CopyFrom(ends);
                // Covers zero repetitions: the exit way is tagged when the closing 199 can be seen
                // directly.
                if(CheckLAToken(forward, 199))
                {
                    AddWayNode(forward, 0);
                }
                // The loop's only exit is ends becoming empty, so termination rests on the calls
                // in the body taking points out of ends.
                do
                {
                    if(CheckLAToken(ends, 197))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 197);
                        expressionWayCalc(ends);
                        // Each completed pass contributes an exit way with tag 0. For example,
                        // after reading 197, an expression, 197 and an expression, forward holds
                        // the ways for zero, one and two repetitions.
                        ListAddWithWayNode(forward, ends, 0);
                    }
                } while (ends.Count != 0);
                // forward, which holds every exit way, replaces ends for the caller.
                ends.MoveFrom(forward);
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Branch 0 passes the large set to dbObjectWayCalc, and branch 1 passes 165 or 25 to
        /// builtInFunctionNameWayCalc.
        /// </summary>
        protected void Alt50(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    // This set lacks 165 and 25, which belong to branch 1, so a lookahead selects
                    // at most one branch.
                    if(CheckLAToken(ends, new [] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        dbObjectWayCalc(ends);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, new [] { 165, 25 }))
                    {
                        AddWayNode(ends, 1);
                        builtInFunctionNameWayCalc(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }
        /// <summary>
        /// Optional expression list. The skip way is tagged 0 when 199 is next. When the lookahead
        /// can start an expression, the taken way is tagged 1, reads one expression and then
        /// Iter19's 197-led repetitions, which also stop before 199.
        /// </summary>
        protected void Opt36(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                //0,1
                if(CheckLAToken(forward, 199))
                {
                    // The skip way gets branch 0 only when the closing 199 is the lookahead.
                    AddWayNode(forward, 0);
                }
                //0,1
                if(CheckLAToken(ends, new [] { 221, 230, 271, 78, 282, 301, 10, 307, 124, 317, 288, 283, 262, 167, 292, 207, 222, 186, 206, 279, 311, 299, 217, 304, 285, 86, 295, 287, 231, 14, 214, 298, 274, 198, 165, 210, 9, 268, 286, 1, 111, 6, 296, 129, 313, 5, 303, 213, 293, 315, 201, 13, 302, 309, 237, 202, 204, 276, 300, 272, 212, 19, 290, 314, 208, 7, 15, 20, 235, 278, 238, 219, 215, 312, 25, 148, 2, 297, 284, 216, 320, 316, 21, 310, 8, 236, 16, 119, 308, 319, 11, 205, 280, 3, 220, 17, 294, 200, 209, 88, 211, 203, 318, 132, 18, 12, 259, 70, 218, 273, 289, 4, 291, 305, 281, 101, 306 }))
                {
                    // The taken way reads a first expression here and leaves any further ones to
                    // Iter19.
                    AddWayNode(ends, 1);
                    expressionWayCalc(ends);
                    Iter19(ends);
                }
                // Both ways go back to the caller, so an empty list and a filled one can both
                // reach 199.
                ends.AddFrom(forward);
                return;
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Works like Iter18: each pass reads 197 and an expression, and exit ways tagged 0 collect
        /// in forward, with the zero-pass exit tagged only when 199 is next.
        /// </summary>
        protected void Iter19(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                if(CheckLAToken(forward, 199))
                {
                    AddWayNode(forward, 0);
                }
                do
                {
                    if(CheckLAToken(ends, 197))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 197);
                        expressionWayCalc(ends);
                        ListAddWithWayNode(forward, ends, 0);
                    }
                } while (ends.Count != 0);
                // ends now holds every exit way, for zero or more passes.
                ends.MoveFrom(forward);
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Choice between SQLAggregateFunctionWayCalc, for the thirteen tokens 9 to 21, and
        /// SQLfunctionWayCalc, for the wider set.
        /// </summary>
        protected void Alt51(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, new [] { 19, 12, 9, 16, 10, 14, 18, 13, 21, 11, 20, 15, 17 }))
                    {
                        AddWayNode(ends, 0);
                        SQLAggregateFunctionWayCalc(ends);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    // Branch 1's set also contains every token from 9 to 21. The CheckLANotToken
                    // test runs first and keeps a lookahead such as 12 out of this branch, and &&
                    // skips the long set test whenever the negative test fails.
                    if(CheckLANotToken(ends, new [] { 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 }) && CheckLAToken(ends, new [] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 165, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 25, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 1);
                        SQLfunctionWayCalc(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }
        /// <summary>
        /// Optional clause opened by 239 and then 64, followed by one expression and Iter20's
        /// further 197-led expressions. The skip way is tagged 0 when 187 or 199 is next, the same
        /// exit set that Iter20 uses.
        /// </summary>
        protected void Opt37(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                //0,1
                if(CheckLAToken(forward, new [] { 187, 199 }))
                {
                    AddWayNode(forward, 0);
                }
                //0,1
                if(CheckLAToken(ends, 239))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 239);
                    // Both 239 and 64 must appear, in that order, before the expression.
                    Expect(ends, 64);
                    expressionWayCalc(ends);
                    Iter20(ends);
                }
                ends.AddFrom(forward);
                return;
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// A loop of 197 plus an expression, like Iter18, except that exits are tagged 0 when
        /// either 187 or 199 follows.
        /// </summary>
        protected void Iter20(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                // The exit test covers both 187 and 199, the same pair Opt37 checks before its
                // option.
                if(CheckLAToken(forward, new [] { 187, 199 }))
                {
                    AddWayNode(forward, 0);
                }
                do
                {
                    if(CheckLAToken(ends, 197))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 197);
                        expressionWayCalc(ends);
                        ListAddWithWayNode(forward, ends, 0);
                    }
                } while (ends.Count != 0);
                ends.MoveFrom(forward);
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }
        /// <summary>
        /// Optional clause handed to orderByClauseWayCalc when 187 is next; the skip way is tagged
        /// 0 when 199 is next.
        /// </summary>
        protected void Opt38(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                //0,1
                if(CheckLAToken(forward, 199))
                {
                    AddWayNode(forward, 0);
                }
                //0,1
                if(CheckLAToken(ends, 187))
                {
                    AddWayNode(ends, 1);
                    orderByClauseWayCalc(ends);
                }
                ends.AddFrom(forward);
                return;
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Two forms of a chain of pairs. Branch 0 starts with an expression, then needs at least
        /// one sequence of 182, expression, 128, expression, with any more read by Iter21. Branch 1
        /// starts directly at 182, uses expressionLogicalWayCalc after each 182 and leaves the rest
        /// to Iter22. Token 182 is not in branch 0's set, so a lookahead selects at most one
        /// branch.
        /// </summary>
        protected void Alt52(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.MoveFrom(ends);
                var result = WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(forward);
                    if(CheckLAToken(ends, new [] { 221, 230, 271, 78, 282, 301, 10, 307, 124, 317, 288, 283, 262, 167, 292, 207, 222, 186, 206, 279, 311, 299, 217, 304, 285, 86, 295, 287, 231, 14, 214, 298, 274, 198, 165, 210, 9, 268, 286, 1, 111, 6, 296, 129, 313, 5, 303, 213, 293, 315, 201, 13, 302, 309, 237, 202, 204, 276, 300, 272, 212, 19, 290, 314, 208, 7, 15, 20, 235, 278, 238, 219, 215, 312, 25, 148, 2, 297, 284, 216, 320, 316, 21, 310, 8, 236, 16, 119, 308, 319, 11, 205, 280, 3, 220, 17, 294, 200, 209, 88, 211, 203, 318, 132, 18, 12, 259, 70, 218, 273, 289, 4, 291, 305, 281, 101, 306 }))
                    {
                        AddWayNode(ends, 0);
                        expressionWayCalc(ends);
                        // In branch 0 the first pair is required here: 182, an expression, 128 and
                        // another expression.
                        Expect(ends, 182);
                        expressionWayCalc(ends);
                        Expect(ends, 128);
                        expressionWayCalc(ends);
                        // Iter21 reads any further pairs and stops before 183 or 186.
                        Iter21(ends);
                        result.AddFrom(ends);
                    }

                    ends.CopyFrom(forward);
                    // Branch 1 begins at 182 itself, with no leading expression.
                    if(CheckLAToken(ends, 182))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 182);
                        expressionLogicalWayCalc(ends);
                        Expect(ends, 128);
                        expressionWayCalc(ends);
                        // Iter22 repeats this branch's pair shape, with a logical expression after
                        // each 182.
                        Iter22(ends);
                        result.AddFrom(ends);
                    }
                    // ends receives whichever pair chain matched.
                    ends.MoveFrom(result);
                    return;
                }
                finally
                {
                     WayPointListCache.Put(result);
                }
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Loops over 182, expression, 128, expression. Exit ways are tagged 0 when 183 or 186 is
        /// next and after every completed pair.
        /// </summary>
        protected void Iter21(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                // Covers zero extra pairs: the exit way is tagged when 183 or 186 is the
                // lookahead.
                if(CheckLAToken(forward, new [] { 183, 186 }))
                {
                    AddWayNode(forward, 0);
                }
                do
                {
                    if(CheckLAToken(ends, 182))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 182);
                        expressionWayCalc(ends);
                        Expect(ends, 128);
                        expressionWayCalc(ends);
                        ListAddWithWayNode(forward, ends, 0);
                    }
                } while (ends.Count != 0);
                ends.MoveFrom(forward);
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Same as Iter21, except that the expression after 182 goes through
        /// expressionLogicalWayCalc, matching Alt52's branch 1.
        /// </summary>
        protected void Iter22(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                if(CheckLAToken(forward, new [] { 183, 186 }))
                {
                    AddWayNode(forward, 0);
                }
                do
                {
                    if(CheckLAToken(ends, 182))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 182);
                        expressionLogicalWayCalc(ends);
                        Expect(ends, 128);
                        expressionWayCalc(ends);
                        // Each completed pair adds an exit way with tag 0.
                        ListAddWithWayNode(forward, ends, 0);
                    }
                } while (ends.Count != 0);
                ends.MoveFrom(forward);
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }
        /// <summary>
        /// Optional 183 plus one expression, skipped with tag 0 when 186 is next. The skip token
        /// and the option token together form the exit set {183, 186} of Iter21 and Iter22.
        /// </summary>
        protected void Opt39(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                //0,1
                if(CheckLAToken(forward, 186))
                {
                    AddWayNode(forward, 0);
                }
                //0,1
                if(CheckLAToken(ends, 183))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 183);
                    expressionWayCalc(ends);
                }
                ends.AddFrom(forward);
                return;
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }
        /// <summary>
        /// Optional pair of 197 and then 1, skipped with tag 0 when 199 is next.
        /// </summary>
        protected void Opt40(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                //0,1
                if(CheckLAToken(forward, 199))
                {
                    AddWayNode(forward, 0);
                }
                //0,1
                if(CheckLAToken(ends, 197))
                {
                    // Tag 1 is given when 197 is next, and then both 197 and 1 are consumed in
                    // order.
                    AddWayNode(ends, 1);
                    Expect(ends, 197);
                    Expect(ends, 1);
                }
                ends.AddFrom(forward);
                return;
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        /// <summary>
        /// Repetition of an identifier followed by 285. forward starts with the incoming points,
        /// tagged 0 when the lookahead is in the identifier set, and each completed identifier-285
        /// pass adds another exit way. The exit test and the loop test use the same set, which
        /// lacks 285. So when an identifier is next, both the way that stops here and the way that
        /// reads it as one more identifier-285 pair are kept.
        /// </summary>
        protected void Iter23(WayPointList ends)
        {
            if(ends.Count == 0)
                return;
            var forward = WayPointListCache.Get();
            try
            {
                forward.CopyFrom(ends);
                // Covers zero passes: the exit way is tagged when an identifier can start what
                // follows.
                if(CheckLAToken(forward, new [] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(forward, 0);
                }
                do
                {
                    // The loop body tests the same set as the exit test above.
                    if(CheckLAToken(ends, new [] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 1);
                        identifierWayCalc(ends);
                        // Token 285 is required after each identifier read in the loop.
                        Expect(ends, 285);
                        ListAddWithWayNode(forward, ends, 0);
                    }
                } while (ends.Count != 0);
                // All exit ways, covering zero or more identifier-285 pairs, replace ends.
                ends.MoveFrom(forward);
            }
            finally
            {
                 WayPointListCache.Put(forward);
            }
        }

        #endregion
    }
}
