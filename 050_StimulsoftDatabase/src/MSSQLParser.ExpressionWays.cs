/*
 * Walks way paths through a group of grammar rules for the MSSQL parser, one protected routine per
 * rule. Each routine takes the current set of way points, returns at once when that set is empty,
 * and otherwise leaves in the same list the points reached after the rule. Choices restart every
 * branch from a pooled snapshot of the incoming points and merge what the branches reach,
 * optionals merge a skip path with a taken path, and loops collect the exit points of every pass.
 * Branches are tagged with AddWayNode, tokens are consumed with Expect, and nested rules go to the
 * *WayCalc routines or to one another. Each list taken from Helpers.WayPointListCache is handed
 * back in a finally block.
 */
namespace Stimulsoft.Database
{
    #region MSSQLParser
    internal partial class MSSQLParser : BaseParser
    {
        /// <summary>
        /// Choice among nine single tokens, 223 and 321 through 328, each consumed by Expect. The
        /// way-node index is the branch position, so 223 records 0 and 321..328 record 1..8; for
        /// example, a lookahead of 325 is tagged 5. Branches are not exclusive by construction:
        /// each one is tried from the same start set and every branch whose guard passes adds its
        /// ends to the result.
        /// </summary>
        protected void Alt26(WayPointList ends)
        {
            #region execution
            // With no incoming way points nothing can be extended, and returning here also skips
            // taking two lists from the cache.
            if (ends.Count == 0)
                return;

            // Pooled list; it has to go back through Put in the matching finally, and must not be
            // used after that.
            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                // The incoming points are handed to startsInit, so ends can be rebuilt from
                // scratch for each branch below.
                startsInit.MoveFrom(ends);

                // Collects the ends of every branch whose guard passes; it becomes the routine's
                // result.
                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    // Restarting from the snapshot keeps a branch from seeing the tokens consumed
                    // by the branch before it; without it, branch 1 would start where branch 0
                    // ended.
                    ends.CopyFrom(startsInit);
                    // Lookahead guard: the branch is only walked when the next token is in the
                    // listed set.
                    if (CheckLAToken(ends, new int[] { 223 }))
                    {
                        // Tags the path with this branch's index; indices follow branch order, so
                        // reordering branches changes the recorded numbers.
                        AddWayNode(ends, 0);
                        Expect(ends, 223);
                        // Adds rather than replaces, so ends from earlier branches are kept.
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 321 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 321);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 322 }))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 322);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 323 }))
                    {
                        AddWayNode(ends, 3);
                        Expect(ends, 323);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 324 }))
                    {
                        AddWayNode(ends, 4);
                        Expect(ends, 324);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 325 }))
                    {
                        AddWayNode(ends, 5);
                        Expect(ends, 325);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 326 }))
                    {
                        AddWayNode(ends, 6);
                        Expect(ends, 326);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 327 }))
                    {
                        AddWayNode(ends, 7);
                        Expect(ends, 327);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 328 }))
                    {
                        AddWayNode(ends, 8);
                        Expect(ends, 328);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // The result is the union of all branches that passed their guards; if none
                    // passed, ends is left holding whatever altEnds gathered, which is nothing.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    // Runs on the return above and when a nested call throws, so the pool gets its
                    // list back in both cases.
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                // Handed back last, after altEnds, in the reverse order of taking.
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Choice among tokens 25, 113 and 34, tagged 0, 1 and 2 in that order; it uses the same
        /// snapshot-and-merge pattern as Alt26.
        /// </summary>
        protected void Alt27(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    // Each branch starts again from the incoming points.
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 25 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 25);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 113 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 113);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    if (CheckLAToken(ends, new int[] { 34 }))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 34);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Hands back the merged ends of whichever branches matched.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Optional rule: the skipped path and the taken path are both kept. When taken, it walks
        /// Opt31, then an identifier, then token 285. Through Opt31, Opt32 and Opt33 this nests up
        /// to four 285-terminated parts, with the identifier part always last. Tracing a run
        /// identifier, 285, identifier, 285: Opt31 takes its Alt30 identifier branch and its own
        /// 285, then this routine reads the second identifier and the final 285.
        /// </summary>
        protected void Opt30(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            // ends1 carries the skip path; it is a separate pooled list so the taken path can
            // consume tokens from ends without touching it.
            WayPointList ends1 = Helpers.WayPointListCache.Get();
            try
            {
                #region enters
                // Starts the skip path from the same incoming points as the taken path.
                ends1.CopyFrom(ends);
                // The skip path is tagged 0 only under this guard. Its token set differs from the
                // entry guard below: it contains 86 and 88 and lacks 285.
                if (CheckLAToken(ends1, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 86, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 88, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends1, 0);
                }
                #endregion enters

                #region expressions
                // Entry guard for the taken path, tagged 1.
                if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends, 1);
                    // The nested optional goes first, so any earlier 285-terminated parts are read
                    // before the identifier of this level.
                    Opt31(ends);
                    identifierWayCalc(ends);
                    // Token 285 closes this level's part.
                    Expect(ends, 285);
                }
                #endregion expressions
                // Merges the skip path into the result, so callers continue from both the skipped
                // and the taken outcome.
                ends.AddFrom(ends1);
                return;
            }
            finally
            {
                // Returned even if Opt31, identifierWayCalc or Expect throws.
                Helpers.WayPointListCache.Put(ends1);
            }
            #endregion execution
        }

        /// <summary>
        /// Second level of the optional chain: when taken it walks Opt32, then Alt30 (an identifier
        /// or nothing), then token 285. Because Alt30 may be empty, this level also accepts a bare
        /// 285.
        /// </summary>
        protected void Opt31(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList ends1 = Helpers.WayPointListCache.Get();
            try
            {
                #region enters
                // Skip path, built from a copy of the incoming points before the taken path
                // consumes anything.
                ends1.CopyFrom(ends);
                // Skip guard; unlike the ones in Opt32 and Opt33, this set does not contain 285.
                if (CheckLAToken(ends1, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends1, 0);
                }
                #endregion enters

                #region expressions
                // Taken path, tagged 1; the set includes 285 so a level that opens with an empty
                // name part can still be entered.
                if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends, 1);
                    // The deeper optional is walked before this level's own name part.
                    Opt32(ends);
                    Alt30(ends);
                    Expect(ends, 285);
                }
                #endregion expressions
                // Union of the skipped and taken outcomes.
                ends.AddFrom(ends1);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(ends1);
            }
            #endregion execution
        }

        /// <summary>
        /// Third level of the chain: when taken it walks Opt33, then Alt29 (an identifier or
        /// nothing), then token 285.
        /// </summary>
        protected void Opt32(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList ends1 = Helpers.WayPointListCache.Get();
            try
            {
                #region enters
                // Copy kept as the path that skips this level.
                ends1.CopyFrom(ends);
                // Here the skip and entry guards use the same token set, 285 included.
                if (CheckLAToken(ends1, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends1, 0);
                }
                #endregion enters

                #region expressions
                // Entry guard for the taken path, tagged 1.
                if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends, 1);
                    Opt33(ends);
                    // Alt29 lets the name part of this level be empty, so a lone 285 completes it.
                    Alt29(ends);
                    Expect(ends, 285);
                }
                #endregion expressions
                // The result holds both outcomes for the caller.
                ends.AddFrom(ends1);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(ends1);
            }
            #endregion execution
        }

        /// <summary>
        /// Innermost level of the chain: when taken it walks Alt28 (an identifier or nothing) and
        /// then token 285, with nothing nested further.
        /// </summary>
        protected void Opt33(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList ends1 = Helpers.WayPointListCache.Get();
            try
            {
                #region enters
                // Skip path, tagged 0 under the guard below.
                ends1.CopyFrom(ends);
                if (CheckLAToken(ends1, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends1, 0);
                }
                #endregion enters

                #region expressions
                // Taken path; 285 is in the set because Alt28 can be empty and the next token may
                // then be 285 itself.
                if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends, 1);
                    // Name part of the innermost level; it may consume no tokens.
                    Alt28(ends);
                    Expect(ends, 285);
                }
                #endregion expressions
                // Merges skip and take so both stay open to the caller.
                ends.AddFrom(ends1);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(ends1);
            }
            #endregion execution
        }

        /// <summary>
        /// Choice between an identifier (branch 0) and an empty branch (branch 1). The empty branch
        /// consumes no token; it is only entered when the next token is 285, which the caller then
        /// reads with Expect.
        /// </summary>
        protected void Alt28(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Identifier branch, delegated to identifierWayCalc.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        identifierWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Empty branch: tagged 1 but nothing is consumed, so its ends equal the start
                    // points.
                    if (CheckLAToken(ends, new int[] { 285 }))
                    {
                        AddWayNode(ends, 1);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Both branches can contribute; the caller sees every way point either one
                    // reached.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Same identifier-or-empty choice as Alt28, used for the name part of the Opt32 level.
        /// </summary>
        protected void Alt29(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Identifier branch, tagged 0.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        identifierWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Empty branch, only when 285 comes next; it leaves the points where they
                    // were.
                    if (CheckLAToken(ends, new int[] { 285 }))
                    {
                        AddWayNode(ends, 1);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Merged ends of both branches.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Same identifier-or-empty choice as Alt28, used for the name part of the Opt31 level.
        /// </summary>
        protected void Alt30(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Identifier branch, tagged 0.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        identifierWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Empty branch tagged 1; the following 285 is consumed by Opt31.
                    if (CheckLAToken(ends, new int[] { 285 }))
                    {
                        AddWayNode(ends, 1);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Union of both branches' ends.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Choice among an identifier (0), token 88 (1) and token 86 (2). The identifier guard set
        /// contains neither 88 nor 86, so those tokens only lead into the single-token branches.
        /// </summary>
        protected void Alt31(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Identifier branch, delegated to identifierWayCalc.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        identifierWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Single-token branch for 88.
                    if (CheckLAToken(ends, new int[] { 88 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 88);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Single-token branch for 86.
                    if (CheckLAToken(ends, new int[] { 86 }))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 86);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Merged ends of the matching branches.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Choice between token 8 (branch 0) and token 7 (branch 1).
        /// </summary>
        protected void Alt32(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Tagged 0 and consumes token 8.
                    if (CheckLAToken(ends, new int[] { 8 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 8);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Tagged 1 and consumes token 7.
                    if (CheckLAToken(ends, new int[] { 7 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 7);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Result is whichever of the two matched, or both.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Zero-or-more loop: each pass reads an operator through Alt33 (228 or 229) and then an
        /// operand through expressionAddWayCalc. The exit points of every pass, including the point
        /// before the first pass, are gathered in startsInit and become the result. For example,
        /// with lookahead 228, operand, 229, operand, the loop makes two passes and leaves exits
        /// after zero, one and two passes.
        /// </summary>
        protected void Iter15(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region enters
                // Unlike the choice routines, this copies rather than moves, because ends is still
                // needed as the input to the first pass.
                startsInit.CopyFrom(ends);

                // Tags the zero-pass exit so the loop may be skipped entirely.
                AddWayNode(startsInit, 0);
                #endregion enters

                #region iterations
                // The loop exits only when ends is empty, so ending it rests on the guard or the
                // calls inside removing way points when no further operator follows.
                do
                {
                    #region loop_alts
                    // Pass guard: the next token must be one of the two operators Alt33 accepts.
                    if (CheckLAToken(ends, new int[] { 229, 228 }))
                    {
                        // Tags the path as entering one more pass.
                        AddWayNode(ends, 1);
                        Alt33(ends);
                        expressionAddWayCalc(ends);
                        // Records the points after this pass as another exit tagged 0, while ends
                        // goes on into the next pass.
                        ListAddWithWayNode(startsInit, ends, 0);
                    }
                    #endregion loop_alts
                } while (ends.Count != 0);
                #endregion iterations
                // The result is the set of all exits collected across passes.
                ends.MoveFrom(startsInit);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Operator choice used by Iter15: 228 is tagged 0 and 229 is tagged 1.
        /// </summary>
        protected void Alt33(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Branch for 228.
                    if (CheckLAToken(ends, new int[] { 228 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 228);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 229.
                    if (CheckLAToken(ends, new int[] { 229 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 229);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Merged ends of the operators that matched.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Zero-or-more loop like Iter15, but each pass reads one of 230, 231 or 232 through Alt34
        /// followed by an operand from expressionFactorWayCalc.
        /// </summary>
        protected void Iter16(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region enters
                // Copy, not move, because ends also feeds the first pass.
                startsInit.CopyFrom(ends);

                // Zero-pass exit, tagged 0.
                AddWayNode(startsInit, 0);
                #endregion enters

                #region iterations
                // The loop ends only once ends becomes empty.
                do
                {
                    #region loop_alts
                    // Pass guard: exactly the three tokens Alt34 accepts.
                    if (CheckLAToken(ends, new int[] { 231, 230, 232 }))
                    {
                        AddWayNode(ends, 1);
                        Alt34(ends);
                        expressionFactorWayCalc(ends);
                        // Each pass's end points are added to the collected exits, tagged 0.
                        ListAddWithWayNode(startsInit, ends, 0);
                    }
                    #endregion loop_alts
                } while (ends.Count != 0);
                #endregion iterations
                // Every exit gathered, from zero passes up to the last one.
                ends.MoveFrom(startsInit);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Operator choice for Iter16: 230, 231 and 232 are tagged 0, 1 and 2. The pass guard lists
        /// them in another order, but the tags follow the order here.
        /// </summary>
        protected void Alt34(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Branch for 230.
                    if (CheckLAToken(ends, new int[] { 230 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 230);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 231.
                    if (CheckLAToken(ends, new int[] { 231 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 231);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 232.
                    if (CheckLAToken(ends, new int[] { 232 }))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 232);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Union of the matching branches.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Zero-or-more loop like Iter15, with operators 227, 233 or 234 read by Alt35 and an
        /// operand from expressionUnaryWayCalc.
        /// </summary>
        protected void Iter17(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region enters
                // Copy so ends still drives the first pass.
                startsInit.CopyFrom(ends);

                // Zero-pass exit, tagged 0.
                AddWayNode(startsInit, 0);
                #endregion enters

                #region iterations
                // Passes continue until no way point is left in ends.
                do
                {
                    #region loop_alts
                    // Pass guard: the three tokens Alt35 accepts.
                    if (CheckLAToken(ends, new int[] { 234, 233, 227 }))
                    {
                        AddWayNode(ends, 1);
                        Alt35(ends);
                        expressionUnaryWayCalc(ends);
                        // The points after this pass are kept as another exit.
                        ListAddWithWayNode(startsInit, ends, 0);
                    }
                    #endregion loop_alts
                } while (ends.Count != 0);
                #endregion iterations
                // All collected exits become the result.
                ends.MoveFrom(startsInit);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Operator choice for Iter17: 227 is tagged 0, 233 is tagged 1 and 234 is tagged 2.
        /// </summary>
        protected void Alt35(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Branch for 227.
                    if (CheckLAToken(ends, new int[] { 227 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 227);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 233.
                    if (CheckLAToken(ends, new int[] { 233 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 233);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 234.
                    if (CheckLAToken(ends, new int[] { 234 }))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 234);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Merged result of the operator branches.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Either a prefix token from Alt37 (230, 231 or 235) followed by expressionUnaryWayCalc
        /// (branch 0), or a plain expressionTermWayCalc (branch 1).
        /// </summary>
        protected void Alt36(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Prefix branch: the guard is exactly Alt37's three tokens.
                    if (CheckLAToken(ends, new int[] { 235, 231, 230 }))
                    {
                        AddWayNode(ends, 0);
                        Alt37(ends);
                        expressionUnaryWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Term branch; its guard set also contains 230 and 231 from the prefix set, so
                    // for those tokens both branches are walked and merged.
                    if (CheckLAToken(ends, new int[] { 221, 271, 78, 282, 292, 301, 10, 307, 124, 317, 283, 262, 167, 210, 207, 222, 186, 206, 279, 311, 299, 217, 304, 285, 86, 295, 287, 288, 14, 214, 298, 274, 198, 165, 9, 268, 286, 1, 111, 6, 296, 129, 313, 5, 303, 213, 293, 315, 201, 13, 302, 309, 237, 202, 204, 276, 300, 272, 212, 19, 290, 314, 208, 7, 15, 20, 278, 238, 219, 215, 312, 25, 148, 2, 297, 284, 216, 320, 316, 21, 310, 8, 236, 16, 119, 308, 319, 11, 205, 280, 3, 220, 17, 294, 200, 209, 88, 211, 203, 318, 132, 18, 12, 259, 70, 218, 273, 289, 4, 291, 305, 281, 101, 306 }))
                    {
                        AddWayNode(ends, 1);
                        expressionTermWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Result is the union of the prefix and term outcomes.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Prefix-token choice for Alt36: 231 is tagged 0, 230 is tagged 1 and 235 is tagged 2.
        /// </summary>
        protected void Alt37(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Branch for 231.
                    if (CheckLAToken(ends, new int[] { 231 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 231);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 230.
                    if (CheckLAToken(ends, new int[] { 230 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 230);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 235.
                    if (CheckLAToken(ends, new int[] { 235 }))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 235);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Ends of whichever prefix branches matched.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Choice among thirteen operand forms, tagged 0 to 12 in order: a 198…199 group around
        /// expressionWayCalc, a constant, a column, an aggregate function, a function call, a
        /// 198…199 group around a sub-select, an analytic expression, case, cast, convert, and
        /// tokens 236, 237 and 238 each with a follow-up. Guards overlap, so one lookahead can open
        /// several branches. For example, 198 enters branches 0 and 5 and both paths are kept, and
        /// the ends of every passing branch are merged.
        /// </summary>
        protected void Alt38(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Group branch: 198, an expression, then 199.
                    if (CheckLAToken(ends, new int[] { 198 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 198);
                        expressionWayCalc(ends);
                        Expect(ends, 199);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Constant branch, guarded by the token set constantWayCalc starts with.
                    if (CheckLAToken(ends, new int[] { 293, 132, 294, 2, 312, 1, 3, 308, 6, 101, 311, 304, 8, 309, 306, 313, 314, 316, 297, 286, 300, 292, 302, 305, 289, 303, 290, 7, 318, 287, 298, 129, 296, 317, 119, 301, 307, 88, 299, 288, 295, 310, 291, 315, 167, 148 }))
                    {
                        AddWayNode(ends, 1);
                        constantWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Column branch; its set includes 285, 86 and 88 as well as the shared
                    // identifier tokens.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 86, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 88, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 2);
                        dbColumnWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Aggregate branch, guarded by tokens 9 through 21.
                    if (CheckLAToken(ends, new int[] { 19, 12, 9, 16, 10, 14, 18, 13, 21, 11, 20, 15, 17 }))
                    {
                        AddWayNode(ends, 3);
                        SQLAggregateFunctionWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Function branch with a double guard: the not-check lists 9 through 21, the
                    // same tokens that guard the aggregate branch, along with 167 and 89, and the
                    // positive list must also match.
                    if (CheckLANotToken(ends, new int[] { 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 167, 89 }) && CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 165, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 25, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 4);
                        SQLfunctionWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Same 198 guard as branch 0, but the content is a sub-select closed by 199.
                    if (CheckLAToken(ends, new int[] { 198 }))
                    {
                        AddWayNode(ends, 5);
                        Expect(ends, 198);
                        subSelectStatementWayCalc(ends);
                        Expect(ends, 199);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Analytic branch, delegated to analyticExpressionWayCalc.
                    if (CheckLAToken(ends, new int[] { 278, 221, 201, 214, 200, 204, 21, 216, 9, 282, 165, 276, 273, 207, 19, 78, 280, 5, 4, 219, 284, 281, 319, 274, 218, 16, 208, 262, 14, 272, 259, 206, 13, 20, 210, 220, 25, 202, 283, 213, 212, 17, 222, 10, 215, 209, 268, 211, 285, 124, 186, 11, 18, 271, 205, 15, 203, 12, 279, 217, 320 }))
                    {
                        AddWayNode(ends, 6);
                        analyticExpressionWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 70, delegated to caseFunctionWayCalc.
                    if (CheckLAToken(ends, new int[] { 70 }))
                    {
                        AddWayNode(ends, 7);
                        caseFunctionWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 268, delegated to castFunctionWayCalc; 268 also appears in the
                    // identifier-style sets above.
                    if (CheckLAToken(ends, new int[] { 268 }))
                    {
                        AddWayNode(ends, 8);
                        castFunctionWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for 111, delegated to convertFunctionWayCalc.
                    if (CheckLAToken(ends, new int[] { 111 }))
                    {
                        AddWayNode(ends, 9);
                        convertFunctionWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Token 236, optionally followed by token 1 through Opt34.
                    if (CheckLAToken(ends, new int[] { 236 }))
                    {
                        AddWayNode(ends, 10);
                        Expect(ends, 236);
                        Opt34(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Token 237 followed by an identifier or token 1 through Alt39.
                    if (CheckLAToken(ends, new int[] { 237 }))
                    {
                        AddWayNode(ends, 11);
                        Expect(ends, 237);
                        Alt39(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Token 238 followed by an identifier or token 1 through Alt40.
                    if (CheckLAToken(ends, new int[] { 238 }))
                    {
                        AddWayNode(ends, 12);
                        Expect(ends, 238);
                        Alt40(ends);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // All passing branches' ends are merged into the result.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Optional token 1 after 236. The skip path is always kept, so both 236 alone and 236
        /// followed by 1 are open to the caller.
        /// </summary>
        protected void Opt34(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList ends1 = Helpers.WayPointListCache.Get();
            try
            {
                #region enters
                // Copy of the incoming points, used as the skip path.
                ends1.CopyFrom(ends);
                // No guard here: the skip path is tagged 0 whatever token comes next.
                AddWayNode(ends1, 0);
                #endregion enters

                #region expressions
                // Taken path only when the next token is 1; it is tagged 1 and consumes the token.
                if (CheckLAToken(ends, new int[] { 1 }))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 1);
                }
                #endregion expressions
                // Merges the skip path into the result.
                ends.AddFrom(ends1);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(ends1);
            }
            #endregion execution
        }

        /// <summary>
        /// Choice after 237 between an identifier (0) and token 1 (1).
        /// </summary>
        protected void Alt39(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Identifier branch, delegated to identifierWayCalc.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        identifierWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for token 1.
                    if (CheckLAToken(ends, new int[] { 1 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 1);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Union of both branches' ends.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }

        /// <summary>
        /// Choice after 238, with the same shape as Alt39: an identifier (0) or token 1 (1).
        /// </summary>
        protected void Alt40(WayPointList ends)
        {
            #region execution
            if (ends.Count == 0)
                return;

            WayPointList startsInit = Helpers.WayPointListCache.Get();
            try
            {
                #region body
                startsInit.MoveFrom(ends);

                WayPointList altEnds = Helpers.WayPointListCache.Get();
                try
                {
                    #region alts

                    ends.CopyFrom(startsInit);
                    // Identifier branch, tagged 0.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        identifierWayCalc(ends);
                        altEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(startsInit);
                    // Branch for token 1, tagged 1.
                    if (CheckLAToken(ends, new int[] { 1 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 1);
                        altEnds.AddFrom(ends);
                    }
                    #endregion alts
                    // Merged ends of the branches that matched.
                    ends.MoveFrom(altEnds);
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(altEnds);
                }
                #endregion body
            }
            finally
            {
                Helpers.WayPointListCache.Put(startsInit);
            }
            #endregion execution
        }
    }
    #endregion MSSQLParser
}
