/*
 * Tracks how a DB2 SQL statement can continue through optional clauses, keyword alternatives and
 * comma-separated lists, working on WayPointList sets of parse positions instead of a single
 * cursor. Each method takes the current set of ends, replaces it in place with the positions
 * reachable after its construct, and tags the branch it follows with an index through AddWayNode.
 * Optional parts keep a copy of the incoming set as the skip path and merge it back at the end.
 * Alternatives restart every branch from the same saved set and union the results. Iterations loop
 * over comma-led items while collecting exit positions, and scratch lists come from
 * Helpers.WayPointListCache and go back to it in finally blocks.
 */
namespace Stimulsoft.Database
{
    internal partial class DB2Parser : BaseParser
	{
		#region Constructor
		/// <summary>
		/// Only forwards the scanner and syntax provider to BaseParser and keeps nothing itself.
		/// </summary>
		public DB2Parser(BaseScanner AScanner, BaseSyntaxProvider ASyntaxProvider) : base(AScanner, ASyntaxProvider)
		{}
		#endregion

		#region Alternatives
        /// <summary>
        /// Optional trailing rows token (508). The incoming set is copied as the skip path and
        /// tagged with way node 0, while the path that finds rows ahead is tagged 1 and consumes
        /// it. Both are then merged, so the caller gets the ends with and without the keyword.
        /// Example: one point sitting before rows yields the unmoved point from the skip path plus
        /// the point after rows.
        /// </summary>
        protected void Opt1(WayPointList ends) //from optimize_for_clause
		{
			// An empty set means no parse path reaches this construct, so nothing is tagged and no
			// scratch list is taken from the cache.
			if (ends.Count == 0) return;
			// Scratch list from the cache; it must not be used after it is handed back with Put.
			var optimize_for_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				// The snapshot is taken before anything is consumed, so it stands for the path
				// that leaves the optional part out.
				optimize_for_clauseCopy.CopyFrom(ends);
                AddWayNode(optimize_for_clauseCopy, 0);
                // CheckLAToken only looks ahead: the Expect below consumes the same token, which
                // shows the check leaves the positions where they were.
                if (CheckLAToken(ends, 508)) // rows
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 508);
                }
				// Merges the skip path back into ends, so the result covers both choices, keyword
				// present and keyword absent.
				ends.AddFrom(optimize_for_clauseCopy);
			}
			finally
			{
				// Handed back in finally so that a throw from Expect or a nested WayCalc call
				// still returns the list to the cache.
				Helpers.WayPointListCache.Put(optimize_for_clauseCopy);
			}
		}

        /// <summary>
        /// Optional with clause. The skip copy is tagged with way node 0 only when ql or sql (517,
        /// 339) is ahead. Without that lookahead, the skip positions are still merged back, but
        /// AddWayNode is not called for them. The taken path starts at with (399) and goes to
        /// withClauseWayCalc with the keyword still unread.
        /// </summary>
        protected void Opt2(WayPointList ends) //from with_clause
		{
			if (ends.Count == 0) return;
			var with_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				with_clauseCopy.CopyFrom(ends);
                // The check runs on the copy, not on ends, so tagging the skip path does not
                // depend on whether with is ahead.
                if (CheckLAToken(with_clauseCopy, 517, 339)) //ql,sql
                {
                    AddWayNode(with_clauseCopy, 0);
                }
                if (CheckLAToken(ends, 399)) // with
                {
                    AddWayNode(ends, 1);
                    withClauseWayCalc(ends);
                }
				ends.AddFrom(with_clauseCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(with_clauseCopy);
			}
		}

        /// <summary>
        /// Optional order by clause. The skip path is tagged 0 and the path starting at order (270)
        /// is tagged 1. The keyword is not consumed here, so orderByClauseWayCalc starts with it
        /// ahead. Opt15 has the same body.
        /// </summary>
        protected void Opt3(WayPointList ends) //from order_by_clause
		{
			if (ends.Count == 0) return;
			var order_by_clauseCopy = Helpers.WayPointListCache.Get();
            try
            {
                order_by_clauseCopy.CopyFrom(ends);
                AddWayNode(order_by_clauseCopy, 0);
                if (CheckLAToken(ends, 270)) // order
                {
                    AddWayNode(ends, 1);
                    orderByClauseWayCalc(ends);
                }
                ends.AddFrom(order_by_clauseCopy);
            }
			finally
			{
				Helpers.WayPointListCache.Put(order_by_clauseCopy);
			}
		}

        /// <summary>
        /// Optional for clause. When for (163) is ahead, Alt1 takes over and explores both of its
        /// readings. The skip path is merged in afterwards.
        /// </summary>
        protected void Opt4(WayPointList ends) //from for_update_clause
		{
			if (ends.Count == 0) return;
			var for_update_clauseCopy = Helpers.WayPointListCache.Get();
            try
            {
                for_update_clauseCopy.CopyFrom(ends);
                AddWayNode(for_update_clauseCopy, 0);
                if (CheckLAToken(ends, 163)) // for
                {
                    AddWayNode(ends, 1);
                    Alt1(ends);
                }
                ends.AddFrom(for_update_clauseCopy);
            }
			finally
			{
				Helpers.WayPointListCache.Put(for_update_clauseCopy);
			}
		}

        /// <summary>
        /// Both alternatives open with the same token, for (163). When it is ahead, each
        /// alternative runs from the same starting set and both results are kept: branch 0 goes
        /// through forUpdateClauseWayCalc and branch 1 through forReadOnlyClauseWayCalc. The union
        /// collected in ends2 becomes the new ends.
        /// </summary>
        protected void Alt1(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
			try
			{
				// The incoming points are moved to ends1 so every branch can restart from them
				// with CopyFrom. ends itself then serves as the working list for one branch at a
				// time.
				ends1.MoveFrom(ends);
				// Accumulates what each branch reaches. It is returned in the inner finally,
				// before ends1 is returned in the outer one.
				var ends2 = Helpers.WayPointListCache.Get();
				try
				{
					// Each branch starts from a fresh copy of the saved start, not from what an
					// earlier branch left behind.
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 163)) // for
                    {
                        AddWayNode(ends, 0);
                        forUpdateClauseWayCalc(ends);
                        ends2.AddFrom(ends);
                    }
					// Reset to the saved start; without it, the second branch would continue from
					// where the first one ended.
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 163)) // for
                    {
                        AddWayNode(ends, 1);
                        forReadOnlyClauseWayCalc(ends);
                        ends2.AddFrom(ends);
                    }
					// If neither check succeeds, no branch adds to ends2, so ends receives no
					// positions from this method.
					ends.MoveFrom(ends2);
				}
				finally
				{
					Helpers.WayPointListCache.Put(ends2);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Optional optimize clause, entered when optimize (267) is ahead. The keyword is left for
        /// optimizeForClauseWayCalc to consume. The skip path is tagged 0 and the taken path 1.
        /// </summary>
        protected void Opt5(WayPointList ends) //from optimize_for_clause
		{
			if (ends.Count == 0) return;
			var optimize_for_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				optimize_for_clauseCopy.CopyFrom(ends);
                AddWayNode(optimize_for_clauseCopy, 0);
                if (CheckLAToken(ends, 267)) // optimize
                {
                    AddWayNode(ends, 1);
                    optimizeForClauseWayCalc(ends);
                }
				ends.AddFrom(optimize_for_clauseCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(optimize_for_clauseCopy);
			}
		}

        /// <summary>
        /// Optional isolation clause starting at with (399), passed with the keyword still unread
        /// to isolationClauseWayCalc. The skip path is tagged 0 and the taken path 1.
        /// </summary>
        protected void Opt6(WayPointList ends) //from isolation_clause
		{
			if (ends.Count == 0) return;
			var isolation_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				isolation_clauseCopy.CopyFrom(ends);
                AddWayNode(isolation_clauseCopy, 0);
                if (CheckLAToken(ends, 399)) // with
                {
                    AddWayNode(ends, 1);
                    isolationClauseWayCalc(ends);
                }
				ends.AddFrom(isolation_clauseCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(isolation_clauseCopy);
			}
		}

        /// <summary>
        /// Same shape as Opt1: an optional trailing rows (508) token, with the saved skip path
        /// merged back afterwards.
        /// </summary>
        protected void Opt7(WayPointList ends) //from fetch_first_clause
		{
			if (ends.Count == 0) return;
			var fetch_first_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				fetch_first_clauseCopy.CopyFrom(ends);
                AddWayNode(fetch_first_clauseCopy, 0);
                if (CheckLAToken(ends, 508)) // rows
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 508);
                }
				ends.AddFrom(fetch_first_clauseCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(fetch_first_clauseCopy);
			}
		}

        /// <summary>
        /// Comma-separated continuation of with clause items. ends1 starts as the exit set, holding
        /// the incoming points tagged 0. Each pass that finds id_comma (9) tags 1, consumes the
        /// comma, parses one more item and adds the reached points to ends1 tagged 0, so every list
        /// length is a valid stopping point. Example: for a, b, c entered after a, the exits are
        /// after a, after b and after c.
        /// </summary>
        protected void Iter1(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
            try
            {
                ends1.CopyFrom(ends);
                // The incoming points are already an exit, so a list with a single item is
                // accepted without any comma.
                AddWayNode(ends1, 0);
                do
                {
                    //unfolded Alt
                    if (CheckLAToken(ends, 9))//id_comma
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 9);//id_comma
                        withClauseItemWayCalc(ends);
                        // Points after this item join the exit set tagged 0, while ends keeps them
                        // so the next pass can look for another comma.
                        ListAddWithWayNode(ends1, ends, 0);
                    }
                }
                while (! (ends.Count == 0));
				// The collected exits replace ends, so callers see the positions after every
				// possible list length.
				ends.MoveFrom(ends1);
			}
			finally 
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Repeats items that open with as, by or is (201, 378, 148). Each pass picks the keyword
        /// through Alt2, allows the optional col_name in Opt8, then parses a subquery expression.
        /// Positions after each pass join the exit set tagged 0. Unlike Iter1, no separator token
        /// is consumed between passes.
        /// </summary>
        protected void Iter2(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
            try
            {
                ends1.CopyFrom(ends);
                AddWayNode(ends1, 0);
                do
                {
                    //unfolded Alt
                    if (CheckLAToken(ends, 201, 378, 148))//as,by,is
                    {
                        AddWayNode(ends, 1);
                        Alt2(ends);
                        Opt8(ends);
                        subQueryExpressionWayCalc(ends);
                        // Without this, only the positions before the first repetition would be
                        // offered as ends.
                        ListAddWithWayNode(ends1, ends, 0);
                    }
                }
                while (! (ends.Count == 0));
				ends.MoveFrom(ends1);
			}
			finally 
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Optional single col_name token (39). As in Opt2, the skip copy is tagged 0 only when ql
        /// or sql (517, 339) is ahead, and the taken path is tagged 1 before the token is consumed.
        /// </summary>
        protected void Opt8(WayPointList ends) //from parenthesized_column_list
		{
			if (ends.Count == 0) return;
			var parenthesized_column_listCopy = Helpers.WayPointListCache.Get();
			try
			{
				parenthesized_column_listCopy.CopyFrom(ends);
                if (CheckLAToken(parenthesized_column_listCopy, 517, 339)) //ql,sql
                {
                    AddWayNode(parenthesized_column_listCopy, 0);
                }
                if (CheckLAToken(ends, 39)) // col_name
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 39);
                }
				ends.AddFrom(parenthesized_column_listCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(parenthesized_column_listCopy);
			}
		}

        /// <summary>
        /// Three keyword branches: by (378) as index 0, is (148) as 1 and as (201) as 2. Each
        /// branch consumes only its own keyword, and every branch starts from the saved set in
        /// ends1. The indices follow the order of the checks, not the order of the tokens in
        /// Iter2's lookahead list.
        /// </summary>
        protected void Alt2(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
			try
			{
				ends1.MoveFrom(ends);
				var ends2 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 378)) // by
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 378);//by
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 148)) // is
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 148);//is
                        ends2.AddFrom(ends);
                    }
                    ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 201)) // as
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 201);//as
                        ends2.AddFrom(ends);
                    }
					ends.MoveFrom(ends2);
				}
				finally
				{
					Helpers.WayPointListCache.Put(ends2);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Same loop as Iter1 for order-by items: each id_comma (9) is followed by one
        /// orderByItemWayCalc item. The positions after every item are collected as exits tagged 0.
        /// </summary>
        protected void Iter3(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
            try
            {
                ends1.CopyFrom(ends);
                AddWayNode(ends1, 0);
                do
                {
                    //unfolded Alt
                    if (CheckLAToken(ends, 9))//id_comma
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 9);//id_comma
                        orderByItemWayCalc(ends);
                        ListAddWithWayNode(ends1, ends, 0);
                    }
                }
                while (! (ends.Count == 0));
				ends.MoveFrom(ends1);
			}
			finally 
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Optional of (261) list. It consumes the keyword, one column through dbColumnWayCalc, and
        /// then any further comma-separated columns through Iter4. The skip path is tagged 0 and
        /// merged back afterwards.
        /// </summary>
        protected void Opt9(WayPointList ends) //from for_update_clause
		{
			if (ends.Count == 0) return;
			var havingCopy = Helpers.WayPointListCache.Get();
			try
			{
				havingCopy.CopyFrom(ends);
                AddWayNode(havingCopy, 0);
                if (CheckLAToken(ends, 261)) // of
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 261);//of
                    dbColumnWayCalc(ends);
                    Iter4(ends);
                }
				ends.AddFrom(havingCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(havingCopy);
			}
		}

        /// <summary>
        /// Comma loop for the columns after the first one parsed in Opt9. The positions after each
        /// column become exits tagged 0, so one column alone is already complete.
        /// </summary>
        protected void Iter4(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
            try
            {
                ends1.CopyFrom(ends);
                AddWayNode(ends1, 0);
                do
                {
                    //unfolded Alt
                    if (CheckLAToken(ends, 9))//id_comma
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 9);//id_comma
                        dbColumnWayCalc(ends);
                        ListAddWithWayNode(ends1, ends, 0);
                    }
                }
                while (! (ends.Count == 0));
				ends.MoveFrom(ends1);
			}
			finally 
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Two single-token branches: token 302, commented as read with rs, as index 0, and cs
        /// (159) as index 1.
        /// </summary>
        protected void Alt3(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
			try
			{
				ends1.MoveFrom(ends);
				var ends2 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 302)) // read with rs
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 302); // 'read with rs'
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 159)) // cs
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 159); // cs
                        ends2.AddFrom(ends);
                    }
					ends.MoveFrom(ends2);
				}
				finally
				{
					Helpers.WayPointListCache.Put(ends2);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Choice between no (323) as index 0 and null (326) as index 1, each consuming just its
        /// own token.
        /// </summary>
        protected void Alt4(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
			try
			{
				ends1.MoveFrom(ends);
				var ends2 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 323)) // no
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 323);//no
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 326)) // null
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 326);//null
                        ends2.AddFrom(ends);
                    }
					ends.MoveFrom(ends2);
				}
				finally
				{
					Helpers.WayPointListCache.Put(ends2);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Four single-token choices, 509 to 512 (also, allrows, firstrow, leaveafter), numbered 0
        /// to 3 in that order. Each branch restarts from ends1, and any that match add their
        /// positions to the union in ends2.
        /// </summary>
        protected void Alt5(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
			try
			{
				ends1.MoveFrom(ends);
				var ends2 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 509)) // also
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 509); // also
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 510)) // allrows
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 510); // allrows
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 511)) // firstrow
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 511); // firstrow
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 512)) // leaveafter
                    {
                        AddWayNode(ends, 3);
                        Expect(ends, 512); // leaveafter
                        ends2.AddFrom(ends);
                    }
					// The union of all matching branches becomes the new set of ends.
					ends.MoveFrom(ends2);
				}
				finally
				{
					Helpers.WayPointListCache.Put(ends2);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Optional fixed sequence begun by update (513): update, token 43, exclusive (514), one of
        /// the Alt6 words, then mode (516). Each part is Expected in turn, so the parts must appear
        /// in exactly this order. The skip path, tagged 0, lets the whole sequence be absent.
        /// </summary>
        protected void Opt10(WayPointList ends) //from optimize_for_clause
		{
			if (ends.Count == 0) return;
			var optimize_for_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				optimize_for_clauseCopy.CopyFrom(ends);
                AddWayNode(optimize_for_clauseCopy, 0);
                if (CheckLAToken(ends, 513)) // update
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 513); // update
                    Expect(ends, 43);
                    Expect(ends, 514); // exclusive
                    // The variable word sits between exclusive and mode, so Alt6 must run after
                    // the exclusive Expect and before the mode one.
                    Alt6(ends);
                    Expect(ends, 516); // mode
                }
				ends.AddFrom(optimize_for_clauseCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(optimize_for_clauseCopy);
			}
		}

        /// <summary>
        /// Choice among request (515), internal (381) and bulk (151), with indices 0 to 2, used
        /// between exclusive and mode in Opt10.
        /// </summary>
        protected void Alt6(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
			try
			{
				ends1.MoveFrom(ends);
				var ends2 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 515)) // request
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 515); // request
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 381)) // internal
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 381); // internal
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 151)) // bulk
                    {
                        AddWayNode(ends, 2);
                        Expect(ends, 151); // bulk
                        ends2.AddFrom(ends);
                    }
					ends.MoveFrom(ends2);
				}
				finally
				{
					Helpers.WayPointListCache.Put(ends2);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Optional qualifier chain. Opt11 to Opt14 nest, and each level allows one more identifier
        /// followed by at_sign (8), so up to four pairs can come before what follows. In the taken
        /// branch, the deeper pairs are parsed first through Opt12, then this level's identifier
        /// and at_sign. Example: for x@y@, the path where Opt12 reads x@ and this level reads y@
        /// consumes both pairs. The path that skips Opt12 reads x@ here and leaves y@ unread.
        /// </summary>
        protected void Opt11(WayPointList ends) //from identifier
        {
            if (ends.Count == 0) return;
            var identifierCopy = Helpers.WayPointListCache.Get();
            try
            {
                identifierCopy.CopyFrom(ends);
                //unfolded Alt
                if (CheckLAToken(identifierCopy, 
                        483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429,
                        436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457,
                        34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467,
                        4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12,
                        445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406,
                        478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460,
                        415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408,
                        499, 468))//eid_squote,id_quote,db_identifier
                {
                    // The skip path gets way node 0 only when an identifier-class token is ahead,
                    // using the same token set that opens the taken branch.
                    AddWayNode(identifierCopy, 0);
                }
                if (CheckLAToken(ends, 
                        483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429,
                        436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457,
                        34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467,
                        4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12,
                        445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406,
                        478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460,
                        415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408,
                        499, 468))//eid_squote,id_quote,db_identifier
                {
                    AddWayNode(ends, 1);
                    // The nested optional comes before this level's own pair, so the outermost
                    // method consumes the last pair before the final identifier.
                    Opt12(ends);
                    identifierWayCalc(ends); //identifier
                    Expect(ends, 8);//at_sign
                }
                // The skip positions are merged back whether or not the lookahead check tagged
                // them.
                ends.AddFrom(identifierCopy);
            }
            finally
            {
                Helpers.WayPointListCache.Put(identifierCopy);
            }
        }

        /// <summary>
        /// Second level of the chain started in Opt11. It is identical except that it nests Opt13
        /// ahead of its own identifier and at_sign.
        /// </summary>
        protected void Opt12(WayPointList ends) //from identifier
        {
            if (ends.Count == 0) return;
            var identifierCopy = Helpers.WayPointListCache.Get();
            try
            {
                identifierCopy.CopyFrom(ends);
                //unfolded Alt
                if (CheckLAToken(identifierCopy, 
                        483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429,
                        436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457,
                        34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467,
                        4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12,
                        445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406,
                        478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460,
                        415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408,
                        499, 468))//eid_squote,id_quote,db_identifier
                {
                    AddWayNode(identifierCopy, 0);
                }
                if (CheckLAToken(ends, 
                        483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429,
                        436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457,
                        34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467,
                        4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12,
                        445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406,
                        478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460,
                        415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408,
                        499, 468))//eid_squote,id_quote,db_identifier
                {
                    AddWayNode(ends, 1);
                    Opt13(ends);
                    identifierWayCalc(ends); //identifier
                    Expect(ends, 8);//at_sign
                }
                ends.AddFrom(identifierCopy);
            }
            finally
            {
                Helpers.WayPointListCache.Put(identifierCopy);
            }
        }

        /// <summary>
        /// Third level of the chain, nesting Opt14 ahead of its own identifier and at_sign pair.
        /// </summary>
        protected void Opt13(WayPointList ends) //from identifier
        {
            if (ends.Count == 0) return;
            var identifierCopy = Helpers.WayPointListCache.Get();
            try
            {
                identifierCopy.CopyFrom(ends);
                //unfolded Alt
                if (CheckLAToken(identifierCopy, 
                        483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429,
                        436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457,
                        34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467,
                        4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12,
                        445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406,
                        478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460,
                        415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408,
                        499, 468))//eid_squote,id_quote,db_identifier
                {
                    AddWayNode(identifierCopy, 0);
                }
                if (CheckLAToken(ends, 
                        483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429,
                        436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457,
                        34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467,
                        4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12,
                        445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406,
                        478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460,
                        415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408,
                        499, 468))//eid_squote,id_quote,db_identifier
                {
                    AddWayNode(ends, 1);
                    Opt14(ends);
                    identifierWayCalc(ends); //identifier
                    Expect(ends, 8);//at_sign
                }
                ends.AddFrom(identifierCopy);
            }
            finally
            {
                Helpers.WayPointListCache.Put(identifierCopy);
            }
        }

        /// <summary>
        /// Innermost level. It calls no further optional, which is what caps the chain at four
        /// identifier and at_sign pairs.
        /// </summary>
        protected void Opt14(WayPointList ends) //from identifier
        {
            if (ends.Count == 0) return;
            var identifierCopy = Helpers.WayPointListCache.Get();
            try
            {
                identifierCopy.CopyFrom(ends);
                //unfolded Alt
                if (CheckLAToken(identifierCopy, 
                        483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429,
                        436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457,
                        34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467,
                        4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12,
                        445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406,
                        478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460,
                        415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408,
                        499, 468))//eid_squote,id_quote,db_identifier
                {
                    AddWayNode(identifierCopy, 0);
                }
                if (CheckLAToken(ends, 
                        483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 496, 480, 429,
                        436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488, 457,
                        34, 450, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458, 467,
                        4, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 438, 462, 26, 431, 452, 410, 12,
                        445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406,
                        478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460,
                        415, 485, 490, 24, 20, 469, 482, 430, 473, 437, 491, 449, 413, 451, 5, 453, 32, 15, 408,
                        499, 468))//eid_squote,id_quote,db_identifier
                {
                    AddWayNode(ends, 1);
                    identifierWayCalc(ends); //identifier
                    Expect(ends, 8);//at_sign
                }
                ends.AddFrom(identifierCopy);
            }
            finally
            {
                Helpers.WayPointListCache.Put(identifierCopy);
            }
        }

        /// <summary>
        /// Same optional order by as Opt3: the skip path is tagged 0, the path starting at order
        /// (270) is tagged 1, and the keyword is consumed inside orderByClauseWayCalc.
        /// </summary>
        protected void Opt15(WayPointList ends) //from order_by_clause
        {
            if (ends.Count == 0) return;
            var order_by_clauseCopy = Helpers.WayPointListCache.Get();
            try
            {
                order_by_clauseCopy.CopyFrom(ends);
                AddWayNode(order_by_clauseCopy, 0);
                if (CheckLAToken(ends, 270)) // order
                {
                    AddWayNode(ends, 1);
                    orderByClauseWayCalc(ends);
                }
                ends.AddFrom(order_by_clauseCopy);
            }
            finally
            {
                Helpers.WayPointListCache.Put(order_by_clauseCopy);
            }
        }

        /// <summary>
        /// Optional group of ql (517), an identifiers list and qr (518). The taken path is tagged 1
        /// and must find both tokens in that order around identifiersListWayCalc.
        /// </summary>
        protected void Opt16(WayPointList ends) //from parenthesized_column_list
		{
			if (ends.Count == 0) return;
			var parenthesized_column_listCopy = Helpers.WayPointListCache.Get();
			try
			{
				parenthesized_column_listCopy.CopyFrom(ends);
				// Here the skip tag depends on like (45) being ahead, not on ql or sql as in Opt8.
				if (CheckLAToken(parenthesized_column_listCopy, 45))//like
                {AddWayNode(parenthesized_column_listCopy, 0);}
				if (CheckLAToken(ends, 517))//ql
				{
					AddWayNode(ends, 1);
					Expect(ends, 517);//ql
                    identifiersListWayCalc(ends);//identifiers_list
					Expect(ends, 518);//qr
				}
				ends.AddFrom(parenthesized_column_listCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(parenthesized_column_listCopy);
			}
		}

        /// <summary>
        /// Three-way choice: key_words (4) as index 0, funcsWithOptEmptyBrackets (5) as index 1,
        /// and a long identifier-class set handled by keywordAsIdentifierWayCalc as index 2. That
        /// set does not include tokens 4 and 5, which have their own branches here.
        /// </summary>
        protected void Alt7(WayPointList ends)
        {
            if (ends.Count == 0) return;
            var ends1 = Helpers.WayPointListCache.Get();
			try
			{
				ends1.MoveFrom(ends);
				var ends2 = Helpers.WayPointListCache.Get();
				try
				{
                    ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 4))//key_words
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 4);//key_words
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 5))//funcsWithOptEmptyBrackets
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 5);//funcsWithOptEmptyBrackets
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 
                            483, 13, 439, 474, 407, 435, 507, 500, 414, 422, 503, 463, 479, 481, 450, 496, 480,
                            429, 436, 486, 454, 21, 434, 18, 416, 411, 25, 476, 475, 498, 461, 11, 409, 487, 488,
                            457, 34, 438, 426, 417, 502, 424, 465, 31, 497, 505, 444, 14, 448, 441, 492, 446, 458,
                            467, 20, 421, 27, 10, 455, 477, 16, 425, 464, 471, 494, 423, 15, 462, 26, 431, 452, 410,
                            12, 445, 427, 30, 440, 495, 23, 420, 419, 466, 489, 19, 443, 442, 432, 459, 418, 22, 406,
                            478, 433, 472, 28, 504, 493, 428, 506, 484, 470, 33, 501, 29, 412, 447, 17, 456, 460, 415,
                            485, 24, 469, 482, 430, 473, 437, 491, 449, 413, 451, 453, 32, 490, 408, 499, 468))//intersect,id_quote,db_identifier
                    {
                        AddWayNode(ends, 2);
                        // This branch leaves the token to keywordAsIdentifierWayCalc instead of
                        // consuming it with Expect, unlike the first two branches.
                        keywordAsIdentifierWayCalc(ends);//keywordAsIdentifier
                        ends2.AddFrom(ends);
                    }
					// Only positions reached by a matching branch remain as ends.
					ends.MoveFrom(ends2);
				}
				finally
				{
					Helpers.WayPointListCache.Put(ends2);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Comma loop over further identifiers through identifierWayCalc. As in Iter1, the points
        /// after each identifier become exits tagged 0, so a single identifier is enough.
        /// </summary>
        protected void Iter5(WayPointList ends)
		{
			if (ends.Count == 0) return;
			var ends1 = Helpers.WayPointListCache.Get();
            try
            {
                ends1.CopyFrom(ends);
                AddWayNode(ends1, 0);
                do
                {
                    //unfolded Alt
                    if (CheckLAToken(ends, 9))//id_comma
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 9);//id_comma
                        identifierWayCalc(ends); //identifier
                        ListAddWithWayNode(ends1, ends, 0);
                    }
                }
                while (! (ends.Count == 0));
				ends.MoveFrom(ends1);
			}
			finally 
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Optional fetch clause, entered when either 519 (fetch first) or 520 (fetch next) is
        /// ahead. Alt8 then consumes whichever token matched. The copy named Res plays the same
        /// skip-path role as in the other Opt methods.
        /// </summary>
        protected void Opt17(WayPointList ends) //from fetch_first_clause
		{
			if (ends.Count == 0)
				return;
			var Res = Helpers.WayPointListCache.Get();
            try
            {
                Res.CopyFrom(ends);
                AddWayNode(Res, 0);
                if (CheckLAToken(ends, 519, 520)) // fetch first
                {
                    AddWayNode(ends, 1);
                    Alt8(ends);
                }
                // Merges the skip path so that statements without the fetch clause still reach the
                // caller's ends.
                ends.AddFrom(Res);
            }
            finally
            {
                Helpers.WayPointListCache.Put(Res);
            }
        }

        /// <summary>
        /// Indices 0 and 1 stand for 519 and 520. Each branch consumes just that token and restarts
        /// from the saved set in ends1.
        /// </summary>
        protected void Alt8(WayPointList ends)
        {
            if (ends.Count == 0) return;
            var ends1 = Helpers.WayPointListCache.Get();
			try
			{
				ends1.MoveFrom(ends);
				var ends2 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 519)) // fetch first
                    {
                        AddWayNode(ends, 0);
                        Expect(ends, 519);//fetch first
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 520)) // fetch next
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 520);//fetch next
                        ends2.AddFrom(ends);
                    }
					ends.MoveFrom(ends2);
				}
				finally
				{
					Helpers.WayPointListCache.Put(ends2);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Either a bare query specification, entered when sql (339) is ahead and passed with that
        /// token still unread, or a query expression between ql (517) and qr (518). Index 0 is the
        /// sql branch and index 1 the bracketed one. Both can contribute if both lookaheads match.
        /// </summary>
        protected void Alt9(WayPointList ends) //from all_select
        {
            if (ends.Count == 0) return;
            var ends1 = Helpers.WayPointListCache.Get();
			try
			{
				ends1.MoveFrom(ends);
				var ends2 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 339)) // sql
                    {
                        AddWayNode(ends, 0);
                        querySpecificationWayCalc(ends); //query_specification
                        ends2.AddFrom(ends);
                    }
					ends.CopyFrom(ends1);
                    if (CheckLAToken(ends, 517)) // ql
                    {
                        AddWayNode(ends, 1);
                        Expect(ends, 517); // ql
                        // The inner expression is parsed between the two Expects, so the closing
                        // qr must follow whatever queryExpressionWayCalc reaches.
                        queryExpressionWayCalc(ends); //query_expression
                        Expect(ends, 518); // qr
                        ends2.AddFrom(ends);
                    }
					ends.MoveFrom(ends2);
				}
				finally
				{
					Helpers.WayPointListCache.Put(ends2);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(ends1);
			}
		}

        /// <summary>
        /// Optional where (397) clause. Unlike Opt3, the keyword is consumed here with Expect
        /// before expressionLogicalWayCalc parses the condition.
        /// </summary>
        protected void Opt18(WayPointList ends) //from where_clause
		{
			if (ends.Count == 0) return;
			var where_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				where_clauseCopy.CopyFrom(ends);
                AddWayNode(where_clauseCopy, 0);
                if (CheckLAToken(ends, 397)) // where
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 397);//where
                    expressionLogicalWayCalc(ends); //expression_logical
                }
				// The skip path, tagged 0, lets a statement with no where clause continue from the
				// same positions.
				ends.AddFrom(where_clauseCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(where_clauseCopy);
			}
		}

        /// <summary>
        /// Optional group (177) clause. The keyword is not consumed here, so groupByListWayCalc
        /// starts with it still ahead.
        /// </summary>
        protected void Opt19(WayPointList ends) //from group_by_clause
		{
			if (ends.Count == 0) return;
			var group_by_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				group_by_clauseCopy.CopyFrom(ends);
                AddWayNode(group_by_clauseCopy, 0);
                if (CheckLAToken(ends, 177)) // group
                {
                    AddWayNode(ends, 1);
                    groupByListWayCalc(ends); //group_by_list
                }
				ends.AddFrom(group_by_clauseCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(group_by_clauseCopy);
			}
		}

        /// <summary>
        /// Optional having (181) clause, the same shape as Opt18: the keyword is consumed, then a
        /// logical expression is parsed.
        /// </summary>
        protected void Opt20(WayPointList ends) //from having_clause
		{
			if (ends.Count == 0) return;
			var having_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				having_clauseCopy.CopyFrom(ends);
                AddWayNode(having_clauseCopy, 0);
                if (CheckLAToken(ends, 181)) // having
                {
                    AddWayNode(ends, 1);
                    Expect(ends, 181);//having
                    expressionLogicalWayCalc(ends); //expression_logical
                }
				ends.AddFrom(having_clauseCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(having_clauseCopy);
			}
		}

        /// <summary>
        /// Optional clause taken when token 159 is ahead. ends is handed to fetchFirstClauseWayCalc
        /// with that token still unread. The skip path is tagged 0, the taken path 1, and both are
        /// merged afterwards.
        /// </summary>
        protected void Opt21(WayPointList ends) //from window_clause
		{
			if (ends.Count == 0) return;
			var window_clauseCopy = Helpers.WayPointListCache.Get();
			try
			{
				window_clauseCopy.CopyFrom(ends);
                AddWayNode(window_clauseCopy, 0);
                if (CheckLAToken(ends, 159))
                {
                    AddWayNode(ends, 1);
                    fetchFirstClauseWayCalc(ends);
                }
				ends.AddFrom(window_clauseCopy);
			}
			finally
			{
				Helpers.WayPointListCache.Put(window_clauseCopy);
			}
		}
		#endregion
    }
}
