/*
 * Computes and then replays the parse paths for MySQL SELECT statements, in two passes. The
 * ...WayCalc methods and the numbered Opt, Alt and Iter helpers walk the grammar over a
 * WayPointList of candidate positions. At every optional, alternative or repeated part they fork
 * that list, tag each fork with AddWayNode, and carry the competing forks forward together through
 * Expect steps. The plain methods, such as MySQL, selectStatement and selectClause, then build the
 * SQL object tree: they read those tags back with GetWayNode, one per decision, and consume tokens
 * with Get. Each parse method therefore has to ask for decisions in exactly the order its WayCalc
 * twin recorded them. Scratch lists are borrowed from Helpers.WayPointListCache and always handed
 * back in finally blocks.
 */
using System;

namespace Stimulsoft.Database
{
    #region class MySQLParser
    partial class MySQLParser : BaseParser
    {
        /// <summary>
        /// Optional group: the skip path is a copy of the incoming points tagged 0, and the taken
        /// path is the points that pass the check for 33, tagged 1 and run through Expect for 33, 1
        /// and 34. Both paths are merged into ends on return, so callers continue from every
        /// outcome at once.
        /// </summary>
        protected void Opt48(WayPointList ends)
        {
            // With no live points there is nothing to extend, and returning here also avoids
            // borrowing a pooled list.
            if (ends.Count == 0)
                return;



            // Borrowed from the shared pool; the finally block returns it even when an Expect step
            // throws.
            WayPointList fllws = Helpers.WayPointListCache.Get();
            try
            {

                // The snapshot must be taken before ends is tagged or advanced below, otherwise
                // the skip path would start from already-consumed positions.
                fllws.CopyFrom(ends);
                // Decision 0 on the skip copies is what a replaying parse method reads as "group
                // absent"; decision 1 below means "group present".
                AddWayNode(fllws, 0);



                // Only the taken path is guarded by the lookahead check; the skip copies were
                // tagged unconditionally above.
                if (CheckLAToken(ends, new int[] { 33 }))
                {
                    // Optional Node: go in and calculate
                    AddWayNode(ends, 1);

                    Expect(ends, 33);
                    Expect(ends, 1);
                    Expect(ends, 34);

                }


                // Union of both outcomes: the skip points from fllws are added to whatever the
                // taken path left in ends.
                ends.AddFrom(fllws);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fllws);
            }
        }

        /// <summary>
        /// Picks among six single-token alternatives (170, 171, 173, 174, 175, 176), running each
        /// from the same start points and keeping every branch that matched. The index passed to
        /// AddWayNode is the value a parse method later switches on; only alternative 1 goes on
        /// past its token, into Opt49.
        /// </summary>
        protected void Alt53(WayPointList ends)
        {
            if (ends.Count == 0)
                return;



            // accu0 keeps the untouched start points; temp0 gathers the end points of every branch
            // that matched.
            WayPointList accu0;
            WayPointList temp0;

            accu0 = Helpers.WayPointListCache.Get();
            try
            {
                // The start points move into accu0 so that ends can be reused as the working list
                // for each branch in turn.
                accu0.MoveFrom(ends);
                temp0 = Helpers.WayPointListCache.Get();
                try
                {
                    // Every branch restarts from accu0, so tokens consumed by one branch never
                    // leak into the next.
                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 170 }))
                    { // Alternative Nr 0 can be taken
                        AddWayNode(ends, 0);

                        Expect(ends, 170);

                        // Results are appended, so if two alternatives accept the same lookahead
                        // both survive into the result.
                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 171 }))
                    { // Alternative Nr 1 can be taken
                        AddWayNode(ends, 1);

                        Expect(ends, 171);
                        // After 171 the optional 172 is tried, so this branch contributes points
                        // both with and without that token.
                        Opt49(ends);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 173 }))
                    { // Alternative Nr 2 can be taken
                        AddWayNode(ends, 2);

                        Expect(ends, 173);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 174 }))
                    { // Alternative Nr 3 can be taken
                        AddWayNode(ends, 3);

                        Expect(ends, 174);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 175 }))
                    { // Alternative Nr 4 can be taken
                        AddWayNode(ends, 4);

                        Expect(ends, 175);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 176 }))
                    { // Alternative Nr 5 can be taken
                        AddWayNode(ends, 5);

                        Expect(ends, 176);

                        temp0.AddFrom(ends);
                    }


                    // ends receives the merged branch results collected in temp0, replacing the
                    // working copy left by the last branch.
                    ends.MoveFrom(temp0);

                    // The explicit return still runs both finally blocks, returning temp0 first
                    // and then accu0 to the pool.
                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(temp0);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(accu0);
            }
        }

        /// <summary>
        /// Same optional shape as Opt48, around the single token 172; Alt53's alternative 1 calls
        /// it right after 171.
        /// </summary>
        protected void Opt49(WayPointList ends)
        {
            if (ends.Count == 0)
                return;



            WayPointList fllws = Helpers.WayPointListCache.Get();
            try
            {

                fllws.CopyFrom(ends);
                // Skip copies are tagged 0 before ends is touched, as in Opt48.
                AddWayNode(fllws, 0);



                if (CheckLAToken(ends, new int[] { 172 }))
                {
                    // Optional Node: go in and calculate
                    AddWayNode(ends, 1);

                    Expect(ends, 172);

                }


                // The caller sees both the points that consumed 172 and those that did not.
                ends.AddFrom(fllws);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fllws);
            }
        }

        /// <summary>
        /// Optional group of 33, then 1, then the nested optional Opt51, then 34. The nested call
        /// works on the same ends list, so its decisions are recorded between the outer group's
        /// tokens and must be replayed in that position.
        /// </summary>
        protected void Opt50(WayPointList ends)
        {
            if (ends.Count == 0)
                return;



            WayPointList fllws = Helpers.WayPointListCache.Get();
            try
            {

                fllws.CopyFrom(ends);
                AddWayNode(fllws, 0);



                if (CheckLAToken(ends, new int[] { 33 }))
                {
                    // Optional Node: go in and calculate
                    AddWayNode(ends, 1);

                    Expect(ends, 33);
                    Expect(ends, 1);
                    // Opt51 runs between 1 and 34, and its own skip path depends on 34 coming
                    // next.
                    Opt51(ends);
                    Expect(ends, 34);

                }


                ends.AddFrom(fllws);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fllws);
            }
        }

        /// <summary>
        /// Differs from Opt48 in that the skip copies are tagged 0 only when the check for 34
        /// passes, which is the token Opt50 expects right after this group.
        /// </summary>
        protected void Opt51(WayPointList ends)
        {
            if (ends.Count == 0)
                return;



            WayPointList fllws = Helpers.WayPointListCache.Get();
            try
            {

                fllws.CopyFrom(ends);
                // The check runs on fllws rather than ends, so the taken path below is tested
                // independently.
                if (CheckLAToken(fllws, new int[] { 34 }))
                    AddWayNode(fllws, 0);



                if (CheckLAToken(ends, new int[] { 28 }))
                {
                    // Optional Node: go in and calculate
                    AddWayNode(ends, 1);

                    // Taken path: 28 followed by 1, with decision 1 recorded first.
                    Expect(ends, 28);
                    Expect(ends, 1);

                }


                ends.AddFrom(fllws);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fllws);
            }
        }

        /// <summary>
        /// Two single-token alternatives, 177 as index 0 and 178 as index 1. It uses the same
        /// accumulate-and-restart pattern as Alt53.
        /// </summary>
        protected void Alt54(WayPointList ends)
        {
            if (ends.Count == 0)
                return;



            WayPointList accu0;
            WayPointList temp0;

            accu0 = Helpers.WayPointListCache.Get();
            try
            {
                accu0.MoveFrom(ends);
                temp0 = Helpers.WayPointListCache.Get();
                try
                {
                    // Branch 0 starts from the saved points.
                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 177 }))
                    { // Alternative Nr 0 can be taken
                        AddWayNode(ends, 0);

                        Expect(ends, 177);

                        temp0.AddFrom(ends);
                    }


                    // Branch 1 restarts from the same saved points, not from branch 0's result.
                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 178 }))
                    { // Alternative Nr 1 can be taken
                        AddWayNode(ends, 1);

                        Expect(ends, 178);

                        temp0.AddFrom(ends);
                    }


                    // The caller receives the union of both branches.
                    ends.MoveFrom(temp0);

                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(temp0);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(accu0);
            }
        }

        /// <summary>
        /// Repetition of 28 followed by a string literal. Each pass copies the points reached so
        /// far into fllws tagged 0, so the result holds the exit points after zero, one, two or
        /// more repetitions, all carried forward together.
        /// </summary>
        protected void Iter18(WayPointList ends)
        {
            if (ends.Count == 0)
                return;


            //	Alternative Aufsetzpunkte kopieren
            WayPointList fllws = Helpers.WayPointListCache.Get();
            try
            {
                // The zero-repetition exit is a copy of the incoming points, and it is tagged 0
                // only when its lookahead check for 34 passes.
                fllws.CopyFrom(ends);
                if (CheckLAToken(fllws, new int[] { 34 }))
                    AddWayNode(fllws, 0);

                // The do-while body runs at least once, and the loop ends only when ends is empty,
                // so termination depends on the check and Expect steps draining it.
                do
                {

                    if (CheckLAToken(ends, new int[] { 28 }))
                    {
                        // Decision 1 records one more repetition; a replaying method reads 1 to
                        // loop again and 0 to stop.
                        AddWayNode(ends, 1);

                        Expect(ends, 28);
                        // Advances through Opt27, token 7 and Opt28, the same path stringLiteral
                        // reads back.
                        stringLiteralWayCalc(ends);
                        // The points reached after this repetition become another exit candidate
                        // tagged 0, while ends keeps them to try a further repetition.
                        ListAddWithWayNode(fllws, ends, 0);

                    }
                }
                while (ends.Count != 0);

                // ends is empty when the loop exits, so afterwards it holds only the exit points
                // gathered in fllws.
                ends.MoveFrom(fllws);
            }
            finally
            {
                Helpers.WayPointListCache.Put(fllws);
            }
        }

        /// <summary>
        /// Thirty-three single-token alternatives for tokens 181 through 213, where the index is
        /// the token number minus 181. For example, token 190 is recorded as alternative 9.
        /// systemVariableWayCalc reaches the grammar through this method alone.
        /// </summary>
        protected void Alt55(WayPointList ends)
        {
            if (ends.Count == 0)
                return;



            WayPointList accu0;
            WayPointList temp0;

            accu0 = Helpers.WayPointListCache.Get();
            try
            {
                // The start points are parked in accu0 and every one of the 33 branches restarts
                // from them.
                accu0.MoveFrom(ends);
                temp0 = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(accu0);

                    // Each check runs on a fresh copy, so any number of branches may match without
                    // affecting the others.
                    if (CheckLAToken(ends, new int[] { 181 }))
                    { // Alternative Nr 0 can be taken
                        AddWayNode(ends, 0);

                        Expect(ends, 181);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 182 }))
                    { // Alternative Nr 1 can be taken
                        AddWayNode(ends, 1);

                        Expect(ends, 182);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 183 }))
                    { // Alternative Nr 2 can be taken
                        AddWayNode(ends, 2);

                        Expect(ends, 183);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 184 }))
                    { // Alternative Nr 3 can be taken
                        AddWayNode(ends, 3);

                        Expect(ends, 184);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 185 }))
                    { // Alternative Nr 4 can be taken
                        AddWayNode(ends, 4);

                        Expect(ends, 185);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 186 }))
                    { // Alternative Nr 5 can be taken
                        AddWayNode(ends, 5);

                        Expect(ends, 186);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 187 }))
                    { // Alternative Nr 6 can be taken
                        AddWayNode(ends, 6);

                        Expect(ends, 187);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 188 }))
                    { // Alternative Nr 7 can be taken
                        AddWayNode(ends, 7);

                        Expect(ends, 188);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 189 }))
                    { // Alternative Nr 8 can be taken
                        AddWayNode(ends, 8);

                        Expect(ends, 189);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    // Token 190 gives index 9, matching the minus-181 rule.
                    if (CheckLAToken(ends, new int[] { 190 }))
                    { // Alternative Nr 9 can be taken
                        AddWayNode(ends, 9);

                        Expect(ends, 190);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 191 }))
                    { // Alternative Nr 10 can be taken
                        AddWayNode(ends, 10);

                        Expect(ends, 191);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 192 }))
                    { // Alternative Nr 11 can be taken
                        AddWayNode(ends, 11);

                        Expect(ends, 192);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 193 }))
                    { // Alternative Nr 12 can be taken
                        AddWayNode(ends, 12);

                        Expect(ends, 193);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 194 }))
                    { // Alternative Nr 13 can be taken
                        AddWayNode(ends, 13);

                        Expect(ends, 194);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 195 }))
                    { // Alternative Nr 14 can be taken
                        AddWayNode(ends, 14);

                        Expect(ends, 195);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 196 }))
                    { // Alternative Nr 15 can be taken
                        AddWayNode(ends, 15);

                        Expect(ends, 196);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 197 }))
                    { // Alternative Nr 16 can be taken
                        AddWayNode(ends, 16);

                        Expect(ends, 197);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 198 }))
                    { // Alternative Nr 17 can be taken
                        AddWayNode(ends, 17);

                        Expect(ends, 198);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 199 }))
                    { // Alternative Nr 18 can be taken
                        AddWayNode(ends, 18);

                        Expect(ends, 199);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 200 }))
                    { // Alternative Nr 19 can be taken
                        AddWayNode(ends, 19);

                        Expect(ends, 200);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 201 }))
                    { // Alternative Nr 20 can be taken
                        AddWayNode(ends, 20);

                        Expect(ends, 201);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 202 }))
                    { // Alternative Nr 21 can be taken
                        AddWayNode(ends, 21);

                        Expect(ends, 202);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 203 }))
                    { // Alternative Nr 22 can be taken
                        AddWayNode(ends, 22);

                        Expect(ends, 203);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 204 }))
                    { // Alternative Nr 23 can be taken
                        AddWayNode(ends, 23);

                        Expect(ends, 204);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 205 }))
                    { // Alternative Nr 24 can be taken
                        AddWayNode(ends, 24);

                        Expect(ends, 205);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 206 }))
                    { // Alternative Nr 25 can be taken
                        AddWayNode(ends, 25);

                        Expect(ends, 206);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 207 }))
                    { // Alternative Nr 26 can be taken
                        AddWayNode(ends, 26);

                        Expect(ends, 207);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 208 }))
                    { // Alternative Nr 27 can be taken
                        AddWayNode(ends, 27);

                        Expect(ends, 208);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 209 }))
                    { // Alternative Nr 28 can be taken
                        AddWayNode(ends, 28);

                        Expect(ends, 209);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 210 }))
                    { // Alternative Nr 29 can be taken
                        AddWayNode(ends, 29);

                        Expect(ends, 210);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 211 }))
                    { // Alternative Nr 30 can be taken
                        AddWayNode(ends, 30);

                        Expect(ends, 211);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 212 }))
                    { // Alternative Nr 31 can be taken
                        AddWayNode(ends, 31);

                        Expect(ends, 212);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 213 }))
                    { // Alternative Nr 32 can be taken
                        AddWayNode(ends, 32);

                        Expect(ends, 213);

                        temp0.AddFrom(ends);
                    }


                    // Merged result of all matching branches; the explicit return still runs both
                    // finally blocks.
                    ends.MoveFrom(temp0);

                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(temp0);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(accu0);
            }
        }

        /// <summary>
        /// Nineteen single-token alternatives, reached through keywordAsIdentifierWayCalc: 179,
        /// then 9 to 17, then 214, then 19 to 24, then 86 and 87. Tokens 179 and 10 are also the
        /// first tokens expected by castFunctionWayCalc and groupConcatFunctionWayCalc.
        /// </summary>
        protected void Alt56(WayPointList ends)
        {
            if (ends.Count == 0)
                return;



            WayPointList accu0;
            WayPointList temp0;

            accu0 = Helpers.WayPointListCache.Get();
            try
            {
                accu0.MoveFrom(ends);
                temp0 = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(accu0);

                    // Alternative 0 uses token 179 although the later branches start from 9.
                    if (CheckLAToken(ends, new int[] { 179 }))
                    { // Alternative Nr 0 can be taken
                        AddWayNode(ends, 0);

                        Expect(ends, 179);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 9 }))
                    { // Alternative Nr 1 can be taken
                        AddWayNode(ends, 1);

                        Expect(ends, 9);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 10 }))
                    { // Alternative Nr 2 can be taken
                        AddWayNode(ends, 2);

                        Expect(ends, 10);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 11 }))
                    { // Alternative Nr 3 can be taken
                        AddWayNode(ends, 3);

                        Expect(ends, 11);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 12 }))
                    { // Alternative Nr 4 can be taken
                        AddWayNode(ends, 4);

                        Expect(ends, 12);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 13 }))
                    { // Alternative Nr 5 can be taken
                        AddWayNode(ends, 5);

                        Expect(ends, 13);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 14 }))
                    { // Alternative Nr 6 can be taken
                        AddWayNode(ends, 6);

                        Expect(ends, 14);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 15 }))
                    { // Alternative Nr 7 can be taken
                        AddWayNode(ends, 7);

                        Expect(ends, 15);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 16 }))
                    { // Alternative Nr 8 can be taken
                        AddWayNode(ends, 8);

                        Expect(ends, 16);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 17 }))
                    { // Alternative Nr 9 can be taken
                        AddWayNode(ends, 9);

                        Expect(ends, 17);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    // Token 214 sits between 17 and 19 in this list, so alternative numbers here
                    // cannot be worked out from token values.
                    if (CheckLAToken(ends, new int[] { 214 }))
                    { // Alternative Nr 10 can be taken
                        AddWayNode(ends, 10);

                        Expect(ends, 214);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 19 }))
                    { // Alternative Nr 11 can be taken
                        AddWayNode(ends, 11);

                        Expect(ends, 19);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 20 }))
                    { // Alternative Nr 12 can be taken
                        AddWayNode(ends, 12);

                        Expect(ends, 20);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 21 }))
                    { // Alternative Nr 13 can be taken
                        AddWayNode(ends, 13);

                        Expect(ends, 21);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 22 }))
                    { // Alternative Nr 14 can be taken
                        AddWayNode(ends, 14);

                        Expect(ends, 22);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 23 }))
                    { // Alternative Nr 15 can be taken
                        AddWayNode(ends, 15);

                        Expect(ends, 23);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 24 }))
                    { // Alternative Nr 16 can be taken
                        AddWayNode(ends, 16);

                        Expect(ends, 24);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 86 }))
                    { // Alternative Nr 17 can be taken
                        AddWayNode(ends, 17);

                        Expect(ends, 86);

                        temp0.AddFrom(ends);
                    }


                    ends.CopyFrom(accu0);

                    if (CheckLAToken(ends, new int[] { 87 }))
                    { // Alternative Nr 18 can be taken
                        AddWayNode(ends, 18);

                        Expect(ends, 87);

                        temp0.AddFrom(ends);
                    }


                    // All matching branches are merged into ends, as in the other Alt methods.
                    ends.MoveFrom(temp0);

                    return;
                }
                finally
                {
                    Helpers.WayPointListCache.Put(temp0);
                }
            }
            finally
            {
                Helpers.WayPointListCache.Put(accu0);
            }
        }

        /// <summary>
        /// Entry point of the way calculation. Its two steps mirror MySQL(), which reads Opt1's
        /// decision after selectStatement returns.
        /// </summary>
        public void MySQLWayCalc(WayPointList ends)
        {
            selectStatementWayCalc(ends);
            Opt1(ends);
        }

        /// <summary>
        /// Opt2 and Opt3 correspond, in the same order, to the two GetWayNode checks in
        /// selectStatement: the order-by clause and the trailing token.
        /// </summary>
        public void selectStatementWayCalc(WayPointList ends)
        {
            queryExpressionWayCalc(ends);
            Opt2(ends);
            Opt3(ends);
        }

        /// <summary>
        /// The first sub-query, then Iter1's repetitions, which queryExpression replays as its
        /// while loop.
        /// </summary>
        public void queryExpressionWayCalc(WayPointList ends)
        {
            subQueryExpressionWayCalc(ends);
            Iter1(ends);
        }

        /// <summary>
        /// Expect 26 and 27 match the two bare Get calls in orderByClause; Iter2 matches its while
        /// loop.
        /// </summary>
        public void orderByClauseWayCalc(WayPointList ends)
        {
            Expect(ends, 26);
            Expect(ends, 27);
            orderByItemWayCalc(ends);
            Iter2(ends);
        }

        /// <summary>
        /// Same as selectStatementWayCalc minus the trailing optional token, matching
        /// subSelectStatement.
        /// </summary>
        public void subSelectStatementWayCalc(WayPointList ends)
        {
            queryExpressionWayCalc(ends);
            Opt5(ends);
        }

        /// <summary>
        /// Opt6 records whether a sort direction follows; orderByItem reads that decision and then
        /// the direction index.
        /// </summary>
        public void orderByItemWayCalc(WayPointList ends)
        {
            expressionWayCalc(ends);
            Opt6(ends);
        }

        /// <summary>
        /// The expression hierarchy starts at the additive level, which recurses down through
        /// factor and unary.
        /// </summary>
        public void expressionWayCalc(WayPointList ends)
        {
            expressionAddWayCalc(ends);
        }

        public void subQueryExpressionWayCalc(WayPointList ends)
        {
            Alt2(ends);
        }

        /// <summary>
        /// Seven optional clauses, Opt7 to Opt13, correspond one for one, in order, to the from,
        /// where, group by, having, limit, procedure and lock checks in querySpecification.
        /// </summary>
        public void querySpecificationWayCalc(WayPointList ends)
        {
            selectClauseWayCalc(ends);
            Opt7(ends);
            Opt8(ends);
            Opt9(ends);
            Opt10(ends);
            Opt11(ends);
            Opt12(ends);
            Opt13(ends);
        }

        /// <summary>
        /// Token 46, then Alt3 for the select mode, Iter3 for option flags, the select list and
        /// Opt14 for the INTO target; selectClause replays these in the same order.
        /// </summary>
        public void selectClauseWayCalc(WayPointList ends)
        {
            Expect(ends, 46);
            Alt3(ends);
            Iter3(ends);
            selectListWayCalc(ends);
            Opt14(ends);
        }

        /// <summary>
        /// Token 73 followed by the optional Opt23.
        /// </summary>
        public void fromClauseWayCalc(WayPointList ends)
        {
            Expect(ends, 73);
            Opt23(ends);
        }

        /// <summary>
        /// AND-level expression, then Iter4 repetitions at the logical level.
        /// </summary>
        public void expressionLogicalWayCalc(WayPointList ends)
        {
            expressionAndWayCalc(ends);
            Iter4(ends);
        }

        /// <summary>
        /// Tokens 67 and 27, a first expression, then Iter5 for further expressions and the
        /// optional Opt24.
        /// </summary>
        public void groupByListWayCalc(WayPointList ends)
        {
            Expect(ends, 67);
            Expect(ends, 27);
            expressionWayCalc(ends);
            Iter5(ends);
            Opt24(ends);
        }

        /// <summary>
        /// Token 44, then one of the Alt6 forms.
        /// </summary>
        public void limitClauseWayCalc(WayPointList ends)
        {
            Expect(ends, 44);
            Alt6(ends);
        }

        /// <summary>
        /// Token 43 followed by a function call.
        /// </summary>
        public void procedureClauseWayCalc(WayPointList ends)
        {
            Expect(ends, 43);
            SQLfunctionWayCalc(ends);
        }

        public void lockClauseWayCalc(WayPointList ends)
        {
            Alt7(ends);
        }

        /// <summary>
        /// Alt8 for the function name, then 33, optional arguments through Opt25, and 34.
        /// </summary>
        public void SQLfunctionWayCalc(WayPointList ends)
        {
            Alt8(ends);
            Expect(ends, 33);
            Opt25(ends);
            Expect(ends, 34);
        }

        /// <summary>
        /// The whole list sits inside Opt26, so a path that skips it is also kept.
        /// </summary>
        public void selectListWayCalc(WayPointList ends)
        {
            Opt26(ends);
        }

        /// <summary>
        /// Opt27, token 7, then Opt28; Iter18 uses this for each repeated item.
        /// </summary>
        public void stringLiteralWayCalc(WayPointList ends)
        {
            Opt27(ends);
            Expect(ends, 7);
            Opt28(ends);
        }

        public void selectItemWayCalc(WayPointList ends)
        {
            Alt10(ends);
        }

        /// <summary>
        /// Optional leading part from Opt30, then an identifier.
        /// </summary>
        public void dbObjectWayCalc(WayPointList ends)
        {
            Opt30(ends);
            identifierWayCalc(ends);
        }

        public void aliasExpressionWayCalc(WayPointList ends)
        {
            Alt13(ends);
        }

        /// <summary>
        /// First table source, then Iter8 repetitions.
        /// </summary>
        public void tableSourceWayCalc(WayPointList ends)
        {
            subTableSourceWayCalc(ends);
            Iter8(ends);
        }

        public void subTableSourceWayCalc(WayPointList ends)
        {
            Alt14(ends);
        }

        public void joinedTableWayCalc(WayPointList ends)
        {
            Alt16(ends);
        }

        /// <summary>
        /// Alt21 form, then an identifier.
        /// </summary>
        public void aliasObjectWayCalc(WayPointList ends)
        {
            Alt21(ends);
            identifierWayCalc(ends);
        }

        /// <summary>
        /// A table source followed by a join, then Iter9 for further joins.
        /// </summary>
        public void tableSourceInnerWayCalc(WayPointList ends)
        {
            subTableSourceWayCalc(ends);
            joinedTableWayCalc(ends);
            Iter9(ends);
        }

        public void identifierWayCalc(WayPointList ends)
        {
            Alt22(ends);
        }

        /// <summary>
        /// One expression plus Iter10 repetitions.
        /// </summary>
        public void expressionsListWayCalc(WayPointList ends)
        {
            expressionWayCalc(ends);
            Iter10(ends);
        }

        /// <summary>
        /// NOT-level expression, then Iter11 repetitions.
        /// </summary>
        public void expressionAndWayCalc(WayPointList ends)
        {
            expressionNotWayCalc(ends);
            Iter11(ends);
        }

        public void expressionNotWayCalc(WayPointList ends)
        {
            Alt23(ends);
        }

        public void expressionLogicalTermWayCalc(WayPointList ends)
        {
            Alt24(ends);
        }

        public void comparisonOperatorWayCalc(WayPointList ends)
        {
            Alt30(ends);
        }

        /// <summary>
        /// Alt31 operator, then a sub-select between 33 and 34.
        /// </summary>
        public void expressionCompWithSetWayCalc(WayPointList ends)
        {
            Alt31(ends);
            Expect(ends, 33);
            subSelectStatementWayCalc(ends);
            Expect(ends, 34);
        }

        /// <summary>
        /// Factor-level expression followed by Iter12 repetitions.
        /// </summary>
        public void expressionAddWayCalc(WayPointList ends)
        {
            expressionFactorWayCalc(ends);
            Iter12(ends);
        }

        /// <summary>
        /// Unary-level expression followed by Iter13 repetitions.
        /// </summary>
        public void expressionFactorWayCalc(WayPointList ends)
        {
            expressionUnaryWayCalc(ends);
            Iter13(ends);
        }

        public void expressionUnaryWayCalc(WayPointList ends)
        {
            Alt34(ends);
        }

        public void expressionTermWayCalc(WayPointList ends)
        {
            Alt36(ends);
        }

        public void constantWayCalc(WayPointList ends)
        {
            Alt38(ends);
        }

        public void dbColumnWayCalc(WayPointList ends)
        {
            Opt40(ends);
            identifierWayCalc(ends);
        }

        public void SQLAggregateFunctionWayCalc(WayPointList ends)
        {
            Alt40(ends);
        }

        /// <summary>
        /// Token 127, Alt46 body, optional Opt42, closing 131.
        /// </summary>
        public void caseFunctionWayCalc(WayPointList ends)
        {
            Expect(ends, 127);
            Alt46(ends);
            Opt42(ends);
            Expect(ends, 131);
        }

        /// <summary>
        /// 179, 33, expression, 72, type, 34 in strict sequence.
        /// </summary>
        public void castFunctionWayCalc(WayPointList ends)
        {
            Expect(ends, 179);
            Expect(ends, 33);
            expressionWayCalc(ends);
            Expect(ends, 72);
            SQLTypeWayCalc(ends);
            Expect(ends, 34);
        }

        /// <summary>
        /// 10 and 33, optional Opt43, first expression, Iter16 for more expressions, two optional
        /// parts, then 34.
        /// </summary>
        public void groupConcatFunctionWayCalc(WayPointList ends)
        {
            Expect(ends, 10);
            Expect(ends, 33);
            Opt43(ends);
            expressionWayCalc(ends);
            Iter16(ends);
            Opt44(ends);
            Opt45(ends);
            Expect(ends, 34);
        }

        /// <summary>
        /// 124, 33, expression, 125, identifier, 34.
        /// </summary>
        public void convertFunctionWayCalc(WayPointList ends)
        {
            Expect(ends, 124);
            Expect(ends, 33);
            expressionWayCalc(ends);
            Expect(ends, 125);
            identifierWayCalc(ends);
            Expect(ends, 34);
        }

        /// <summary>
        /// Token 103, an expression, then one of the Alt47 forms.
        /// </summary>
        public void intervalExpressionWayCalc(WayPointList ends)
        {
            Expect(ends, 103);
            expressionWayCalc(ends);
            Alt47(ends);
        }

        public void SQLTypeUserWayCalc(WayPointList ends)
        {
            qualifiedNameWayCalc(ends);
        }

        /// <summary>
        /// Iter17 prefix parts, then the final identifier.
        /// </summary>
        public void qualifiedNameWayCalc(WayPointList ends)
        {
            Iter17(ends);
            identifierWayCalc(ends);
        }

        public void SQLTypeWayCalc(WayPointList ends)
        {
            Alt48(ends);
        }

        public void systemVariableWayCalc(WayPointList ends)
        {
            Alt55(ends);
        }

        public void keywordAsIdentifierWayCalc(WayPointList ends)
        {
            Alt56(ends);
        }

        /// <summary>
        /// Replay entry point that reads decisions in the order MySQLWayCalc records them.
        /// </summary>
        public void MySQL()
        {
            SQLSelectStatement opt_sl1;

            selectStatement(out opt_sl1);
            // Opt1's decision: 1 means the optional trailing token is present, and it is consumed.
            if (GetWayNode().Data == 1)
                Get();
        }

        public void selectStatement(out SQLSelectStatement stmt)
        {
            // The statement object is passed straight to queryExpression, which fills it with the
            // sub-query expressions.
            stmt = new SQLSelectStatement(sp);
            queryExpression(stmt);
            // Opt2's decision gates the order-by clause.
            if (GetWayNode().Data == 1)
                orderByClause(out stmt.OrderBy);
            // Opt3's decision: the trailing token is consumed but not stored.
            if (GetWayNode().Data == 1)
                Get();
        }

        /// <summary>
        /// Adds the first sub-query, then loops once per Iter1 repetition, reading the operator
        /// token, an optional second token and the next sub-query.
        /// </summary>
        public void queryExpression(SQLSubQueryExpressions QueryExpressions)
        {
            SQLSubQueryExpression subExpr;

            subQueryExpression(out subExpr);
            if (subExpr != null)
                QueryExpressions.Add(subExpr);
            while (true)
            {
                // 1 means another combined query follows; any other value ends the loop.
                if (GetWayNode().Data != 1)
                    break;
                Get();
                bool hasAll;
                // t.val is the text of the token Get just consumed, captured before the optional
                // Get below moves on.
                string union; union = t.val;
                hasAll = false;
                // Inner optional decision: when present its token is consumed and hasAll is set.
                if (GetWayNode().Data == 1)
                {
                    Get();
                    hasAll = true;
                }
                subQueryExpression(out subExpr);
                if (subExpr != null)
                {
                    QueryExpressions.Add(subExpr);
                    // Only the second and later sub-expressions get an operator and All flag; the
                    // first keeps its defaults. For three queries joined by two operators, the
                    // list holds three items and the last two carry the operator text.
                    subExpr.UnionOperator = union;
                    subExpr.All = hasAll;
                }
            }
        }

        public void orderByClause(out SQLOrderByClause ob)
        {
            ob = new SQLOrderByClause(sp);
            // These two Get calls consume 26 and 27, matching orderByClauseWayCalc.
            Get();
            Get();
            SQLOrderByItem obi;

            orderByItem(out obi);

            // At least one item is always added; each further item needs a 1 from Iter2 and has
            // its separator consumed by Get.
            ob.Add(obi);
            while (GetWayNode().Data == 1)
            {
                Get();
                orderByItem(out obi);
                ob.Add(obi);
            }
        }

        public void subSelectStatement(out SQLSubSelectStatement stmt)
        {
            // Same as selectStatement but without the trailing optional token.
            stmt = new SQLSubSelectStatement(sp);
            queryExpression(stmt);
            if (GetWayNode().Data == 1)
                orderByClause(out stmt.OrderBy);
        }

        public void orderByItem(out SQLOrderByItem obi)
        {
            obi = new SQLOrderByItem(sp);
            expression(out obi.Expression);
            // Two decisions are read: first the presence flag, then, only when present, the
            // direction index. Case 0 consumes the token and keeps the default sort; case 1 sets
            // Desc.
            if (GetWayNode().Data == 1)
                switch (GetWayNode().Data)
                {
                    case 0: Get();
                        break;
                    case 1: Get();
                        obi.Sort = SQLOrderByOrders.Desc;
                        break;
                    // Any other index means the recorded path and this switch disagree.
                    default: throw new Exception("Inadmissible value.");
                }
        }

        public void expression(out SQLExpressionItem ei)
        {
            expressionAdd(out ei);
        }

        public void subQueryExpression(out SQLSubQueryExpression subExpr)
        {
            // Assigned up front so the out value is set on every path that returns normally.
            subExpr = null;
            switch (GetWayNode().Data)
            {
                case 0: querySpecification(out subExpr);
                    break;
                // Nested query between two tokens: the first Get consumes the opener, a fresh
                // SQLSubQueryExpressions collects the inner queries, and the second Get consumes
                // the closer.
                case 1: Get();
                    subExpr = new SQLSubQueryExpressions(sp);
                    queryExpression((SQLSubQueryExpressions)subExpr);
                    Get();
                    break;
                default: throw new Exception("Inadmissible value.");
            }
        }

        public void querySpecification(out SQLSubQueryExpression subExpr)
        {
            subExpr = new SQLSubQuerySelectExpression(sp);
            // The cast requires the new expression's Extender to be the MySQL extender; the limit,
            // procedure and lock results are stored on it.
            MySQLSubQuerySelectExpressionExtender ext = (MySQLSubQuerySelectExpressionExtender)subExpr.Extender;
            selectClause((SQLSubQuerySelectExpression)subExpr);
            // Each clause reads one decision in the order Opt7 to Opt13 recorded them; skipping a
            // read here would shift every later decision.
            if (GetWayNode().Data == 1)
                fromClause(out ((SQLSubQuerySelectExpression)subExpr).From);
            if (GetWayNode().Data == 1)
            {
                // The keyword is consumed here with Get before the condition is parsed.
                Get();
                expressionLogical(out ((SQLSubQuerySelectExpression)subExpr).Where);
            }
            if (GetWayNode().Data == 1)
                groupByList(out ((SQLSubQuerySelectExpression)subExpr).GroupBy);
            if (GetWayNode().Data == 1)
            {
                // Same pattern for the having condition: keyword first, then the logical
                // expression.
                Get();
                expressionLogical(out ((SQLSubQuerySelectExpression)subExpr).Having);
            }
            if (GetWayNode().Data == 1)
                limitClause(out ext.Limit);
            if (GetWayNode().Data == 1)
                procedureClause(out ext.Proc);
            // The lock clause receives the extender itself and writes its result into it.
            if (GetWayNode().Data == 1)
                lockClause(ext);
        }

        public void selectClause(SQLSubQuerySelectExpression subExpr)
        {
            // Consumes token 46, the first Expect in selectClauseWayCalc.
            Get();
            MySQLSubQuerySelectExpressionExtender ext = (MySQLSubQuerySelectExpressionExtender)subExpr.Extender;
            // Alt3 index: 0, 1 and 2 consume a token and set a mode, while 3 consumes nothing.
            switch (GetWayNode().Data)
            {
                case 0: Get();
                    subExpr.SelectMode = new SQLSubQuerySelectModeAll(sp);
                    break;
                case 1: Get();
                    subExpr.SelectMode = new SQLSubQuerySelectModeDistinct(sp);
                    break;
                case 2: Get();
                    subExpr.SelectMode = new MySQLSubQuerySelectModeDistinctRow(sp);
                    break;
                // With no mode token SelectMode is set to null.
                case 3: subExpr.SelectMode = null;
                    break;
                default: throw new Exception("Inadmissible value.");
            }
            // Iter3: each 1 introduces another option, and a second decision picks which flag it
            // is. Flags accumulate with |=, so repeating an option changes nothing; options 0 and
            // 7 together leave HighPriority and SQLCalcFoundRows set.
            while (GetWayNode().Data == 1)
            {
                switch (GetWayNode().Data)
                {
                    case 0: Get();
                        ext.Options |= MySQLSubQuerySelectOption.HighPriority;
                        break;
                    case 1: Get();
                        ext.Options |= MySQLSubQuerySelectOption.StraightJoin;
                        break;
                    case 2: Get();
                        ext.Options |= MySQLSubQuerySelectOption.SQLSmallResult;
                        break;
                    case 3: Get();
                        ext.Options |= MySQLSubQuerySelectOption.SQLBigResult;
                        break;
                    case 4: Get();
                        ext.Options |= MySQLSubQuerySelectOption.SQLBufferResult;
                        break;
                    case 5: Get();
                        ext.Options |= MySQLSubQuerySelectOption.SQLCache;
                        break;
                    case 6: Get();
                        ext.Options |= MySQLSubQuerySelectOption.SQLNoCache;
                        break;
                    case 7: Get();
                        ext.Options |= MySQLSubQuerySelectOption.SQLCalcFoundRows;
                        break;
                    default: throw new Exception("Inadmissible value.");
                }
            }
            // The select list comes after all option flags, matching selectClauseWayCalc.
            selectList(out subExpr.SelectItems);
            // Opt14's presence decision is read first, then the INTO alternative index.
            if (GetWayNode().Data == 1)
                switch (GetWayNode().Data)
                {
                    // Case 0 consumes two tokens, creates the outfile target and reads its file
                    // name, then up to two optional groups of format clauses.
                    case 0: Get();
                        Get();
                        ext.IntoFile = new MySQLSelectIntoOutfile(sp);
                        stringLiteral(out ext.IntoFile.FileName);
                        // First optional group: a leading token, then up to three sub-clauses,
                        // each with its own decision.
                        if (GetWayNode().Data == 1)
                        {
                            Get();
                            if (GetWayNode().Data == 1)
                            {
                                // Each sub-clause consumes two tokens with Get before its string
                                // literal.
                                Get();
                                Get();
                                stringLiteral(out ((MySQLSelectIntoOutfile)ext.IntoFile).FieldsTerminatedBy);
                            }
                            if (GetWayNode().Data == 1)
                            {
                                // Nested decision: 1 consumes the optional word before the
                                // enclosed-by pair and sets FieldsEnclosedByOptionally.
                                if (GetWayNode().Data == 1)
                                {
                                    Get();
                                    ((MySQLSelectIntoOutfile)ext.IntoFile).FieldsEnclosedByOptionally = true;
                                }
                                Get();
                                Get();
                                stringLiteral(out ((MySQLSelectIntoOutfile)ext.IntoFile).FieldsEnclosedBy);
                            }
                            if (GetWayNode().Data == 1)
                            {
                                Get(); Get();
                                stringLiteral(out ((MySQLSelectIntoOutfile)ext.IntoFile).FieldsEscapedBy);
                            }
                        }
                        // Second optional group: a leading token, then the starting-by and
                        // terminated-by sub-clauses.
                        if (GetWayNode().Data == 1)
                        {
                            Get();
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                Get();
                                stringLiteral(out ((MySQLSelectIntoOutfile)ext.IntoFile).LinesStartingBy);
                            }
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                Get();
                                stringLiteral(out ((MySQLSelectIntoOutfile)ext.IntoFile).LinesTerminatedBy);
                            }
                        }
                        break;
                    // Case 1 also consumes two tokens and creates a MySQLSelectIntoOutfile, but
                    // reads only the file name.
                    case 1: Get();
                        Get();
                        ext.IntoFile = new MySQLSelectIntoOutfile(sp);
                        stringLiteral(out ext.IntoFile.FileName);
                        break;
                    // Any other index means the recorded INTO decision does not fit this switch.
                    default: throw new Exception("Inadmissible value.");
                }
        }
    }
}
#endregion
