/*
 * Walks a grammar fragment over a set of parse way points instead of a single input position. Each
 * method takes the WayPointList of positions reached so far and rewrites it in place to the
 * positions reachable after its fragment. Alt methods try every alternative whose lookahead test
 * passes, each from the same saved start, and join the outcomes. Opt methods keep a skip path next
 * to the taken path, and Iter methods repeat a group until no position is left to extend.
 * AddWayNode records the branch index used, Expect is applied for each fixed token number a branch
 * needs, and the methods nest by calling one another and rule methods such as expressionWayCalc.
 * Every scratch list is taken from Helpers.WayPointListCache and handed back in a finally block.
 */
#region Usings

#endregion

#pragma warning disable 1591

namespace Stimulsoft.Database
{
    internal partial class DB2Parser : BaseParser
    {
        #region Rules
        //--------------------------------------------------------------
        protected void Alt44(WayPointList ends)
        {
            // With no positions there is nothing to extend, so the method returns before taking
            // lists from the cache, and ends stays empty. Every method below opens with the same
            // guard.
            if (ends.Count == 0) return;
            // tempEnds keeps the incoming positions as the common start for all four alternatives.
            // It goes back to the cache in the outer finally, even if a branch throws.
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                // result gathers the positions reached by every alternative that applies. Several
                // branches can therefore succeed together; the first match does not win alone.
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    // This reset is needed before each alternative. AddWayNode and Expect change
                    // ends, so without it the next alternative would start where the previous one
                    // stopped.
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 10))
                    {
                        // The AddWayNode number is the alternative's position in this method, 0 to
                        // 3 here. Reordering the branches changes the recorded indices.
                        AddWayNode(ends, 0);
                        Expect(ends, 10);
                        // Each branch here is one token: the lookahead number and the Expect
                        // number are the same.
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 18))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 18);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 19))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 19);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 32))
                    {
                        AddWayNode(ends, 3);
                        Expect(ends, 32);
                        result.AddFrom(ends);
                    }
                    // ends is rebuilt from result, so after the call it holds only positions past
                    // this choice. When no lookahead test passed, result is still empty at this
                    // point.
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Alt45(WayPointList ends)
        {
            // Branch 0 consumes nothing. It only records way node 0 when the next token is in the
            // long list, which makes it an empty alternative beside the single-token branches for
            // 39 and 129.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 483, 13, 439, 407, 497, 435, 507, 485, 454, 500, 414, 422, 503, 449, 67, 479, 450, 496, 480, 429, 530, 436, 486, 409, 21, 434, 18, 478, 416, 411, 25, 476, 475, 498, 343, 461, 1, 534, 11, 466, 487, 6, 488, 457, 34, 438, 426, 417, 502, 424, 465, 31, 517, 505, 444, 257, 14, 448, 441, 492, 536, 446, 433, 458, 481, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 15, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 3, 495, 23, 420, 529, 535, 419, 474, 489, 19, 443, 463, 442, 432, 459, 418, 68, 22, 406, 366, 98, 472, 447, 28, 504, 493, 428, 506, 484, 89, 470, 33, 501, 362, 29, 412, 2, 32, 17, 456, 460, 7, 415, 96, 24, 469, 482, 473, 437, 491, 20, 413, 451, 430, 5, 453, 467, 490, 408, 499, 468))
                    {
                        AddWayNode(ends, 0);
                        // There is no Expect in this branch, so the tagged positions pass into
                        // result without advancing.
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 39))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 39);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 129))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 129);
                        result.AddFrom(ends);
                    }
                    // The three branch results are joined, so an empty-path position and a
                    // position past 39 can both leave this method when both tests pass.
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Alt46(WayPointList ends)
        {
            // Branch 1 chains Alt47 and then an expression. Its lookahead list is Alt47's
            // empty-branch list plus 39 and 129, the tokens of Alt47's other two branches. As a
            // result, every start that Alt47 accepts also opens this branch.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 522))
                    {
                        AddWayNode(ends, 0);
                        // Branch 0 is the single token 522.
                        Expect(ends, 522);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 483, 13, 439, 407, 497, 435, 507, 485, 454, 500, 414, 422, 503, 449, 67, 479, 450, 496, 39, 480, 429, 530, 436, 486, 409, 21, 434, 18, 478, 416, 411, 25, 476, 475, 498, 343, 461, 1, 534, 11, 466, 487, 6, 488, 457, 34, 438, 426, 417, 502, 424, 465, 31, 517, 505, 444, 257, 14, 448, 441, 492, 536, 446, 433, 458, 481, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 15, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 3, 495, 23, 420, 529, 535, 419, 474, 489, 129, 19, 443, 463, 442, 432, 459, 418, 68, 22, 406, 366, 98, 472, 447, 28, 504, 493, 428, 506, 484, 89, 470, 33, 501, 362, 29, 412, 2, 32, 17, 456, 460, 7, 415, 96, 24, 469, 482, 473, 437, 491, 20, 413, 451, 430, 5, 453, 467, 490, 408, 499, 468))
                    {
                        AddWayNode(ends, 1);
                        // Alt47 runs first on the same ends, so the expression starts from
                        // whichever Alt47 branches applied. For example, with 39 next, only Alt47
                        // branch 1 passes, because 39 is not in its empty-branch list, and the
                        // expression starts after 39.
                        Alt47(ends);
                        expressionWayCalc(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Alt47(WayPointList ends)
        {
            // Same branches and lookahead lists as Alt45: an empty alternative for the long list,
            // then 39 or 129 as single tokens. Any change to one of these lists also affects the
            // union listed in Alt46 branch 1.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 483, 13, 439, 407, 497, 435, 507, 485, 454, 500, 414, 422, 503, 449, 67, 479, 450, 496, 480, 429, 530, 436, 486, 409, 21, 434, 18, 478, 416, 411, 25, 476, 475, 498, 343, 461, 1, 534, 11, 466, 487, 6, 488, 457, 34, 438, 426, 417, 502, 424, 465, 31, 517, 505, 444, 257, 14, 448, 441, 492, 536, 446, 433, 458, 481, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 15, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 3, 495, 23, 420, 529, 535, 419, 474, 489, 19, 443, 463, 442, 432, 459, 418, 68, 22, 406, 366, 98, 472, 447, 28, 504, 493, 428, 506, 484, 89, 470, 33, 501, 362, 29, 412, 2, 32, 17, 456, 460, 7, 415, 96, 24, 469, 482, 473, 437, 491, 20, 413, 451, 430, 5, 453, 467, 490, 408, 499, 468))
                    {
                        AddWayNode(ends, 0);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 39))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 39);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 129))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 129);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Alt48(WayPointList ends)
        {
            // There are two alternatives, each with a leading segment followed by a repeated tail.
            // Branch 0 starts from an expression, expects 395, an expression, 369 and an
            // expression, and then hands off to Iter18. Branch 1 starts at 395 with
            // expressionLogicalWayCalc before 369 and hands off to Iter19.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 483, 13, 439, 407, 497, 435, 507, 485, 454, 500, 414, 422, 503, 449, 67, 479, 450, 496, 480, 429, 530, 436, 486, 409, 21, 434, 18, 478, 416, 411, 25, 476, 475, 498, 343, 461, 1, 534, 11, 466, 487, 6, 488, 457, 34, 438, 426, 417, 502, 424, 465, 31, 517, 505, 444, 257, 14, 448, 441, 492, 536, 446, 433, 458, 481, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 15, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 3, 495, 23, 420, 529, 535, 419, 474, 489, 19, 443, 463, 442, 432, 459, 418, 68, 22, 406, 366, 98, 472, 447, 28, 504, 493, 428, 506, 484, 89, 470, 33, 501, 362, 29, 412, 2, 32, 17, 456, 460, 7, 415, 96, 24, 469, 482, 473, 437, 491, 20, 413, 451, 430, 5, 453, 467, 490, 408, 499, 468))
                    {
                        AddWayNode(ends, 0);
                        expressionWayCalc(ends);
                        // Tokens 395 and 369 bracket the middle expression. The same pair drives
                        // each pass of Iter18, so the first group and the repeats share one shape.
                        Expect(ends, 395);
                        expressionWayCalc(ends);
                        Expect(ends, 369);
                        expressionWayCalc(ends);
                        Iter18(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    // This branch opens on 395 itself, which is not in branch 0's long list, so
                    // the two branches never both apply from the same token.
                    if (CheckLAToken(ends, 395))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 395);
                        // expressionLogicalWayCalc is used between 395 and 369 here, and Iter19
                        // repeats that same form for later groups.
                        expressionLogicalWayCalc(ends);
                        Expect(ends, 369);
                        expressionWayCalc(ends);
                        Iter19(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Iter18(WayPointList ends)
        {
            // Repeats the group 395, expression, 369, expression zero or more times. result starts
            // as a copy of the incoming positions, which is the zero-pass exit, and collects the
            // exit after every later pass.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                // The exit is tagged with way node 0 only when 142 or 137 is next. These are the
                // tokens tested as possible followers of the loop.
                if (CheckLAToken(result, 142, 137))
                {
                    AddWayNode(result, 0);
                }
                // The loop stops only when ends is empty. It therefore relies on CheckLAToken,
                // Expect or the expression walk dropping positions that cannot go on; nothing in
                // this method clears ends.
                do
                {
                    if (CheckLAToken(ends, 395))
                    {
                        // Way node 1 marks the choice to run one more pass.
                        AddWayNode(ends, 1);
                        Expect(ends, 395);
                        expressionWayCalc(ends);
                        Expect(ends, 369);
                        expressionWayCalc(ends);
                        // The positions after this pass are added to result with way node 0 as an
                        // exit, so each pass count is a possible end. For example, with input 395
                        // a 369 b 395 c 369 d, the exits after one pass and after two passes are
                        // both kept.
                        ListAddWithWayNode(result, ends, 0);
                    }
                }
                while (ends.Count != 0);
                // ends is replaced by all collected exits, not by what is left in ends, which is
                // empty once the loop has finished.
                ends.MoveFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Iter19(WayPointList ends)
        {
            // Same loop as Iter18, except that the expression between 395 and 369 goes through
            // expressionLogicalWayCalc. This matches branch 1 of Alt48, which is the caller.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                // As in Iter18, the zero-pass exit is tagged only when 142 or 137 follows.
                if (CheckLAToken(result, 142, 137))
                {
                    AddWayNode(result, 0);
                }
                do
                {
                    if (CheckLAToken(ends, 395))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 395);
                        expressionLogicalWayCalc(ends);
                        Expect(ends, 369);
                        expressionWayCalc(ends);
                        ListAddWithWayNode(result, ends, 0);
                    }
                }
                while (ends.Count != 0);
                // The exits of every pass count, including zero, replace ends.
                ends.MoveFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Opt46(WayPointList ends)
        {
            // Optional group of 137 followed by an expression. result keeps the skip path and tags
            // it with way node 0 only when 142 is next. The taken path records 1 and walks 137 and
            // the expression on ends.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                if (CheckLAToken(result, 142))
                {
                    AddWayNode(result, 0);
                }
                if (CheckLAToken(ends, 137))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 137);
                    expressionWayCalc(ends);
                }
                // AddFrom appends the skip positions to the taken ones, so both paths survive into
                // the caller.
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Iter20(WayPointList ends)
        {
            // Zero or more passes of an identifier followed by token 8. Unlike Iter18, the exit
            // test uses the same long list as the loop test, so the exit is tagged whenever
            // another pass could also begin.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                if (CheckLAToken(result, 483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468))
                {
                    AddWayNode(result, 0);
                }
                do
                {
                    if (CheckLAToken(ends, 483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468))
                    {
                        AddWayNode(ends, 1);
                        // identifierWayCalc advances ends through one identifier before token 8 is
                        // required.
                        identifierWayCalc(ends);
                        Expect(ends, 8);
                        // Each completed identifier-plus-8 pass becomes another exit with way node
                        // 0.
                        ListAddWithWayNode(result, ends, 0);
                    }
                }
                while (ends.Count != 0);
                ends.MoveFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Alt49(WayPointList ends)
        {
            // Branch 0 hands the positions to SQLTypeUserWayCalc, and branch 1 hands them to
            // Alt50. Branch 1's 19-token list is the union of the lookahead lists of Alt50's five
            // branches. For example, 446 leads only into Alt50 branch 4.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468))
                    {
                        AddWayNode(ends, 0);
                        SQLTypeUserWayCalc(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 464, 446, 433, 70, 460, 432, 503, 443, 105, 71, 371, 537, 458, 473, 370, 479, 440, 444, 131))
                    {
                        AddWayNode(ends, 1);
                        Alt50(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Alt50(WayPointList ends)
        {
            // Each branch's lookahead list equals the union of the lists in the method it calls.
            // Branch 0 matches Alt51's six tokens, branch 1 matches Alt52's seven, branch 2
            // matches Alt54's three and branch 3 matches Alt55's two. A change to a nested
            // method's branches has to be mirrored in the list here.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 479, 473, 131, 444, 443, 105))
                    {
                        AddWayNode(ends, 0);
                        // Alt51 chooses the exact token.
                        Alt51(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 503, 440, 70, 460, 458, 71, 537))
                    {
                        AddWayNode(ends, 1);
                        Alt52(ends);
                        // Opt51 runs on the joined ends that Alt52 leaves, so its optional group
                        // can follow any Alt52 branch.
                        Opt51(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 432, 433, 464))
                    {
                        AddWayNode(ends, 2);
                        Alt54(ends);
                        // Opt52's optional group follows whichever of 433, 432 or 464 Alt54
                        // consumed.
                        Opt52(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 370, 371))
                    {
                        AddWayNode(ends, 3);
                        Alt55(ends);
                        // Opt54 then Opt55 run in this order, and each keeps its skip path. Up to
                        // four combinations of taken and skipped groups can therefore leave this
                        // branch.
                        Opt54(ends);
                        Opt55(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 446))
                    {
                        AddWayNode(ends, 4);
                        // Branch 4 consumes 446 itself and then lets Alt56 choose between its two
                        // forms.
                        Expect(ends, 446);
                        Alt56(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Alt51(WayPointList ends)
        {
            // There are six alternatives. Each is a single fixed token except branch 4, which
            // needs 131 followed by 289.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 443))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 443);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 444))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 444);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 479))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 479);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 473))
                    {
                        AddWayNode(ends, 3);
                        Expect(ends, 473);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 131))
                    {
                        AddWayNode(ends, 4);
                        Expect(ends, 131);
                        // Two Expects in a row mean this branch survives only when 289 comes right
                        // after 131.
                        Expect(ends, 289);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 105))
                    {
                        AddWayNode(ends, 5);
                        Expect(ends, 105);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Alt52(WayPointList ends)
        {
            // Branch 0 opens on 70, 71 or 458 because Opt47 may consume 458 before Alt53 requires
            // 70 or 71. With 70 next, Opt47 takes its skip path and Alt53 branch 0 consumes 70;
            // with 458 next, Opt47 consumes it first.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 70, 458, 71))
                    {
                        AddWayNode(ends, 0);
                        Opt47(ends);
                        Alt53(ends);
                        // Opt48 adds an optional 504 after the 70 or 71.
                        Opt48(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 503))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 503);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 460))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 460);
                        // Opt49 and Opt50 let 460 and 537 each be followed by an optional 504.
                        Opt49(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 537))
                    {
                        AddWayNode(ends, 3);
                        Expect(ends, 537);
                        Opt50(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 440))
                    {
                        AddWayNode(ends, 4);
                        Expect(ends, 440);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Opt47(WayPointList ends)
        {
            // Optional 458. The skip path is tagged 0 only when 70 or 71 is next, the tokens Alt53
            // requires right after this call. For example, 458 70 takes the path and plain 71
            // skips it.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                if (CheckLAToken(result, 70, 71))
                {
                    AddWayNode(result, 0);
                }
                if (CheckLAToken(ends, 458))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 458);
                }
                // The skip and taken positions are joined so that Alt53 sees both.
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Alt53(WayPointList ends)
        {
            // Choice between the single tokens 70 and 71; Alt52 branch 0 always reaches it, with
            // or without a 458 before it.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 70))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 70);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 71))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 71);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Opt48(WayPointList ends)
        {
            // Optional 504. Here the skip path gets way node 0 without any lookahead test, so it
            // is always kept, unlike in Opt47, which checks what follows.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                AddWayNode(result, 0);
                if (CheckLAToken(ends, 504))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 504);
                }
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Opt49(WayPointList ends)
        {
            // Same body as Opt48: the skip path is tagged 0 without a test, and the taken path is
            // 504.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                AddWayNode(result, 0);
                if (CheckLAToken(ends, 504))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 504);
                }
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Opt50(WayPointList ends)
        {
            // Same body as Opt48 and Opt49, used after 537 in Alt52 branch 3.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                AddWayNode(result, 0);
                if (CheckLAToken(ends, 504))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 504);
                }
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Opt51(WayPointList ends)
        {
            // Optional group 517, 1, 518. The three Expects must all pass in order for the taken
            // path to keep a position, and the untested skip path is always kept.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                AddWayNode(result, 0);
                if (CheckLAToken(ends, 517))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 517);
                    Expect(ends, 1);
                    Expect(ends, 518);
                }
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Alt54(WayPointList ends)
        {
            // Choice between the single tokens 433, 432 and 464, indexed 0 to 2 in that order.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 433))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 433);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 432))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 432);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 464))
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 464);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Opt52(WayPointList ends)
        {
            // Optional group with Opt53 inside, so the accepted forms are 517 1 518 and 517 1 9 1
            // 518. Skipping the whole group is always kept as a path.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                AddWayNode(result, 0);
                if (CheckLAToken(ends, 517))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 517);
                    Expect(ends, 1);
                    // Opt53 sits between the 1 and the closing 518, so its follower test looks for
                    // 518.
                    Opt53(ends);
                    Expect(ends, 518);
                }
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Opt53(WayPointList ends)
        {
            // Optional 9 1 inside Opt52. The skip path is tagged only when 518 is next, which is
            // the token Opt52 expects right after this call.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                if (CheckLAToken(result, 518))
                {
                    AddWayNode(result, 0);
                }
                if (CheckLAToken(ends, 9))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 9);
                    Expect(ends, 1);
                }
                // Both paths are joined so that the following Expect 518 in Opt52 applies to each
                // of them.
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Alt55(WayPointList ends)
        {
            // Choice between the single tokens 370 and 371, used by Alt50 branch 3 before Opt54
            // and Opt55.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 370))
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 370);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 371))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 371);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Opt54(WayPointList ends)
        {
            // Same group as Opt51, 517 1 518, with the skip path always kept.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                AddWayNode(result, 0);
                if (CheckLAToken(ends, 517))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 517);
                    Expect(ends, 1);
                    Expect(ends, 518);
                }
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Opt55(WayPointList ends)
        {
            // Optional three-token group 399, 370, 538, expected in that order. The skip path is
            // always kept.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                AddWayNode(result, 0);
                if (CheckLAToken(ends, 399))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 399);
                    Expect(ends, 370);
                    Expect(ends, 538);
                }
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Alt56(WayPointList ends)
        {
            // The two lookahead lists overlap. Tokens 106, 404, 241, 184 and 236 open both
            // branches, and only 335 is unique to branch 1. With 106 next, both branches run from
            // the same start and result carries the positions of both; with 335 next, only branch
            // 1 runs.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 106, 404, 241, 184, 236))
                    {
                        AddWayNode(ends, 0);
                        // Branch 0 walks startFieldWayCalc, then token 372, then endFieldWayCalc.
                        startFieldWayCalc(ends);
                        Expect(ends, 372);
                        endFieldWayCalc(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 106, 335, 404, 241, 184, 236))
                    {
                        AddWayNode(ends, 1);
                        // Branch 1 takes the path through singleDatetimeFieldWayCalc, which is
                        // also the only branch open on 335.
                        singleDatetimeFieldWayCalc(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        //--------------------------------------------------------------
        protected void Opt56(WayPointList ends)
        {
            // Same optional 517 1 518 group as Opt51, Opt54 and the simple form of Opt52, with an
            // untested skip path.
            if (ends.Count == 0) return;
            var result = Helpers.WayPointListCache.Get();
            try
            {
                result.CopyFrom(ends);
                AddWayNode(result, 0);
                if (CheckLAToken(ends, 517))
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 517);
                    Expect(ends, 1);
                    Expect(ends, 518);
                }
                ends.AddFrom(result);
            }
            finally { Helpers.WayPointListCache.Put(result); }
        }
        //--------------------------------------------------------------
        protected void Alt57(WayPointList ends)
        {
            // Branch 0 covers the five tokens that are also in Alt56's lists, through
            // nonSecondDatetimeFieldWayCalc. Branch 1 consumes 335 and then Opt57's optional tail.
            // The two lists do not overlap, so at most one branch applies for a given next token.
            if (ends.Count == 0) return;
            var tempEnds = Helpers.WayPointListCache.Get();
            try
            {
                tempEnds.MoveFrom(ends);
                var result = Helpers.WayPointListCache.Get();
                try
                {
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 106, 404, 241, 184, 236))
                    {
                        AddWayNode(ends, 0);
                        nonSecondDatetimeFieldWayCalc(ends);
                        result.AddFrom(ends);
                    }
                    ends.CopyFrom(tempEnds);
                    if (CheckLAToken(ends, 335))
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 335);
                        Opt57(ends);
                        result.AddFrom(ends);
                    }
                    ends.MoveFrom(result);
                }
                finally { Helpers.WayPointListCache.Put(result); }
            }
            finally { Helpers.WayPointListCache.Put(tempEnds); }
        }
        #endregion
    }
}
