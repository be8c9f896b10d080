/*
 * Parses optional and alternative pieces of a grammar over a set of parallel parse positions. Each
 * method takes the list of live ways, advances it through tokens, and leaves the surviving end
 * positions in that same list for the next call. Optional rules keep a copy of the incoming ways
 * as the skip path and merge it back after trying the element. Alternative rules set the incoming
 * ways aside, replay them into each branch whose lookahead matches, and collect the results.
 * Scratch lists come from a shared pool and are returned in finally blocks; Alt58 nests Opt58 and
 * Opt59, and Opt59 nests Opt60.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Database
{
    internal partial class DB2Parser : BaseParser
    {
        /// <summary>
        /// The skip path is the incoming ways tagged with node 0, and the taken path is tagged with
        /// node 1 and consumes tokens 517, 1, 518; ends finishes holding the ways left after those
        /// Expect calls plus every way in p0.
        /// </summary>
        protected void Opt57(WayPointList ends)
        {
            // An empty list means no way is still alive, so there is nothing to extend and the
            // empty list passes through unchanged.
            if (ends.Count == 0) return;

            // Pooled scratch list; the finally block puts it back on every exit, including
            // exceptions, so it must not be kept after return.
            WayPointList p0 = Helpers.WayPointListCache.Get();
            try
            {
                // Copy rather than move, because ends still needs the incoming ways for the
                // lookahead check and the taken path.
                p0.CopyFrom(ends);
                this.AddWayNode(p0,0);

                if (CheckLAToken(ends, 517))
                {
                    this.AddWayNode(ends, 1);
                    this.Expect(ends, 517);
                    this.Expect(ends, 1);
                    this.Expect(ends, 518);
                }
                // Merging the skip path makes the element optional; without it only the ways that
                // matched the tokens would continue.
                ends.AddFrom(p0);
            }
            finally { Helpers.WayPointListCache.Put(p0); }
        }

        protected void Alt58(WayPointList ends)
        {
            if (ends.Count == 0) return;

            WayPointList p1 = Helpers.WayPointListCache.Get();
            try
            {
                // MoveFrom empties ends and keeps the incoming ways in p1, so every branch can
                // start from the same positions.
                p1.MoveFrom(ends);
                WayPointList p2 = Helpers.WayPointListCache.Get();
                try
                {
                    // Each branch restarts from the saved ways; without this reset the second
                    // branch would start where the first one stopped.
                    ends.CopyFrom(p1);
                    if (CheckLAToken(ends, 106, 404, 241, 184, 236))
                    {
                        this.AddWayNode(ends, 0);
                        this.nonSecondDatetimeFieldWayCalc(ends);
                        this.Opt58(ends);
                        // Branch results accumulate in p2, so ways from both branches survive when
                        // lookahead allows both.
                        p2.AddFrom(ends);
                    }

                    ends.CopyFrom(p1);
                    if (CheckLAToken(ends, 335))
                    {
                        this.AddWayNode(ends, 1);
                        this.Expect(ends, 335);
                        this.Opt59(ends);
                        p2.AddFrom(ends);
                    }
                    // If no branch matched, p2 is empty and ends becomes empty, so later rules
                    // return at their Count check.
                    ends.MoveFrom(p2);
                }
                finally { Helpers.WayPointListCache.Put(p2); }
            }
            finally { Helpers.WayPointListCache.Put(p1); }
        }

        protected void Opt58(WayPointList ends)
        {
            if (ends.Count == 0) return;

            WayPointList p3 = Helpers.WayPointListCache.Get();
            try
            {
                p3.CopyFrom(ends);
                this.AddWayNode(p3,0);

                if (CheckLAToken(ends, 517))
                {
                    this.AddWayNode(ends, 1);
                    this.Expect(ends, 517);
                    this.Expect(ends, 1);
                    this.Expect(ends, 518);
                }
                ends.AddFrom(p3);
            }
            finally { Helpers.WayPointListCache.Put(p3); }
        }

        protected void Opt59(WayPointList ends)
        {
            if (ends.Count == 0) return;

            WayPointList p4 = Helpers.WayPointListCache.Get();
            try
            {
                p4.CopyFrom(ends);
                this.AddWayNode(p4,0);

                if (CheckLAToken(ends, 517))
                {
                    this.AddWayNode(ends, 1);
                    this.Expect(ends, 517);
                    this.Expect(ends, 1);
                    // Opt60 sits between token 1 and the closing 518, so its ways feed straight
                    // into that Expect.
                    this.Opt60(ends);
                    this.Expect(ends, 518);
                }
                ends.AddFrom(p4);
            }
            finally { Helpers.WayPointListCache.Put(p4); }
        }

        protected void Opt60(WayPointList ends)
        {
            if (ends.Count == 0) return;

            WayPointList p5 = Helpers.WayPointListCache.Get();
            try
            {
                p5.CopyFrom(ends);
                // The skip path is tagged only for ways whose lookahead is 518, but untagged
                // skipped ways are still merged back below.
                if (CheckLAToken(p5, 518))
                    this.AddWayNode(p5,0);

                if (CheckLAToken(ends, 9))
                {
                    this.AddWayNode(ends, 1);
                    this.Expect(ends, 9);
                    this.Expect(ends, 1);
                }
                ends.AddFrom(p5);
            }
            finally { Helpers.WayPointListCache.Put(p5); }
        }

        /// <summary>
        /// Five single-token alternatives, tagged with node indexes 0 to 4 in the order they are
        /// tried.
        /// </summary>
        protected void Alt59(WayPointList ends)
        {
            if (ends.Count == 0) return;

            WayPointList p6 = Helpers.WayPointListCache.Get();
            try
            {
                p6.MoveFrom(ends);
                WayPointList p7 = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(p6);
                    if (CheckLAToken(ends, 404))
                    {
                        this.AddWayNode(ends, 0);
                        this.Expect(ends, 404);
                        p7.AddFrom(ends);
                    }

                    ends.CopyFrom(p6);
                    if (CheckLAToken(ends, 241))
                    {
                        this.AddWayNode(ends, 1);
                        this.Expect(ends, 241);
                        p7.AddFrom(ends);
                    }

                    ends.CopyFrom(p6);
                    if (CheckLAToken(ends, 106))
                    {
                        this.AddWayNode(ends, 2);
                        this.Expect(ends, 106);
                        p7.AddFrom(ends);
                    }

                    ends.CopyFrom(p6);
                    if (CheckLAToken(ends, 184))
                    {
                        this.AddWayNode(ends, 3);
                        this.Expect(ends, 184);
                        p7.AddFrom(ends);
                    }

                    ends.CopyFrom(p6);
                    if (CheckLAToken(ends, 236))
                    {
                        this.AddWayNode(ends, 4);
                        this.Expect(ends, 236);
                        p7.AddFrom(ends);
                    }
                    // The union of all matching branches replaces the incoming ways.
                    ends.MoveFrom(p7);
                }
                finally { Helpers.WayPointListCache.Put(p7); }
            }
            finally { Helpers.WayPointListCache.Put(p6); }
        }
    }
}
