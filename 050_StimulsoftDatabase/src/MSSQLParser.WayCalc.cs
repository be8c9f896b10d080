/*
 * Parses MSSQL SELECT statements in two passes: the WayCalc methods walk the grammar over a set of
 * possible parse positions, and the plain-named methods then build the syntax objects by replaying
 * the choices recorded along the way. In the first pass each method narrows or extends the
 * WayPointList it is handed. Alt methods try every listed token from the same starting set, record
 * the chosen branch index with AddWayNode, and merge the surviving ends. In the second pass each
 * method reads GetWayNode().Data at the points where its WayCalc counterpart made a choice, and
 * uses Get() to consume tokens. The two passes must keep the same order of choice points so that
 * the recorded nodes line up.
 */
using System;

namespace Stimulsoft.Database
{
	internal partial class MSSQLParser : BaseParser
	{
		/// <summary>
		/// Branches over the token kinds 286 to 318, one per alternative, and tags each taken
		/// branch with its position 0 to 32. Since the tokens here run in order, the index is the
		/// token minus 286: token 290 gives index 4. More than one branch may be taken when the
		/// ends differ in lookahead, and the result is the union of all of them.
		/// </summary>
		protected void Alt81(WayPointList ends)
		{
            // With no live ends there is nothing to extend, so the method returns before taking
            // any lists from the cache and leaves ends empty.
            if (ends.Count == 0)
                return;
			// A pooled list holds the ends as they were on entry; every alternative below starts
			// from this same snapshot.
			var oldEnds = Helpers.WayPointListCache.Get();
			try
			{
				// After the move, ends is refilled once per branch from oldEnds, so the caller's
				// list serves as the working set for each alternative in turn.
				oldEnds.MoveFrom(ends);

				// Collects the ends produced by every alternative that matched; it replaces the
				// contents of ends only after all alternatives have been tried.
				var newEnds = Helpers.WayPointListCache.Get();
				try
				{

					// Restoring from the snapshot before each check keeps one branch's consumed
					// token from leaking into the next branch's starting positions.
					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 286))
					{
						// The recorded index is the value that the parse pass later reads back
						// through GetWayNode().Data to choose this branch.
						AddWayNode(ends, 0);
						Expect(ends, 286);
						// AddFrom appends and does not replace, so the ends of earlier matching
						// branches are kept as well.
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 287))
					{
						AddWayNode(ends, 1);
						Expect(ends, 287);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 288))
					{
						AddWayNode(ends, 2);
						Expect(ends, 288);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 289))
					{
						AddWayNode(ends, 3);
						Expect(ends, 289);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 290))
					{
						AddWayNode(ends, 4);
						Expect(ends, 290);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 291))
					{
						AddWayNode(ends, 5);
						Expect(ends, 291);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 292))
					{
						AddWayNode(ends, 6);
						Expect(ends, 292);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 293))
					{
						AddWayNode(ends, 7);
						Expect(ends, 293);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 294))
					{
						AddWayNode(ends, 8);
						Expect(ends, 294);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 295))
					{
						AddWayNode(ends, 9);
						Expect(ends, 295);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 296))
					{
						AddWayNode(ends, 10);
						Expect(ends, 296);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 297))
					{
						AddWayNode(ends, 11);
						Expect(ends, 297);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 298))
					{
						AddWayNode(ends, 12);
						Expect(ends, 298);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 299))
					{
						AddWayNode(ends, 13);
						Expect(ends, 299);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 300))
					{
						AddWayNode(ends, 14);
						Expect(ends, 300);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 301))
					{
						AddWayNode(ends, 15);
						Expect(ends, 301);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 302))
					{
						AddWayNode(ends, 16);
						Expect(ends, 302);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 303))
					{
						AddWayNode(ends, 17);
						Expect(ends, 303);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 304))
					{
						AddWayNode(ends, 18);
						Expect(ends, 304);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 305))
					{
						AddWayNode(ends, 19);
						Expect(ends, 305);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 306))
					{
						AddWayNode(ends, 20);
						Expect(ends, 306);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 307))
					{
						AddWayNode(ends, 21);
						Expect(ends, 307);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 308))
					{
						AddWayNode(ends, 22);
						Expect(ends, 308);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 309))
					{
						AddWayNode(ends, 23);
						Expect(ends, 309);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 310))
					{
						AddWayNode(ends, 24);
						Expect(ends, 310);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 311))
					{
						AddWayNode(ends, 25);
						Expect(ends, 311);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 312))
					{
						AddWayNode(ends, 26);
						Expect(ends, 312);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 313))
					{
						AddWayNode(ends, 27);
						Expect(ends, 313);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 314))
					{
						AddWayNode(ends, 28);
						Expect(ends, 314);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 315))
					{
						AddWayNode(ends, 29);
						Expect(ends, 315);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 316))
					{
						AddWayNode(ends, 30);
						Expect(ends, 316);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 317))
					{
						AddWayNode(ends, 31);
						Expect(ends, 317);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 318))
					{
						AddWayNode(ends, 32);
						Expect(ends, 318);
						newEnds.AddFrom(ends);
					}

					// Only ends that went through at least one alternative are handed back; a
					// starting end whose lookahead matched no listed token contributes nothing.
					ends.MoveFrom(newEnds);
				}
				finally
				{
					// Both pooled lists go back to the cache in finally blocks, inner before
					// outer, so an exception thrown from Expect or AddWayNode does not leave them
					// checked out.
					Helpers.WayPointListCache.Put(newEnds);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(oldEnds);
			}
		}
		
		/// <summary>
		/// Same branch-and-merge pattern as Alt81, over 56 alternatives with indices 0 to 55. Here
		/// the index is the alternative's position and not derived from the token: token 268 is
		/// index 3, token 9 is index 39, token 259 is index 55.
		/// </summary>
		protected void Alt82(WayPointList ends)
		{
            // An empty end set returns at once, exactly as in Alt81.
            if (ends.Count == 0)
                return;
			var oldEnds = Helpers.WayPointListCache.Get();
			try
			{
				oldEnds.MoveFrom(ends);

				var newEnds = Helpers.WayPointListCache.Get();
				try
				{

					// The first alternative accepts token 217 and records index 0.
					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 217))
					{
						AddWayNode(ends, 0);
						Expect(ends, 217);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 222))
					{
						AddWayNode(ends, 1);
						Expect(ends, 222);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 221))
					{
						AddWayNode(ends, 2);
						Expect(ends, 221);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 268))
					{
						AddWayNode(ends, 3);
						Expect(ends, 268);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 204))
					{
						AddWayNode(ends, 4);
						Expect(ends, 204);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 201))
					{
						AddWayNode(ends, 5);
						Expect(ends, 201);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 220))
					{
						AddWayNode(ends, 6);
						Expect(ends, 220);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 186))
					{
						AddWayNode(ends, 7);
						Expect(ends, 186);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 213))
					{
						AddWayNode(ends, 8);
						Expect(ends, 213);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 218))
					{
						AddWayNode(ends, 9);
						Expect(ends, 218);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 207))
					{
						AddWayNode(ends, 10);
						Expect(ends, 207);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 272))
					{
						AddWayNode(ends, 11);
						Expect(ends, 272);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 208))
					{
						AddWayNode(ends, 12);
						Expect(ends, 208);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 203))
					{
						AddWayNode(ends, 13);
						Expect(ends, 203);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 211))
					{
						AddWayNode(ends, 14);
						Expect(ends, 211);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 212))
					{
						AddWayNode(ends, 15);
						Expect(ends, 212);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 206))
					{
						AddWayNode(ends, 16);
						Expect(ends, 206);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 209))
					{
						AddWayNode(ends, 17);
						Expect(ends, 209);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 205))
					{
						AddWayNode(ends, 18);
						Expect(ends, 205);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 273))
					{
						AddWayNode(ends, 19);
						Expect(ends, 273);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 274))
					{
						AddWayNode(ends, 20);
						Expect(ends, 274);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 216))
					{
						AddWayNode(ends, 21);
						Expect(ends, 216);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 319))
					{
						AddWayNode(ends, 22);
						Expect(ends, 319);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 276))
					{
						AddWayNode(ends, 23);
						Expect(ends, 276);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 320))
					{
						AddWayNode(ends, 24);
						Expect(ends, 320);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 271))
					{
						AddWayNode(ends, 25);
						Expect(ends, 271);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 278))
					{
						AddWayNode(ends, 26);
						Expect(ends, 278);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 210))
					{
						AddWayNode(ends, 27);
						Expect(ends, 210);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 202))
					{
						AddWayNode(ends, 28);
						Expect(ends, 202);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 279))
					{
						AddWayNode(ends, 29);
						Expect(ends, 279);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 280))
					{
						AddWayNode(ends, 30);
						Expect(ends, 280);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 281))
					{
						AddWayNode(ends, 31);
						Expect(ends, 281);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 282))
					{
						AddWayNode(ends, 32);
						Expect(ends, 282);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 200))
					{
						AddWayNode(ends, 33);
						Expect(ends, 200);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 283))
					{
						AddWayNode(ends, 34);
						Expect(ends, 283);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 214))
					{
						AddWayNode(ends, 35);
						Expect(ends, 214);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 284))
					{
						AddWayNode(ends, 36);
						Expect(ends, 284);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 215))
					{
						AddWayNode(ends, 37);
						Expect(ends, 215);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 219))
					{
						AddWayNode(ends, 38);
						Expect(ends, 219);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					// Tokens 9 through 21 appear as a consecutive run taking indices 39 through
					// 51, so within this run the index equals the token plus 30.
					if (CheckLAToken(ends, 9))
					{
						AddWayNode(ends, 39);
						Expect(ends, 9);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 10))
					{
						AddWayNode(ends, 40);
						Expect(ends, 10);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 11))
					{
						AddWayNode(ends, 41);
						Expect(ends, 11);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 12))
					{
						AddWayNode(ends, 42);
						Expect(ends, 12);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 13))
					{
						AddWayNode(ends, 43);
						Expect(ends, 13);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 14))
					{
						AddWayNode(ends, 44);
						Expect(ends, 14);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 15))
					{
						AddWayNode(ends, 45);
						Expect(ends, 15);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 16))
					{
						AddWayNode(ends, 46);
						Expect(ends, 16);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 17))
					{
						AddWayNode(ends, 47);
						Expect(ends, 17);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 18))
					{
						AddWayNode(ends, 48);
						Expect(ends, 18);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 19))
					{
						AddWayNode(ends, 49);
						Expect(ends, 19);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 20))
					{
						AddWayNode(ends, 50);
						Expect(ends, 20);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 21))
					{
						AddWayNode(ends, 51);
						Expect(ends, 21);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 124))
					{
						AddWayNode(ends, 52);
						Expect(ends, 124);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 78))
					{
						AddWayNode(ends, 53);
						Expect(ends, 78);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 262))
					{
						AddWayNode(ends, 54);
						Expect(ends, 262);
						newEnds.AddFrom(ends);
					}

					ends.CopyFrom(oldEnds);
					if (CheckLAToken(ends, 259))
					{
						AddWayNode(ends, 55);
						Expect(ends, 259);
						newEnds.AddFrom(ends);
					}

					// As in Alt81, the merged ends from every matching alternative become the
					// method's result.
					ends.MoveFrom(newEnds);
				}
				finally
				{
					Helpers.WayPointListCache.Put(newEnds);
				}
			}
			finally
			{
				Helpers.WayPointListCache.Put(oldEnds);
			}
		}

		/// <summary>
		/// Top-level path calculation that matches MSSQL below: a select statement, then one
		/// optional step and one repeated step, whose decisions MSSQL reads back as its two Data ==
		/// 1 tests.
		/// </summary>
		public void MSSQLWayCalc(WayPointList ends)
		{
			selectStatementWayCalc(ends);
			Opt1(ends);
			Iter1(ends);
		}

		/// <summary>
		/// The steps run in the same order as selectStatement: Alt1 decides whether a WITH clause
		/// is present, the five Opt calls line up with its five optional tests, and Iter2 with its
		/// closing loop.
		/// </summary>
		public void selectStatementWayCalc(WayPointList ends)
		{
			Alt1(ends);
			queryExpressionWayCalc(ends);
			Opt2(ends);
			Opt3(ends);
			Opt4(ends);
			Opt5(ends);
			Opt6(ends);
			Iter2(ends);
		}

		/// <summary>
		/// Token 191 begins the clause, followed by one item and then any repetitions through
		/// Iter3; withClause consumes the same token with a bare Get.
		/// </summary>
		public void withClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 191);
			withClauseItemWayCalc(ends);
			Iter3(ends);
		}

		public void queryExpressionWayCalc(WayPointList ends)
		{
			subQueryExpressionWayCalc(ends);
			Iter4(ends);
		}

		/// <summary>
		/// Two fixed tokens, 187 and 64, come before the first item; orderByClause consumes them
		/// with two consecutive Get calls.
		/// </summary>
		public void orderByClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 187);
			Expect(ends, 64);
			orderByItemWayCalc(ends);
			Iter5(ends);
		}

		/// <summary>
		/// Each compute item is a function, token 198, an expression and token 199; Iter6 repeats
		/// items and Opt8 covers the trailing list that computeClause stores in ByPart.
		/// </summary>
		public void computeClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 96);
			computeFunctionWayCalc(ends);
			Expect(ends, 198);
			expressionWayCalc(ends);
			Expect(ends, 199);
			Iter6(ends);
			Opt8(ends);
		}

		/// <summary>
		/// After token 47 the rest of the clause is one choice made by Alt3.
		/// </summary>
		public void forClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 47);
			Alt3(ends);
		}

		/// <summary>
		/// The hint list is enclosed by tokens 198 and 199 and needs at least one hint before Iter8
		/// adds more.
		/// </summary>
		public void optionClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 181);
			Expect(ends, 198);
			queryHintWayCalc(ends);
			Iter8(ends);
			Expect(ends, 199);
		}

		/// <summary>
		/// Shared by WITH items and set comparisons, both of which enclose it in tokens 198 and
		/// 199.
		/// </summary>
		public void subSelectStatementWayCalc(WayPointList ends)
		{
			queryExpressionWayCalc(ends);
			Opt12(ends);
		}

		public void identifiersListWayCalc(WayPointList ends)
		{
			identifierWayCalc(ends);
			Iter9(ends);
		}

		public void identifierWayCalc(WayPointList ends)
		{
			Alt5(ends);
		}


		/// <summary>
		/// A WITH item is a name, an optional part, token 37 and a sub-select between tokens 198
		/// and 199.
		/// </summary>
		public void withClauseItemWayCalc(WayPointList ends)
		{
			identifierWayCalc(ends);
			Opt13(ends);
			Expect(ends, 37);
			Expect(ends, 198);
			subSelectStatementWayCalc(ends);
			Expect(ends, 199);
		}

		public void orderByItemWayCalc(WayPointList ends)
		{
			expressionWayCalc(ends);
			Opt14(ends);
		}

		/// <summary>
		/// Expressions descend through bitwise, additive, factor and unary levels in that order,
		/// each level's Iter call repeating its operator-and-operand step.
		/// </summary>
		public void expressionWayCalc(WayPointList ends)
		{
			expressionBitwiseWayCalc(ends);
		}

		public void subQueryExpressionWayCalc(WayPointList ends)
		{
			Alt7(ends);
		}

		/// <summary>
		/// A query specification is the select clause followed by four independent optional parts,
		/// each decided separately by its Opt call.
		/// </summary>
		public void querySpecificationWayCalc(WayPointList ends)
		{
			selectClauseWayCalc(ends);
			Opt15(ends);
			Opt16(ends);
			Opt17(ends);
			Opt18(ends);
		}

		/// <summary>
		/// After token 98, Alt8 and Opt19 come before the select list itself.
		/// </summary>
		public void selectClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 98);
			Alt8(ends);
			Opt19(ends);
			selectListWayCalc(ends);
		}

		/// <summary>
		/// Token 59 is required; everything after it is under Opt21, so the clause may consist of
		/// that token alone.
		/// </summary>
		public void fromClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 59);
			Opt21(ends);
		}

		public void expressionLogicalWayCalc(WayPointList ends)
		{
			expressionAndWayCalc(ends);
			Iter10(ends);
		}

		/// <summary>
		/// Two fixed tokens, 74 and 64, open the clause; Opt22 precedes the first expression and
		/// Opt23 follows the repeated ones.
		/// </summary>
		public void groupByListWayCalc(WayPointList ends)
		{
			Expect(ends, 74);
			Expect(ends, 64);
			Opt22(ends);
			expressionWayCalc(ends);
			Iter11(ends);
			Opt23(ends);
		}

		/// <summary>
		/// The select list is wholly optional here: Opt24 is the only step.
		/// </summary>
		public void selectListWayCalc(WayPointList ends)
		{
			Opt24(ends);
		}


		public void queryHintWayCalc(WayPointList ends)
		{
			Alt12(ends);
		}

		public void computeFunctionWayCalc(WayPointList ends)
		{
			Alt15(ends);
		}

		public void expressionListWayCalc(WayPointList ends)
		{
			expressionWayCalc(ends);
			Iter13(ends);
		}

		public void expressionAndWayCalc(WayPointList ends)
		{
			expressionNotWayCalc(ends);
			Iter14(ends);
		}

		public void expressionNotWayCalc(WayPointList ends)
		{
			Alt16(ends);
		}

		public void expressionLogicalTermWayCalc(WayPointList ends)
		{
			Alt17(ends);
		}

		public void comparisonOperatorWayCalc(WayPointList ends)
		{
			Alt26(ends);
		}

		/// <summary>
		/// One choice made by Alt27, then a sub-select between tokens 198 and 199.
		/// </summary>
		public void expressionCompWithSetWayCalc(WayPointList ends)
		{
			Alt27(ends);
			Expect(ends, 198);
			subSelectStatementWayCalc(ends);
			Expect(ends, 199);
		}

		/// <summary>
		/// An optional qualifying part comes before the column choice made by Alt31.
		/// </summary>
		public void dbColumnWayCalc(WayPointList ends)
		{
			Opt30(ends);
			Alt31(ends);
		}

		public void stringLiteralWayCalc(WayPointList ends)
		{
			Alt32(ends);
		}

		public void expressionBitwiseWayCalc(WayPointList ends)
		{
			expressionAddWayCalc(ends);
			Iter15(ends);
		}

		public void expressionAddWayCalc(WayPointList ends)
		{
			expressionFactorWayCalc(ends);
			Iter16(ends);
		}

		public void expressionFactorWayCalc(WayPointList ends)
		{
			expressionUnaryWayCalc(ends);
			Iter17(ends);
		}

		public void expressionUnaryWayCalc(WayPointList ends)
		{
			Alt36(ends);
		}

		/// <summary>
		/// After the term's main choice, Opt35 allows one optional trailing part.
		/// </summary>
		public void expressionTermWayCalc(WayPointList ends)
		{
			Alt38(ends);
			Opt35(ends);
		}

		public void constantWayCalc(WayPointList ends)
		{
			Alt41(ends);
		}

		public void SQLAggregateFunctionWayCalc(WayPointList ends)
		{
			Alt42(ends);
		}

		/// <summary>
		/// Alt50 chooses the function, and its arguments between tokens 198 and 199 may be empty
		/// because they sit under Opt36.
		/// </summary>
		public void SQLfunctionWayCalc(WayPointList ends)
		{
			Alt50(ends);
			Expect(ends, 198);
			Opt36(ends);
			Expect(ends, 199);
		}

		/// <summary>
		/// Token 193 and an opening token 198 follow the function choice; both inner parts are
		/// optional before token 199.
		/// </summary>
		public void analyticExpressionWayCalc(WayPointList ends)
		{
			Alt51(ends);
			Expect(ends, 193);
			Expect(ends, 198);
			Opt37(ends);
			Opt38(ends);
			Expect(ends, 199);
		}

		/// <summary>
		/// Token 70 opens and token 186 closes; between them are Alt52 and an optional Opt39 part.
		/// </summary>
		public void caseFunctionWayCalc(WayPointList ends)
		{
			Expect(ends, 70);
			Alt52(ends);
			Opt39(ends);
			Expect(ends, 186);
		}

		/// <summary>
		/// Expression and type are separated by token 37 inside tokens 198 and 199; the first
		/// token, 268, also appears among Alt82's keyword alternatives.
		/// </summary>
		public void castFunctionWayCalc(WayPointList ends)
		{
			Expect(ends, 268);
			Expect(ends, 198);
			expressionWayCalc(ends);
			Expect(ends, 37);
			SQLTypeWayCalc(ends);
			Expect(ends, 199);
		}

		/// <summary>
		/// The type comes first and the expression second, separated by token 197, with an optional
		/// extra part before the closing token 199.
		/// </summary>
		public void convertFunctionWayCalc(WayPointList ends)
		{
			Expect(ends, 111);
			Expect(ends, 198);
			SQLTypeWayCalc(ends);
			Expect(ends, 197);
			expressionWayCalc(ends);
			Opt40(ends);
			Expect(ends, 199);
		}

		public void collateWayCalc(WayPointList ends)
		{
			Expect(ends, 87);
			identifierWayCalc(ends);
		}

		public void SQLTypeUserWayCalc(WayPointList ends)
		{
			qualifiedNameWayCalc(ends);
		}

		/// <summary>
		/// Iter23 runs before the final identifier, so any repeated leading parts are consumed
		/// first and the name always ends in one identifier.
		/// </summary>
		public void qualifiedNameWayCalc(WayPointList ends)
		{
			Iter23(ends);
			identifierWayCalc(ends);
		}

		public void SQLTypeWayCalc(WayPointList ends)
		{
			Alt53(ends);
		}

		public void selectItemWayCalc(WayPointList ends)
		{
			Alt59(ends);
		}

		public void aliasExpressionWayCalc(WayPointList ends)
		{
			Alt61(ends);
		}

		/// <summary>
		/// Opt47 allows one optional leading part before the identifier.
		/// </summary>
		public void dbObjectWayCalc(WayPointList ends)
		{
			Opt47(ends);
			identifierWayCalc(ends);
		}

		public void tableSourceWayCalc(WayPointList ends)
		{
			subTableSourceWayCalc(ends);
			Iter24(ends);
		}

		public void subTableSourceWayCalc(WayPointList ends)
		{
			Alt65(ends);
		}

		public void joinedTableWayCalc(WayPointList ends)
		{
			Alt69(ends);
		}

		/// <summary>
		/// The identifier is required after whichever alternative Alt74 selects.
		/// </summary>
		public void aliasObjectWayCalc(WayPointList ends)
		{
			Alt74(ends);
			identifierWayCalc(ends);
		}

		/// <summary>
		/// Opens with token 191, the same token that starts a WITH clause, and requires at least
		/// one table hint inside tokens 198 and 199.
		/// </summary>
		public void joinObjectHintWayCalc(WayPointList ends)
		{
			Expect(ends, 191);
			Expect(ends, 198);
			tableHintWayCalc(ends);
			Iter25(ends);
			Expect(ends, 199);
		}

		/// <summary>
		/// Unlike tableSourceWayCalc, at least one joined table is required after the first source,
		/// with Iter26 allowing more.
		/// </summary>
		public void tableSourceInnerWayCalc(WayPointList ends)
		{
			subTableSourceWayCalc(ends);
			joinedTableWayCalc(ends);
			Iter26(ends);
		}

		public void joinTypeHintWayCalc(WayPointList ends)
		{
			Alt75(ends);
		}

		public void tableHintWayCalc(WayPointList ends)
		{
			Alt76(ends);
		}

		public void builtInFunctionNameWayCalc(WayPointList ends)
		{
			Alt80(ends);
		}

		/// <summary>
		/// Delegates directly to Alt81, whose 33 alternatives each accept a single token.
		/// </summary>
		public void systemVariableWayCalc(WayPointList ends)
		{
			Alt81(ends);
		}

		/// <summary>
		/// Delegates directly to Alt82, so any of its 56 tokens can stand in this position.
		/// </summary>
		public void keywordAsIdentifierWayCalc(WayPointList ends)
		{
			Alt82(ends);
		}

		/// <summary>
		/// Parse pass matching MSSQLWayCalc; the statement built into expt1 is not stored or
		/// returned by this method.
		/// </summary>
		public void MSSQL()
		{
			SQLSelectStatement expt1;
			selectStatement(out expt1);
			// A recorded value of 1 means the optional step was taken, and Get consumes its single
			// token.
			if (GetWayNode().Data == 1) { Get(); }
			// Loops while the recorded value is 1, so the number of tokens consumed here equals
			// the number of repetitions recorded for Iter1.
			while (GetWayNode().Data == 1) { Get(); }
		}

		/// <summary>
		/// Builds the statement by reading recorded choices in the order selectStatementWayCalc
		/// produced them, starting with Alt1's.
		/// </summary>
		public void selectStatement(out SQLSelectStatement stmt)
		{
			stmt = new SQLSelectStatement(sp);
			// Value 0 means no WITH clause and 1 means one is present; no other value is valid for
			// this choice.
			switch (GetWayNode().Data)
			{
				case 0:
					break;
				case 1:
					withClause(out stmt.WithClause);
					break;
				default:
					// Any other recorded value means the recorded choices do not line up with this
					// choice point, and parsing stops with an exception.
					throw new Exception("Inadmissible value.");
			}
			queryExpression(stmt);
			// Each of the following tests reads one choice, so the ORDER BY, COMPUTE, FOR and
			// OPTION parts are each optional but can only appear in this order.
			if (GetWayNode().Data == 1) { orderByClause(out stmt.OrderBy); }
			// The compute clause is written into the extender's Compute field after casting it to
			// MSSQLSelectStatementExtender.
			if (GetWayNode().Data == 1) { computeClause(out (stmt.Extender as MSSQLSelectStatementExtender).Compute); }
			if (GetWayNode().Data == 1) { forClause(); }
			if (GetWayNode().Data == 1) { optionClause(); }
			if (GetWayNode().Data == 1) { Get(); }
			while (GetWayNode().Data == 1) { Get(); }
		}

		/// <summary>
		/// The first Get consumes the opening token that withClauseWayCalc expected; at least one
		/// item is always parsed and added.
		/// </summary>
		public void withClause(out SQLWithClause wc)
		{
			wc = new SQLWithClause(sp);
			Get();
			SQLWithClauseItem tmpWithClauseItem;
			withClauseItem(out tmpWithClauseItem);
			wc.Add(tmpWithClauseItem);
			// Each further pass consumes one separator token and adds another item.
			while (GetWayNode().Data == 1) {
				Get();
				withClauseItem(out tmpWithClauseItem);
				wc.Add(tmpWithClauseItem);
			}
		}

		/// <summary>
		/// Parses the first operand, then one operator-and-operand pair per recorded repetition,
		/// appending each operand to QueryExpressions.
		/// </summary>
		public void queryExpression(SQLSubQueryExpressions QueryExpressions)
		{
			SQLSubQueryExpression tmpSubQueryExpr;
			subQueryExpression(out tmpSubQueryExpr);
			QueryExpressions.Add(tmpSubQueryExpr);
			while (GetWayNode().Data == 1) {
				// Reset on every pass so that ALL applies only to the UNION that reads it.
				bool all = false;
string expr4;
				// Value 0 is UNION with optional ALL, 1 is EXCEPT and 2 is INTERSECT.
				switch (GetWayNode().Data)
				{
					case 0:
						Get();
						expr4 = "Union";
				// An extra recorded choice follows only in the UNION case; if its value is 1, the
				// next token is consumed and all becomes true.
				if (GetWayNode().Data == 1) { Get();all = true; }
						break;
					case 1:
						Get();
						expr4 = "Except";
						break;
					case 2:
						Get();
						expr4 = "Intersect";
						break;
					default:
						throw new Exception("Inadmissible value.");
				}
				subQueryExpression(out tmpSubQueryExpr);
				QueryExpressions.Add(tmpSubQueryExpr);
				// The operator is stored on the right-hand operand. For A UNION ALL B EXCEPT C, B
				// gets Union with All true, C gets Except with All false, and A gets neither.
				tmpSubQueryExpr.UnionOperator = expr4;
				tmpSubQueryExpr.All = all;
			}
		}

		/// <summary>
		/// The two Get calls consume the two fixed tokens that orderByClauseWayCalc expected before
		/// the first item.
		/// </summary>
		public void orderByClause(out SQLOrderByClause ob)
		{
			ob = new SQLOrderByClause(sp);
			Get();
			Get();
			SQLOrderByItem tmpOrderItem;
			orderByItem(out tmpOrderItem);
			ob.Add(tmpOrderItem);
			while (GetWayNode().Data == 1) {
				Get();
				orderByItem(out tmpOrderItem);
				ob.Add(tmpOrderItem);
			}
		}

		/// <summary>
		/// Builds one compute item per function, with each item's function name and expression
		/// filled in through out arguments.
		/// </summary>
		public void computeClause(out SQLComputeClause cc)
		{
			cc = new SQLComputeClause(sp);
			Get();
			// The item is added to the clause before its fields are filled; the later out
			// assignments write into that same object.
			SQLComputeItem tmpCompItem = new SQLComputeItem(sp);
			cc.Add(tmpCompItem);
			computeFunction(out tmpCompItem.FuncName);
			// The two Get calls around the expression consume the enclosing tokens 198 and 199.
			Get();
			expression(out tmpCompItem.Expression);
			Get();
			// Each repetition consumes a separator, then builds and adds another item in the same
			// way as the first.
			while (GetWayNode().Data == 1) {
				Get();
				tmpCompItem = new SQLComputeItem(sp);
				cc.Add(tmpCompItem);
				computeFunction(out tmpCompItem.FuncName);
				Get();
				expression(out tmpCompItem.Expression);
				Get();
			}
			// The optional trailing part creates ByPart only when it is present, so ByPart stays
			// unset when the choice is not 1; when present, it holds at least one expression.
			if (GetWayNode().Data == 1) {
				Get();
				cc.ByPart = new SQLExpressionList(sp);
				SQLExpressionItem tmp;
				expression(out tmp);
				cc.ByPart.Add(tmp);
				while (GetWayNode().Data == 1) {
					Get();
					expression(out tmp);
					cc.ByPart.Add(tmp);
				}
			}
		}

	}
}
