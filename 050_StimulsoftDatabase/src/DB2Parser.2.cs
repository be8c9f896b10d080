/*
 * Drives a set of live parse positions, the WayPointList named ends, through optional parts,
 * alternative choices and repetitions of a token grammar, and tags each branch taken with
 * AddWayNode. Each routine treats ends as both input and output: on return it holds every position
 * reachable after the construct. Scratch lists come from Helpers.WayPointListCache and go back in
 * finally blocks. Alternatives do not stop at the first match: each branch whose lookahead check
 * passes runs from the same saved start, and all their endings are merged. The routines call one
 * another and the rule methods ending in WayCalc, such as Opt25 nesting Opt26 and Opt27.
 */
namespace Stimulsoft.Database;

partial class DB2Parser : BaseParser
{
    /// <summary>
    /// Three-way choice whose branch 0 has no lookahead test and calls nothing, so the starting
    /// positions, tagged 0, always reach the result. Positions that also match token 39 or token
    /// 129 are added beside them.
    /// </summary>
    protected void Alt10(WayPointList ends)
    {
        // An empty ends means no parse path is alive; returning at once avoids renting lists, and
        // the caller gets ends back still empty.
        if(ends.Count == 0)
            return;
        // Pooled scratch list; every routine pairs this Get with a Put in finally, so the list
        // returns to the cache even when a call below throws.
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            // Moving instead of copying leaves the starting positions only in begins, and each
            // branch below refills ends from there.
            begins.MoveFrom(ends);
            var result = Helpers.WayPointListCache.Get();
            try
            {
                // Every branch restores ends from begins first, so branches are tried
                // independently from the same start, not from the previous branch's output.
                ends.CopyFrom(begins);
                {
                    // The empty branch records its tag and is kept with no token consumed.
                    AddWayNode(ends, 0);
                    result.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                // Branch 1 runs only for positions whose lookahead passes the check for token 39,
                // and Expect then requires that token.
                if (CheckLAToken(ends, [39]))
                {
                    AddWayNode(ends, 1);
                    {
                        Expect(ends, 39);
                        result.AddFrom(ends);
                    }
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [129]))
                {
                    AddWayNode(ends, 2);
                    {
                        Expect(ends, 129);
                        result.AddFrom(ends);
                    }
                }
                // result holds the union of all branch endings, and this hands that union back to
                // the caller through ends.
                ends.MoveFrom(result);
                return;
            }
            finally
            {
                // The two pooled lists go back in nested finally blocks, result before begins.
                Helpers.WayPointListCache.Put(result);
            }
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Optional tableSourceWayCalc: begins keeps a copy of the input tagged 0 as the skip path.
    /// ends, tagged 1, runs the rule when the lookahead allows, and the merge at the end keeps both
    /// outcomes.
    /// </summary>
    protected void Opt22(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            // A copy, not a move, because ends itself goes on to carry the taken branch while
            // begins keeps the untouched start.
            begins.CopyFrom(ends);
            // Here the skip path is tagged 0 without any lookahead test on begins.
            AddWayNode(begins, 0);
            if (CheckLAToken(ends, [483, 13, 439, 407, 497, 435, 507, 454, 500, 414, 422, 503, 463, 479, 481, 496, 213, 480, 429, 436, 486, 409, 21, 12, 18, 416, 411, 25, 367, 475, 498, 461, 11, 466, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 517, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 434, 26, 431, 452, 410, 23, 445, 427, 30, 440, 495, 420, 419, 474, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 272, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 476, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(ends, 1);
                    tableSourceWayCalc(ends);
            }
            // After this merge the caller sees skip and take positions together, for example one
            // position that skipped and one that went through the table source.
            ends.AddFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Zero-or-more repetition of token 269 followed by expressionAndWayCalc. begins starts as the
    /// exit after zero rounds, and after each round ListAddWithWayNode adds the positions reached
    /// to begins. begins therefore collects the exits after 0, 1, 2 and more rounds.
    /// </summary>
    protected void Iter6(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            AddWayNode(begins, 0);
            // The loop has no other exit: it stops only once ends is empty, so the calls in its
            // body must drain ends when no further round applies.
            do
            {
                if(CheckLAToken(ends, [269]))
                {
                    AddWayNode(ends, 1);
                    {
                        Expect(ends, 269);
                        expressionAndWayCalc(ends);
                        // Each round's endings are added to the exits with tag 0 while ends stays
                        // in play for the next round.
                        ListAddWithWayNode(begins, ends, 0);
                    }
                }
            }
            while(ends.Count >  0);
            // The collected exits, not the drained ends, become the result.
            ends.MoveFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Same repetition shape as Iter6, with token 9 as the separator and expressionWayCalc as the
    /// repeated item.
    /// </summary>
    protected void Iter7(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            AddWayNode(begins, 0);
            do
            {
                if(CheckLAToken(ends, [9]))
                {
                    AddWayNode(ends, 1);
                    {
                        Expect(ends, 9);
                        expressionWayCalc(ends);
                        ListAddWithWayNode(begins, ends, 0);
                    }
                }
            }
            while(ends.Count >  0);
            ends.MoveFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Branch 0 tests for token 326 or 323 but calls no Expect, so that token is left for whatever
    /// runs after this choice. Branch 1 requires token 1.
    /// </summary>
    protected void Alt11(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
            var result = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [326, 323]))
                {
                    AddWayNode(ends, 0);
                        result.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [1]))
                {
                    AddWayNode(ends, 1);
                    {
                        Expect(ends, 1);
                        result.AddFrom(ends);
                    }
                }
                ends.MoveFrom(result);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(result);
            }
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Two-way choice that requires token 323 in branch 0 or token 326 in branch 1, each through
    /// Expect after its lookahead test.
    /// </summary>
    protected void Alt12(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
            var result = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [323]))
                {
                    AddWayNode(ends, 0);
                    {
                        Expect(ends, 323);
                        result.AddFrom(ends);
                    }
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [326]))
                {
                    AddWayNode(ends, 1);
                    {
                        Expect(ends, 326);
                        result.AddFrom(ends);
                    }
                }
                ends.MoveFrom(result);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(result);
            }
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Optional list: one selectItemWayCalc followed by Iter8 for more items, each preceded by
    /// token 9. When it is skipped, the start positions come back tagged 0.
    /// </summary>
    protected void Opt23(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            AddWayNode(begins, 0);
            // Unlike the sets used for the alias and object rules, this set also holds tokens such
            // as 1, 2, 3, 517 and 522.
            if (CheckLAToken(ends, [483, 13, 439, 474, 407, 98, 435, 507, 500, 414, 422, 503, 463, 67, 479, 481, 496, 480, 429, 530, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 343, 461, 1, 534, 11, 409, 487, 6, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 257, 14, 448, 441, 522, 492, 536, 446, 458, 467, 4, 421, 366, 27, 10, 455, 477, 16, 425, 464, 471, 494, 517, 423, 438, 462, 410, 26, 431, 452, 442, 12, 445, 427, 30, 440, 3, 495, 23, 420, 529, 535, 419, 466, 489, 19, 443, 432, 459, 418, 68, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 362, 29, 89, 412, 2, 447, 17, 456, 460, 7, 415, 485, 96, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(ends, 1);
                    selectItemWayCalc(ends);
                Iter8(ends);
            }
            ends.AddFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Repeats token 9 plus selectItemWayCalc; called from Opt23, it yields item, 9, item, 9, item
    /// and so on after the first item.
    /// </summary>
    protected void Iter8(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            AddWayNode(begins, 0);
            do
            {
                if(CheckLAToken(ends, [9]))
                {
                    AddWayNode(ends, 1);
                    {
                        Expect(ends, 9);
                        selectItemWayCalc(ends);
                        ListAddWithWayNode(begins, ends, 0);
                    }
                }
            }
            while(ends.Count >  0);
            ends.MoveFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Four-way choice. Branch 0 requires token 522. The lookahead sets of branches 1, 2 and 3
    /// share most of their tokens, so one start position can run several branches at once and all
    /// endings are merged. The tokens required later, 523 after the alias and 524 after the object,
    /// are what tell these paths apart.
    /// </summary>
    protected void Alt13(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
            var result = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [522]))
                {
                    AddWayNode(ends, 0);
                    {
                        Expect(ends, 522);
                        result.AddFrom(ends);
                    }
                }
                ends.CopyFrom(begins);
                // This set includes token 7, which branch 2's set lacks. Branch 1 then needs an
                // alias expression, token 523 and an expression.
                if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 7, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
                {
                    AddWayNode(ends, 1);
                        aliasExpressionWayCalc(ends);
                    Expect(ends, 523);
                        expressionWayCalc(ends);
                        result.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                // Branch 2 ends by requiring token 524 after dbObjectWayCalc.
                if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
                {
                    AddWayNode(ends, 2);
                        dbObjectWayCalc(ends);
                    Expect(ends, 524);
                        result.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                // Branch 3's set is the widest here, adding tokens such as 1, 2, 3 and 517, so it
                // also catches starts the other branches reject. The expression may be followed by
                // an optional alias through Opt24.
                if (CheckLAToken(ends, [483, 13, 439, 407, 497, 435, 507, 485, 454, 500, 414, 422, 503, 449, 67, 479, 450, 496, 480, 429, 530, 436, 486, 409, 21, 434, 18, 478, 416, 411, 25, 476, 475, 498, 343, 461, 1, 534, 11, 466, 487, 6, 488, 457, 34, 438, 426, 417, 502, 424, 465, 31, 517, 505, 444, 257, 14, 448, 441, 492, 536, 446, 433, 458, 481, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 15, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 3, 495, 23, 420, 529, 535, 419, 474, 489, 19, 443, 463, 442, 432, 459, 418, 68, 22, 406, 366, 98, 472, 447, 28, 504, 493, 428, 506, 484, 89, 470, 33, 501, 362, 29, 412, 2, 32, 17, 456, 460, 7, 415, 96, 24, 469, 482, 473, 437, 491, 20, 413, 451, 430, 5, 453, 467, 490, 408, 499, 468]))
                {
                    AddWayNode(ends, 3);
                        expressionWayCalc(ends);
                    Opt24(ends);
                        result.AddFrom(ends);
                }
                ends.MoveFrom(result);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(result);
            }
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Optional alias after an expression. The lookahead set adds token 45 to the tokens Alt14
    /// passes, because Alt14 may begin with 45.
    /// </summary>
    protected void Opt24(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            AddWayNode(begins, 0);
            if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 45, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 7, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(ends, 1);
                    // Alt14 allows an optional token 45 before aliasExpressionWayCalc.
                    Alt14(ends);
                    aliasExpressionWayCalc(ends);
            }
            ends.AddFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Branch 0 requires token 45. Branch 1 consumes nothing and is kept only when the next token
    /// is in its list, so Opt24 can go on to aliasExpressionWayCalc with or without a leading 45.
    /// </summary>
    protected void Alt14(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
            var result = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [45]))
                {
                    AddWayNode(ends, 0);
                    {
                        Expect(ends, 45);
                        result.AddFrom(ends);
                    }
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 7, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
                {
                    AddWayNode(ends, 1);
                        result.AddFrom(ends);
                }
                ends.MoveFrom(result);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(result);
            }
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Choice between identifierWayCalc and, for token 7, stringLiteralWayCalc. Token 7 is absent
    /// from the identifier set, so a given next token enters at most one of the two branches.
    /// </summary>
    protected void Alt15(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
            var result = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
                {
                    AddWayNode(ends, 0);
                        identifierWayCalc(ends);
                        result.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [7]))
                {
                    AddWayNode(ends, 1);
                        stringLiteralWayCalc(ends);
                        result.AddFrom(ends);
                }
                ends.MoveFrom(result);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(result);
            }
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Optional chain of identifier-then-token-8 pairs, nested through Opt26 and Opt27. Opt27 takes
    /// one pair, Opt26 one or two, and Opt25 one to three, or none when skipped. Given identifier,
    /// 8, identifier, 8, all four counts from 0 to 3 start, and Expect on token 8 decides which
    /// continue.
    /// </summary>
    protected void Opt25(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            // Unlike Opt22, the skip path is tagged 0 only when the lookahead check on begins
            // passes. It is still merged back at the end either way.
            if (CheckLAToken(begins, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(begins, 0);
            }
            if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(ends, 1);
                    // Opt26 runs before this level's own identifier and token 8, so the pair this
                    // level adds is always the last one in the chain.
                    Opt26(ends);
                    identifierWayCalc(ends);
                Expect(ends, 8);
            }
            ends.AddFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Middle level of the chain started in Opt25: when taken, it yields Opt27's optional pair
    /// followed by one more identifier and token 8.
    /// </summary>
    protected void Opt26(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            if (CheckLAToken(begins, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(begins, 0);
            }
            if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(ends, 1);
                    Opt27(ends);
                    identifierWayCalc(ends);
                Expect(ends, 8);
            }
            ends.AddFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Innermost level of the chain: when taken, exactly one identifier followed by token 8, with
    /// no further nesting.
    /// </summary>
    protected void Opt27(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            if (CheckLAToken(begins, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(begins, 0);
            }
            if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(ends, 1);
                    identifierWayCalc(ends);
                Expect(ends, 8);
            }
            ends.AddFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Repeats joinedTableWayCalc while the next token is 320, 167, 88, 196, 216, 209 or 9. The
    /// body calls no Expect itself, so the entry token is left for joinedTableWayCalc.
    /// </summary>
    protected void Iter9(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            AddWayNode(begins, 0);
            do
            {
                if(CheckLAToken(ends, [320, 167, 88, 196, 216, 209, 9]))
                {
                    AddWayNode(ends, 1);
                    {
                        joinedTableWayCalc(ends);
                        ListAddWithWayNode(begins, ends, 0);
                    }
                }
            }
            while(ends.Count >  0);
            ends.MoveFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Five-way choice. Token 517 passes the checks of branches 0 and 1, and token 367 those of
    /// branches 1 and 2. Both matching branches run from the same copy, and the tokens each
    /// requires later decide which endings survive. Branch 4 is entered on 272 or 466 and starts
    /// with Alt18.
    /// </summary>
    protected void Alt16(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
            var result = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [517]))
                {
                    AddWayNode(ends, 0);
                    {
                        Expect(ends, 517);
                        // Branch 0 wraps tableSourceWayCalc between tokens 517 and 518.
                        tableSourceWayCalc(ends);
                        Expect(ends, 518);
                        result.AddFrom(ends);
                    }
                }
                ends.CopyFrom(begins);
                // Opt28 may take 367 or 213 or nothing, so this branch also accepts a bare 517
                // before the bracketed sub-select and its alias.
                if (CheckLAToken(ends, [367, 517, 213]))
                {
                    AddWayNode(ends, 1);
                    {
                        Opt28(ends);
                        Expect(ends, 517);
                        subSelectStatementWayCalc(ends);
                        Expect(ends, 518);
                        aliasObjectWayCalc(ends);
                        result.AddFrom(ends);
                    }
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [367]))
                {
                    AddWayNode(ends, 2);
                    {
                        Expect(ends, 367);
                        Expect(ends, 517);
                        SQLfunctionWayCalc(ends);
                        Expect(ends, 518);
                        // Opt30 adds an optional alias after the bracketed function call.
                        Opt30(ends);
                        result.AddFrom(ends);
                    }
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
                {
                    AddWayNode(ends, 3);
                        dbObjectWayCalc(ends);
                        // After the object, Opt31 and Opt32 may add further optional parts before
                        // the branch ends.
                        Opt31(ends);
                        Opt32(ends);
                        result.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [272, 466]))
                {
                    AddWayNode(ends, 4);
                    {
                        Alt18(ends);
                        Expect(ends, 517);
                        dbObjectWayCalc(ends);
                        Expect(ends, 518);
                        Opt33(ends);
                        result.AddFrom(ends);
                    }
                }
                ends.MoveFrom(result);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(result);
            }
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Optional prefix before the 517 that Alt16's branch 1 then requires. The skip path is tagged
    /// only when 517 is next. The taken path runs Alt17 for 213 or 367, then Opt29.
    /// </summary>
    protected void Opt28(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            if (CheckLAToken(begins, [517]))
            {
                AddWayNode(begins, 0);
            }
            // 517 is not in this set, so a position starting with 517 survives only through the
            // skip path.
            if (CheckLAToken(ends, [367, 213]))
            {
                AddWayNode(ends, 1);
                    Alt17(ends);
                Opt29(ends);
            }
            ends.AddFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Two-way choice that requires either token 213 or token 367, each through Expect.
    /// </summary>
    protected void Alt17(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
            var result = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [213]))
                {
                    AddWayNode(ends, 0);
                    {
                        Expect(ends, 213);
                        result.AddFrom(ends);
                    }
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, [367]))
                {
                    AddWayNode(ends, 1);
                    {
                        Expect(ends, 367);
                        result.AddFrom(ends);
                    }
                }
                ends.MoveFrom(result);
                return;
            }
            finally
            {
                Helpers.WayPointListCache.Put(result);
            }
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// The skip test looks for 517, the token Opt28's caller needs next, while the taken path needs
    /// token 317. It then runs continueHandlerWayCalc and requires token 507.
    /// </summary>
    protected void Opt29(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            if (CheckLAToken(begins, [517]))
            {
                AddWayNode(begins, 0);
            }
            if (CheckLAToken(ends, [317]))
            {
                AddWayNode(ends, 1);
                    continueHandlerWayCalc(ends);
                Expect(ends, 507);
            }
            ends.AddFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
    /// <summary>
    /// Optional alias after the bracketed function in Alt16's branch 2. The skip path is tagged 0
    /// with no lookahead test, and the set includes 45 as in Opt24.
    /// </summary>
    protected void Opt30(WayPointList ends)
    {
        if(ends.Count == 0)
            return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            AddWayNode(begins, 0);
            if (CheckLAToken(ends, [483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457, 34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467, 4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406, 478, 433, 472, 28, 504, 45, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408, 499, 468]))
            {
                AddWayNode(ends, 1);
                    // The taken path goes straight to aliasObjectWayCalc, tagged 1, and its
                    // endings are merged with the untouched skip path.
                    aliasObjectWayCalc(ends);
            }
            ends.AddFrom(begins);
        }
        finally
        {
            Helpers.WayPointListCache.Put(begins);
        }
    }
}
