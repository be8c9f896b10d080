/*
 * Walks the table-source part of a grammar over integer token codes while keeping a whole set of
 * possible parse positions, the way points, instead of a single one. Each AltN method tries every
 * alternative whose lookahead set matches, restarting each from the same saved points, and returns
 * the union of where they all ended. Each OptN merges a path that skips its element with one that
 * parses it, and each IterN repeats an element and collects the points reached after every pass.
 * All rules change the shared ends list in place, and an empty list means that no path is left.
 * Scratch lists are borrowed from Helpers.WayPointListCache and are returned in finally blocks.
 */
namespace Stimulsoft.Database
{
    internal partial class MSSQLParser : BaseParser
    {
        /// <summary>
        /// Chooses among five forms, tagged 0 to 4: token 198 then Alt66; SQLfunctionWayCalc with
        /// an optional alias; dbObjectWayCalc with Opt51 and Opt52; the form that starts with 56 or
        /// 105 and runs Alt67, 198, an object, 197, Alt68, 197, a string literal, Opt53, 199 and
        /// Opt54; and token 270 then SQLfunctionWayCalc and Opt55. The branches can overlap. A
        /// token such as 278 sends the points down both branch 1 and branch 2.
        /// </summary>
        protected void Alt65(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            // copyEnds holds the incoming points for the whole method. It is borrowed from the
            // pool, and the outer finally returns it even when a nested rule throws.
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                // The incoming points are moved aside here so that every branch below can restart
                // from the same set.
                copyEnds.MoveFrom(ends);
                // tempEnds gathers the end points of each branch that matched. If no branch
                // matches it stays empty, so ends is empty on return and the callers' count checks
                // stop further work.
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    // Restoring ends from copyEnds before each branch means that tokens consumed,
                    // or points lost, in one branch do not leak into the next.
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 198 }))
                    {
                        // The points are tagged with the branch index before the branch is walked,
                        // so each surviving point carries which of the five forms it took.
                        AddWayNode(ends, 0);
                        Expect(ends, 198);
                        Alt66(ends);
                        // AddFrom adds to tempEnds and does not replace it, so points from earlier
                        // branches are kept alongside these.
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    // This set is the branch 2 set plus tokens 165 and 25, so those two tokens
                    // lead only here, while every other token in it also starts branch 2.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 165, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 25, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 1);
                        SQLfunctionWayCalc(ends);
                        Opt50(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    // Because this set overlaps branch 1 almost entirely, a shared lookahead token
                    // walks both the function reading and the object reading, and both results
                    // reach tempEnds.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 2);
                        dbObjectWayCalc(ends);
                        // Opt51 and Opt52 each hand back both their skipped and their parsed
                        // points, so after these two calls ends can mix up to four combinations of
                        // alias and join hint.
                        Opt51(ends);
                        Opt52(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    // Either 56 or 105 opens this form, and Alt67 consumes whichever of the two it
                    // is, tagging 105 as 0 and 56 as 1.
                    if (CheckLAToken(ends, new int[] { 56, 105 }))
                    {
                        AddWayNode(ends, 3);
                        Alt67(ends);
                        Expect(ends, 198);
                        dbObjectWayCalc(ends);
                        Expect(ends, 197);
                        Alt68(ends);
                        Expect(ends, 197);
                        stringLiteralWayCalc(ends);
                        // Opt53 keeps its skip path only when 199 comes next, which is the token
                        // that the following Expect requires.
                        Opt53(ends);
                        Expect(ends, 199);
                        Opt54(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 270 }))
                    {
                        AddWayNode(ends, 4);
                        Expect(ends, 270);
                        SQLfunctionWayCalc(ends);
                        Opt55(ends);
                        tempEnds.AddFrom(ends);
                    }
                    // ends now holds the union of the matched branches. With one match it is that
                    // branch's result, and with none it is empty.
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    // tempEnds goes back to the pool before copyEnds, and this runs even if a
                    // branch threw.
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Reads what follows token 198 in Alt65. Branch 0 is a tableSourceWayCalc closed by 199.
        /// Branch 1 is a subSelectStatementWayCalc closed by 199 and then a required alias.
        /// </summary>
        protected void Alt66(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    // Token 198 is in this set and also in the branch 1 set {98, 198}, so a 198
                    // here is walked both as a nested table source and as a sub-select.
                    if (CheckLAToken(ends, new int[] { 278, 221, 198, 214, 200, 20, 204, 21, 216, 56, 9, 262, 18, 165, 276, 273, 206, 207, 19, 270, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 25, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 105, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        tableSourceWayCalc(ends);
                        Expect(ends, 199);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 98, 198 }))
                    {
                        AddWayNode(ends, 1);
                        subSelectStatementWayCalc(ends);
                        Expect(ends, 199);
                        // The alias is required on this path, unlike the optional aliases in
                        // Opt50, Opt51, Opt54 and Opt55.
                        aliasObjectWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Makes the alias after SQLfunctionWayCalc in Alt65 optional. The skip path is tagged 0
        /// with no lookahead test, so it is always offered to the caller next to any parsed alias
        /// tagged 1.
        /// </summary>
        protected void Opt50(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                // This is a copy and not a move, because ends itself is then walked for the alias
                // while copyEnds keeps the skip path.
                copyEnds.CopyFrom(ends);
                AddWayNode(copyEnds, 0);
                // This alias start set holds token 37, which the Alt65 branch sets lack, and
                // leaves out 285, 165 and 25.
                if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 37, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends, 1);
                    aliasObjectWayCalc(ends);
                }
                // Merging the skip path back lets later rules go on from both the with-alias and
                // the without-alias reading.
                ends.AddFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Has the same shape and token set as Opt50: an optional alias, here after dbObjectWayCalc
        /// in Alt65 branch 2, with a skip path tagged 0 that is always kept.
        /// </summary>
        protected void Opt51(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                AddWayNode(copyEnds, 0);
                if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 37, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends, 1);
                    aliasObjectWayCalc(ends);
                }
                ends.AddFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Adds an optional join hint after the object and alias of Alt65 branch 2. It is tried
        /// only when the next token is 191, and the skip path tagged 0 is always kept.
        /// </summary>
        protected void Opt52(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                AddWayNode(copyEnds, 0);
                if (CheckLAToken(ends, new int[] { 191 }))
                {
                    AddWayNode(ends, 1);
                    joinObjectHintWayCalc(ends);
                }
                ends.AddFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Consumes exactly one of 105 (tag 0) or 56 (tag 1). Alt65 branch 3 reaches this only
        /// after its own lookahead saw one of them.
        /// </summary>
        protected void Alt67(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 105 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 105);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 56 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 56);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Reads the item between the two 197 tokens of Alt65 branch 3: a dbColumnWayCalc tagged 0,
        /// or the single token 227 tagged 1.
        /// </summary>
        protected void Alt68(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    // The column start set adds 86 and 88 to the identifier-like set used by the
                    // aliases, and it has no 37.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 86, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 88, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        dbColumnWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 227 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 227);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Optional 197 followed by token 1 inside Alt65 branch 3. Unlike Opt50, the skip path
        /// tagged 0 is created only when 199 comes next, so skipping is not offered where the
        /// caller's next Expect would fail.
        /// </summary>
        protected void Opt53(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                // The follow test is made on copyEnds, the skip path, and not on ends, because
                // ends is about to be walked for the optional part.
                if (CheckLAToken(copyEnds, new int[] { 199 }))
                {
                    AddWayNode(copyEnds, 0);
                }
                if (CheckLAToken(ends, new int[] { 197 }))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 197);
                    // Token 1 must follow the 197 directly, and there is no other choice at this
                    // point.
                    Expect(ends, 1);
                }
                // If neither test matched, copyEnds carries no tag and ends is whatever the failed
                // lookahead left.
                ends.AddFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Optional alias that closes Alt65 branch 3, with the same token set and always-kept skip
        /// path as Opt50.
        /// </summary>
        protected void Opt54(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                AddWayNode(copyEnds, 0);
                if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 37, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends, 1);
                    aliasObjectWayCalc(ends);
                }
                ends.AddFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Optional alias after the SQLfunctionWayCalc of Alt65 branch 4, which starts with token
        /// 270. It has the same shape as Opt50.
        /// </summary>
        protected void Opt55(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                AddWayNode(copyEnds, 0);
                if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 37, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                {
                    AddWayNode(ends, 1);
                    aliasObjectWayCalc(ends);
                }
                ends.AddFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Reads one join step. Branch 0 is 197 then subTableSourceWayCalc. Branch 1 is 117, 115
        /// then subTableSourceWayCalc. Branch 2 is an Alt70 prefix, 115, Alt73, 163 and an
        /// expressionLogicalWayCalc.
        /// </summary>
        protected void Alt69(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 197 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 197);
                        subTableSourceWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 117 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 117);
                        Expect(ends, 115);
                        subTableSourceWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    // This set is the union of the Alt70 starts, {124, 100, 78, 62} and {115}, so
                    // a bare 115 also enters here through Alt70's empty branch.
                    if (CheckLAToken(ends, new int[] { 124, 100, 115, 78, 62 }))
                    {
                        AddWayNode(ends, 2);
                        Alt70(ends);
                        // For input that begins with 115, Alt70 consumes nothing, and this Expect
                        // takes the 115.
                        Expect(ends, 115);
                        Alt73(ends);
                        Expect(ends, 163);
                        expressionLogicalWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Optional prefix before 115 in Alt69 branch 2: Alt71 with Opt57, tagged 0, or nothing,
        /// tagged 1.
        /// </summary>
        protected void Alt70(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 124, 100, 78, 62 }))
                    {
                        AddWayNode(ends, 0);
                        Alt71(ends);
                        // Opt57 keeps its skip path only when 115 follows, which matches the
                        // Expect that Alt69 makes right after this call.
                        Opt57(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    // This is the empty alternative. It only tags the points and consumes nothing,
                    // and it leaves the 115 for Alt69.
                    if (CheckLAToken(ends, new int[] { 115 }))
                    {
                        AddWayNode(ends, 1);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Reads token 100 on its own (tag 0), or one of 124, 78 or 62 through Alt72 followed by an
        /// optional Opt56 (tag 1).
        /// </summary>
        protected void Alt71(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 100 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 100);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    // This set is exactly the three single-token branches of Alt72.
                    if (CheckLAToken(ends, new int[] { 124, 78, 62 }))
                    {
                        AddWayNode(ends, 1);
                        Alt72(ends);
                        Opt56(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Consumes exactly one of 124, 78 or 62, tagged 0, 1 and 2 in that order.
        /// </summary>
        protected void Alt72(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 124 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 124);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 78 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 78);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 62 }))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 62);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Optional token 190 after Alt72.
        /// </summary>
        protected void Opt56(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                // The follow set for skipping is what can come next in Alt70: the start tokens of
                // Opt57 (205, 271, 203, 206) plus 115 for when Opt57 is skipped too. For example,
                // a 115 right after a 124 keeps this skip path and the 190 branch is not taken.
                if (CheckLAToken(copyEnds, new int[] { 205, 115, 271, 203, 206 }))
                {
                    AddWayNode(copyEnds, 0);
                }
                if (CheckLAToken(ends, new int[] { 190 }))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 190);
                }
                ends.AddFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Optional joinTypeHintWayCalc before the 115 of Alt69. It is parsed only on 205, 271, 203
        /// or 206, the same four tokens that Alt75 matches one by one.
        /// </summary>
        protected void Opt57(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                // The skip path survives only when 115 is next, so a hint token cannot be silently
                // left unconsumed here.
                if (CheckLAToken(copyEnds, new int[] { 115 }))
                {
                    AddWayNode(copyEnds, 0);
                }
                if (CheckLAToken(ends, new int[] { 205, 271, 203, 206 }))
                {
                    AddWayNode(ends, 1);
                    joinTypeHintWayCalc(ends);
                }
                ends.AddFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Reads the table side of Alt69 branch 2 as either a subTableSourceWayCalc (tag 0) or a
        /// tableSourceInnerWayCalc (tag 1).
        /// </summary>
        protected void Alt73(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    // Both branches use the same lookahead set, so any token that starts one walks
                    // both, and ends returns every point reached by either reading.
                    if (CheckLAToken(ends, new int[] { 278, 221, 198, 214, 200, 20, 204, 21, 216, 56, 9, 262, 18, 165, 276, 273, 206, 207, 19, 270, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 25, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 105, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        subTableSourceWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 278, 221, 198, 214, 200, 20, 204, 21, 216, 56, 9, 262, 18, 165, 276, 273, 206, 207, 19, 270, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 25, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 105, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 1);
                        tableSourceInnerWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Either consumes token 37 (tag 0) or takes an empty branch (tag 1) when the next token is
        /// in the identifier-like set.
        /// </summary>
        protected void Alt74(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 37 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 37);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    // This set is the Opt50 alias set without 37. Input starting with 278, for
                    // example, picks this branch and leaves the 278 for the rule that follows.
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 1);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Repeats 197 followed by tableHintWayCalc zero or more times. The exit before any pass is
        /// kept only when 199 follows.
        /// </summary>
        protected void Iter25(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                // For example, with 199 next, copyEnds gets tag 0 and the loop finds no 197. The
                // result is then just this skip path.
                if (CheckLAToken(copyEnds, new int[] { 199 }))
                {
                    AddWayNode(copyEnds, 0);
                }
                // The only exit is an empty ends, so the loop relies on CheckLAToken and the
                // called rules dropping points that cannot go on.
                do
                {
                    if (CheckLAToken(ends, new int[] { 197 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 197);
                        tableHintWayCalc(ends);
                        // Each pass adds the points reached so far to copyEnds with tag 0, so
                        // stopping after one, two or more hints all remain possible results.
                        ListAddWithWayNode(copyEnds, ends, 0);
                    }
                }
                while (ends.Count != 0);
                // The result is copyEnds, which holds the zero-repetition path plus the points
                // after every pass. The drained ends is replaced.
                ends.MoveFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Repeats joinedTableWayCalc zero or more times. Unlike Iter25, the zero-repetition path
        /// is always kept, with no follow test.
        /// </summary>
        protected void Iter26(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                AddWayNode(copyEnds, 0);
                do
                {
                    // This set equals the union of Alt69's branch starts: {197}, {117} and {124,
                    // 100, 115, 78, 62}.
                    if (CheckLAToken(ends, new int[] { 117, 100, 115, 78, 124, 62, 197 }))
                    {
                        AddWayNode(ends, 1);
                        joinedTableWayCalc(ends);
                        // The points after each joined table are saved as a possible exit, and
                        // ends goes on into the next pass.
                        ListAddWithWayNode(copyEnds, ends, 0);
                    }
                }
                while (ends.Count != 0);
                ends.MoveFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Consumes exactly one of 206, 203, 205 or 271, tagged 0 to 3 in that order.
        /// </summary>
        protected void Alt75(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 206 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 206);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 203 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 203);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 205 }))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 205);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 271 }))
                    {
                        AddWayNode(ends, 3);
                        Expect(ends, 271);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Has fifteen alternatives tagged 0 to 14. Branch 0 is token 97 followed by Alt77. Each of
        /// the other fourteen consumes a single token: 272, 80, then 273 through 284 in order.
        /// </summary>
        protected void Alt76(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 97 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 97);
                        // Only the 97 branch reads anything after its token, and Alt77 decides
                        // between a 198-opened list and a 223 followed by an identifier.
                        Alt77(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 272 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 272);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 80 }))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 80);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 273 }))
                    {
                        AddWayNode(ends, 3);
                        Expect(ends, 273);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 274 }))
                    {
                        AddWayNode(ends, 4);
                        Expect(ends, 274);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 275 }))
                    {
                        AddWayNode(ends, 5);
                        Expect(ends, 275);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 276 }))
                    {
                        AddWayNode(ends, 6);
                        Expect(ends, 276);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 277 }))
                    {
                        AddWayNode(ends, 7);
                        Expect(ends, 277);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 278 }))
                    {
                        AddWayNode(ends, 8);
                        Expect(ends, 278);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 279 }))
                    {
                        AddWayNode(ends, 9);
                        Expect(ends, 279);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 280 }))
                    {
                        AddWayNode(ends, 10);
                        Expect(ends, 280);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 281 }))
                    {
                        AddWayNode(ends, 11);
                        Expect(ends, 281);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 282 }))
                    {
                        AddWayNode(ends, 12);
                        Expect(ends, 282);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 283 }))
                    {
                        AddWayNode(ends, 13);
                        Expect(ends, 283);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 284 }))
                    {
                        AddWayNode(ends, 14);
                        Expect(ends, 284);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Reads what follows token 97. Branch 0 is 198, Alt78, an optional Opt58 and 199. Branch 1
        /// is 223 followed by identifierWayCalc.
        /// </summary>
        protected void Alt77(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 198 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 198);
                        Alt78(ends);
                        // Opt58 keeps its skip path only when 199 comes next, which matches the
                        // Expect below it. For example, the sequence 198, 1, 199 goes through
                        // Alt78's token-1 branch, then Opt58's skip path, and then closes.
                        Opt58(ends);
                        Expect(ends, 199);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 223 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 223);
                        identifierWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// The first item inside the 198 list of Alt77 is an identifierWayCalc (tag 0) or the
        /// single token 1 (tag 1).
        /// </summary>
        protected void Alt78(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        identifierWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 1 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 1);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Optional second item: 197 followed by Alt79. The skip path tagged 0 is created only when
        /// 199 follows.
        /// </summary>
        protected void Opt58(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.CopyFrom(ends);
                if (CheckLAToken(copyEnds, new int[] { 199 }))
                {
                    AddWayNode(copyEnds, 0);
                }
                if (CheckLAToken(ends, new int[] { 197 }))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 197);
                    Alt79(ends);
                }
                ends.AddFrom(copyEnds);
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Has the same alternatives and token sets as Alt78, applied to the item after 197 in
        /// Opt58.
        /// </summary>
        protected void Alt79(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320 }))
                    {
                        AddWayNode(ends, 0);
                        identifierWayCalc(ends);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 1 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 1);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }

        /// <summary>
        /// Consumes token 25 (tag 0) or 165 (tag 1). These are the two tokens that in Alt65 lead
        /// only to the SQLfunctionWayCalc branch.
        /// </summary>
        protected void Alt80(WayPointList ends)
        {
            if (ends.Count == 0)
            {
                // parser already failed, no need for further attempts
                return;
            }
            WayPointList copyEnds = Helpers.WayPointListCache.Get();

            try
            {
                copyEnds.MoveFrom(ends);
                WayPointList tempEnds = Helpers.WayPointListCache.Get();

                try
                {
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 25 }))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 25);
                        tempEnds.AddFrom(ends);
                    }
                    ends.CopyFrom(copyEnds);
                    if (CheckLAToken(ends, new int[] { 165 }))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 165);
                        tempEnds.AddFrom(ends);
                    }
                    ends.MoveFrom(tempEnds);
                }
                finally
                {
                    Helpers.WayPointListCache.Put(tempEnds);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(copyEnds);
            }
        }
    }
}
