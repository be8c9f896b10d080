/*
 * Extends sets of parse way points through the optional parts, repeated lists and choices of a
 * grammar, with one protected method per construct. Each method takes the current WayPointList
 * ends and leaves in it the way points that can follow that construct. Opt methods keep a copy of
 * the input as the skip route tagged with way node 0, follow the route through the construct
 * tagged 1, and merge the two; Iter methods loop that way and gather every exit; Alt methods run
 * each branch from a saved copy of the input and pool the branches' results. Sub-rules go to the
 * ...WayCalc methods or to further Opt, Iter and Alt methods, so one call can nest several others,
 * and some branches are tried only when ServerVersion is 9 or more. Scratch lists are borrowed
 * from Helpers.WayPointListCache and put back in finally blocks.
 */
namespace Stimulsoft.Database
{
    internal partial class MSSQLParser : BaseParser
    {
		#region PublicConstructors

		/// <summary>
		/// Hands the scanner and syntax provider to BaseParser and does nothing else.
		/// </summary>
		public MSSQLParser(BaseScanner AScanner, BaseSyntaxProvider ASyntaxProvider) : base(AScanner, ASyntaxProvider)
        {
			
        }

		#endregion

		#region ProtectedMethods

		/// <summary>
		/// Optional token 195. clone11_1 holds the skip route and ends holds the route through the
		/// token, so after the merge a way point that stops before the token and one that stops
		/// after it are both kept.
		/// </summary>
		protected void Opt1(WayPointList ends)
		{
			// No way point reached this construct, so there is nothing to extend; returning here
			// also avoids borrowing a pooled list. Every method in this class starts with the same
			// guard, so a route that has died stays empty through the rest of a chain of calls.
			if (ends.Count == 0)
				return;
			// Borrowed from the shared cache. The finally block returns it even if Expect or a
			// nested call throws.
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				// The copy is taken before ends is touched, so the skip route starts from exactly
				// the input way points.
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				// The route through the token is followed only when the lookahead check accepts
				// 195.
				if (CheckLAToken(ends, new int[] {
					195}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 195);
				}
				// The result is the taken route, which is whatever the branch left in ends, plus
				// the skip route.
				ends.AddFrom(clone11_1);
			}
			finally
			{
				// The list goes back only after AddFrom has read it. Returning it earlier would
				// leave the cache holding a list that is still in use.
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Zero or more repetitions of token 196. clone11_1 collects the exits: first the input
		/// tagged 0, then, after each pass, the way points that have just taken one more 196, which
		/// ListAddWithWayNode adds with node 0. For the input 196 196, the exits after zero, one
		/// and two tokens are all kept.
		/// </summary>
		protected void Iter1(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				// The loop stops only when ends is empty, so it is the calls inside the loop that
				// must shrink ends. Each pass starts from the way points the previous pass left.
				do
				{
					if (CheckLAToken(ends, new int[] {
						196}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 196);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				// ends is replaced rather than merged: by now the looping route is empty and every
				// exit sits in clone11_1.
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Choice of two branches. Branch 0, on lookahead 98 or 198, only adds its node. Branch 1,
		/// on 191, goes on into withClauseWayCalc.
		/// </summary>
		protected void Alt1(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				// The input is moved aside so that every branch restarts from the same way points,
				// while ends serves as each branch's working list.
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					// A fresh copy for each branch. Without it, the second branch would start from
					// the first branch's output.
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						98,
						198}))
					{
						AddWayNode(ends, 0);
						// tmp11_1 pools the result of every branch that matched. More than one
						// branch can match, and all of their results are kept.
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					// ServerVersion is tested first, so when it is below 9 branch 1 is never
					// followed, even on lookahead 191.
					if ((ServerVersion >= 9) && CheckLAToken(ends, new int[] {
						191}))
					{
						AddWayNode(ends, 1);
						withClauseWayCalc(ends);
						tmp11_1.AddFrom(ends);
					}

					// If no branch matched, ends comes back empty, and every later method called
					// with it returns at once.
					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Optional part led by lookahead 187, handed to orderByClauseWayCalc; the skip route and
		/// the taken route are merged as in Opt1.
		/// </summary>
		protected void Opt2(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					187}))
				{
					AddWayNode(ends, 1);
					orderByClauseWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional part led by lookahead 96 and handed to computeClauseWayCalc, merged with the
		/// skip route.
		/// </summary>
		protected void Opt3(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					96}))
				{
					AddWayNode(ends, 1);
					computeClauseWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional part led by lookahead 47 and handed to forClauseWayCalc, merged with the skip
		/// route.
		/// </summary>
		protected void Opt4(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					47}))
				{
					AddWayNode(ends, 1);
					forClauseWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional part led by lookahead 181 and handed to optionClauseWayCalc, merged with the
		/// skip route.
		/// </summary>
		protected void Opt5(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					181}))
				{
					AddWayNode(ends, 1);
					optionClauseWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Same logic as Opt1: optional token 195, with both routes kept.
		/// </summary>
		protected void Opt6(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					195}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 195);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Same logic as Iter1: zero or more 196 tokens, with the exit after every count kept.
		/// </summary>
		protected void Iter2(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						196}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 196);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Zero or more passes of token 197 followed by withClauseItemWayCalc. Whatever survives a
		/// whole pass is added to the exits before the next pass begins.
		/// </summary>
		protected void Iter3(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						197}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 197);
						withClauseItemWayCalc(ends);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Zero or more passes, each starting on lookahead 106, 152 or 23. In each pass Alt2 takes
		/// the leading token and subQueryExpressionWayCalc follows it.
		/// </summary>
		protected void Iter4(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						106,
						152,
						23}))
					{
						AddWayNode(ends, 1);
						Alt2(ends);
						subQueryExpressionWayCalc(ends);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Three branches: 152 with an optional follow-up in Opt7, 23 alone, or 106 alone; the last
		/// two are tried only when ServerVersion is 9 or more. On a lower version, Iter4 still
		/// admits 23 and 106 but no branch here takes them, so that pass ends with an empty ends.
		/// </summary>
		protected void Alt2(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						152}))
					{
						AddWayNode(ends, 0);
						Expect(ends, (int) 152);
						// The optional tail runs only on the route that has taken 152.
						Opt7(ends);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if ((ServerVersion >= 9) && CheckLAToken(ends, new int[] {
						23}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 23);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if ((ServerVersion >= 9) && CheckLAToken(ends, new int[] {
						106}))
					{
						AddWayNode(ends, 2);
						Expect(ends, (int) 106);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Optional token 25. Unlike Opt1, the skip route gets node 0 only when the lookahead is 98
		/// or 198.
		/// </summary>
		protected void Opt7(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				// This check runs on the skip copy clone11_1, not on ends, so it has no effect on
				// the route through token 25.
				if (CheckLAToken(clone11_1, new int[] {
					98,
					198}))
					AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					25}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 25);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Zero or more passes of token 197 followed by orderByItemWayCalc, with the exit after
		/// every pass kept.
		/// </summary>
		protected void Iter5(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						197}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 197);
						orderByItemWayCalc(ends);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Each pass needs the whole sequence 197, computeFunctionWayCalc, 198, expressionWayCalc,
		/// 199. Only what ends holds after the final 199 is added to the exits.
		/// </summary>
		protected void Iter6(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						197}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 197);
						computeFunctionWayCalc(ends);
						Expect(ends, (int) 198);
						expressionWayCalc(ends);
						Expect(ends, (int) 199);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional part led by 64: one expressionWayCalc, then Iter7 for any further 197-led
		/// expressions.
		/// </summary>
		protected void Opt8(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					64}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 64);
					expressionWayCalc(ends);
					Iter7(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Zero or more passes of token 197 followed by expressionWayCalc. Its logic matches
		/// Iter11.
		/// </summary>
		protected void Iter7(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						197}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 197);
						expressionWayCalc(ends);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Two branches: the single token 58, or 215 followed by Alt4 and then Opt9, Opt10 and
		/// Opt11 in that fixed order.
		/// </summary>
		protected void Alt3(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						58}))
					{
						AddWayNode(ends, 0);
						Expect(ends, (int) 58);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						215}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 215);
						// Alt4 must pick one of its tokens. The three optional tails then run in
						// sequence, each on the routes the previous one left.
						Alt4(ends);
						Opt9(ends);
						Opt10(ends);
						Opt11(ends);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Exactly one token out of 216, 217 or 218, each tagged with its own branch index.
		/// </summary>
		protected void Alt4(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						216}))
					{
						AddWayNode(ends, 0);
						Expect(ends, (int) 216);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						217}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 217);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						218}))
					{
						AddWayNode(ends, 2);
						Expect(ends, (int) 218);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Optional pair 197, 219. Opt10 and Opt11 also begin with 197, so on that lookahead all
		/// three take their branch, and the Expect on the token after 197 is what tells them apart.
		/// Skipping Opt9 still lets the same way points reach Opt10.
		/// </summary>
		protected void Opt9(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					197}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 197);
					Expect(ends, (int) 219);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional pair 197, 220, merged with the skip route.
		/// </summary>
		protected void Opt10(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					197}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 197);
					Expect(ends, (int) 220);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional sequence 197, 221, 222, merged with the skip route.
		/// </summary>
		protected void Opt11(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					197}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 197);
					Expect(ends, (int) 221);
					Expect(ends, (int) 222);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Zero or more passes of token 197 followed by queryHintWayCalc. The zero-pass exit is
		/// tagged only when the lookahead is 199, while later exits are added by ListAddWithWayNode
		/// without that check.
		/// </summary>
		protected void Iter8(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				if (CheckLAToken(clone11_1, new int[] {
					199}))
					AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						197}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 197);
						queryHintWayCalc(ends);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Same logic as Opt2: optional part led by 187 and handed to orderByClauseWayCalc.
		/// </summary>
		protected void Opt12(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					187}))
				{
					AddWayNode(ends, 1);
					orderByClauseWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Zero or more passes of token 197 followed by identifierWayCalc, with every exit kept.
		/// </summary>
		protected void Iter9(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						197}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 197);
						identifierWayCalc(ends);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Three branches: token 4, token 5, or any token in the long set, which goes to
		/// keywordAsIdentifierWayCalc under node 2. Neither 4 nor 5 is in that set, so no lookahead
		/// matches more than one branch here.
		/// </summary>
		protected void Alt5(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						4}))
					{
						AddWayNode(ends, 0);
						Expect(ends, (int) 4);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						5}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 5);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						278,
						221,
						201,
						214,
						200,
						20,
						204,
						21,
						216,
						9,
						262,
						18,
						276,
						273,
						206,
						207,
						19,
						280,
						217,
						219,
						284,
						281,
						78,
						218,
						16,
						208,
						14,
						272,
						259,
						213,
						13,
						319,
						210,
						220,
						202,
						283,
						212,
						282,
						222,
						10,
						215,
						209,
						268,
						17,
						211,
						124,
						186,
						11,
						274,
						271,
						205,
						15,
						203,
						12,
						279,
						320}))
					{
						AddWayNode(ends, 2);
						keywordAsIdentifierWayCalc(ends);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Optional sequence 198, identifiersListWayCalc, 199. The skip route gets node 0 only when
		/// the lookahead is 37.
		/// </summary>
		protected void Opt13(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				if (CheckLAToken(clone11_1, new int[] {
					37}))
					AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					198}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 198);
					identifiersListWayCalc(ends);
					Expect(ends, (int) 199);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional choice led by lookahead 40 or 159; Alt6 takes whichever of the two it is.
		/// </summary>
		protected void Opt14(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					40,
					159}))
				{
					AddWayNode(ends, 1);
					Alt6(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Exactly one of token 40 (node 0) or token 159 (node 1).
		/// </summary>
		protected void Alt6(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						40}))
					{
						AddWayNode(ends, 0);
						Expect(ends, (int) 40);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						159}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 159);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Either querySpecificationWayCalc on lookahead 98, or 198, a nested
		/// queryExpressionWayCalc and then 199.
		/// </summary>
		protected void Alt7(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						98}))
					{
						AddWayNode(ends, 0);
						querySpecificationWayCalc(ends);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						198}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 198);
						queryExpressionWayCalc(ends);
						Expect(ends, (int) 199);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Optional part led by lookahead 59 and handed to fromClauseWayCalc, merged with the skip
		/// route.
		/// </summary>
		protected void Opt15(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					59}))
				{
					AddWayNode(ends, 1);
					fromClauseWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional token 185 followed by expressionLogicalWayCalc, merged with the skip route.
		/// </summary>
		protected void Opt16(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					185}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 185);
					expressionLogicalWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional part led by lookahead 74 and handed to groupByListWayCalc, merged with the skip
		/// route.
		/// </summary>
		protected void Opt17(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					74}))
				{
					AddWayNode(ends, 1);
					groupByListWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional token 77 followed by expressionLogicalWayCalc, merged with the skip route.
		/// </summary>
		protected void Opt18(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					77}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 77);
					expressionLogicalWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Three branches, of which branch 0 has no lookahead check and takes no token.
		/// </summary>
		protected void Alt8(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					// Branch 0 always passes the input through unchanged under node 0. The result
					// therefore always holds the input, plus any routes through 25 or 165, which
					// makes this work like an optional choice of those two tokens.
					AddWayNode(ends, 0);
					tmp11_1.AddFrom(ends);
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						25}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 25);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						165}))
					{
						AddWayNode(ends, 2);
						Expect(ends, (int) 165);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Optional part led by 134: Alt9 follows, then the optional pair in Opt20.
		/// </summary>
		protected void Opt19(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					134}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 134);
					Alt9(ends);
					Opt20(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Token 1 passes both branch checks.
		/// </summary>
		protected void Alt9(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						1}))
					{
						AddWayNode(ends, 0);
						Expect(ends, (int) 1);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					// On lookahead 1, branch 0 takes 1 alone, and branch 1 also goes on, because
					// Alt10 accepts 1, but then needs 24. Both routes are kept, and the Expect on
					// 24 decides whether branch 1's route lasts. On lookahead 2, only branch 1 is
					// tried.
					if (CheckLAToken(ends, new int[] {
						2,
						1}))
					{
						AddWayNode(ends, 1);
						Alt10(ends);
						Expect(ends, (int) 24);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Exactly one of token 2 (node 0) or token 1 (node 1). Alt9 then requires token 24.
		/// </summary>
		protected void Alt10(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						2}))
					{
						AddWayNode(ends, 0);
						Expect(ends, (int) 2);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						1}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 1);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}

		/// <summary>
		/// Optional pair 191, 200, merged with the skip route.
		/// </summary>
		protected void Opt20(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					191}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 191);
					Expect(ends, (int) 200);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional tableSourceWayCalc, entered when the lookahead is in the long set. No token is
		/// taken here; the whole route through the option is left to tableSourceWayCalc.
		/// </summary>
		protected void Opt21(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				// This set shares many tokens with Alt5's set and also holds others, such as 198,
				// 4, 5 and 25.
				if (CheckLAToken(ends, new int[] {
					278,
					221,
					198,
					214,
					200,
					20,
					204,
					21,
					216,
					56,
					9,
					262,
					18,
					165,
					276,
					273,
					206,
					207,
					19,
					270,
					280,
					201,
					4,
					219,
					284,
					281,
					282,
					78,
					218,
					16,
					208,
					14,
					272,
					259,
					213,
					13,
					319,
					210,
					10,
					220,
					25,
					202,
					283,
					212,
					217,
					222,
					5,
					215,
					209,
					268,
					17,
					211,
					285,
					124,
					186,
					11,
					274,
					271,
					205,
					105,
					15,
					203,
					12,
					279,
					320}))
				{
					AddWayNode(ends, 1);
					tableSourceWayCalc(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Zero or more passes of token 184 followed by expressionAndWayCalc, with every exit kept.
		/// </summary>
		protected void Iter10(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						184}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 184);
						expressionAndWayCalc(ends);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional token 25. The skip route gets node 0 only when the lookahead is in the large
		/// set checked on clone11_1.
		/// </summary>
		protected void Opt22(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				// Token 25 is itself in this set, so on lookahead 25 both the skip route and the
				// route through the token are kept.
				if (CheckLAToken(clone11_1, new int[] {
					221,
					230,
					271,
					78,
					282,
					301,
					10,
					307,
					124,
					317,
					288,
					283,
					262,
					167,
					292,
					207,
					222,
					186,
					206,
					279,
					311,
					299,
					217,
					304,
					285,
					86,
					295,
					287,
					231,
					14,
					214,
					298,
					274,
					198,
					165,
					210,
					9,
					268,
					286,
					1,
					111,
					6,
					296,
					129,
					313,
					5,
					303,
					213,
					293,
					315,
					201,
					13,
					302,
					309,
					237,
					202,
					204,
					276,
					300,
					272,
					212,
					19,
					290,
					314,
					208,
					7,
					15,
					20,
					235,
					278,
					238,
					219,
					215,
					312,
					25,
					148,
					2,
					297,
					284,
					216,
					320,
					316,
					21,
					310,
					8,
					236,
					16,
					119,
					308,
					319,
					11,
					205,
					280,
					3,
					220,
					17,
					294,
					200,
					209,
					88,
					211,
					203,
					318,
					132,
					18,
					12,
					259,
					70,
					218,
					273,
					289,
					4,
					291,
					305,
					281,
					101,
					306}))
					AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					25}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 25);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Zero or more passes of token 197 followed by expressionWayCalc. Its logic matches Iter7.
		/// </summary>
		protected void Iter11(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				do
				{
					if (CheckLAToken(ends, new int[] {
						197}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 197);
						expressionWayCalc(ends);
						ListAddWithWayNode(clone11_1, ends, 0);
					}
				}
				while (ends.Count != 0);
				ends.MoveFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Optional part led by 191, with Alt11 required after it.
		/// </summary>
		protected void Opt23(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList clone11_1 = Helpers.WayPointListCache.Get();
			try
			{
				clone11_1.CopyFrom(ends);
				AddWayNode(clone11_1, 0);
				if (CheckLAToken(ends, new int[] {
					191}))
				{
					AddWayNode(ends, 1);
					Expect(ends, (int) 191);
					Alt11(ends);
				}
				ends.AddFrom(clone11_1);
			}
			finally
			{
				Helpers.WayPointListCache.Put(clone11_1);
			}
		}

		/// <summary>
		/// Exactly one of token 201 (node 0) or token 202 (node 1).
		/// </summary>
		protected void Alt11(WayPointList ends)
		{
			if (ends.Count == 0)
				return;
			WayPointList src11_1 = Helpers.WayPointListCache.Get();
			try
			{
				src11_1.MoveFrom(ends);
				WayPointList tmp11_1 = Helpers.WayPointListCache.Get();
				try
				{
					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						201}))
					{
						AddWayNode(ends, 0);
						Expect(ends, (int) 201);
						tmp11_1.AddFrom(ends);
					}

					ends.CopyFrom(src11_1);
					if (CheckLAToken(ends, new int[] {
						202}))
					{
						AddWayNode(ends, 1);
						Expect(ends, (int) 202);
						tmp11_1.AddFrom(ends);
					}

					ends.MoveFrom(tmp11_1);
				}
				finally
				{
					Helpers.WayPointListCache.Put(tmp11_1);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(src11_1);
			}
		}
		#endregion
	}
}
