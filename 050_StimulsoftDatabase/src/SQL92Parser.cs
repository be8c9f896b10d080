/*
 * Parses SQL SELECT text in two passes that share one sequence of numbered way nodes. First, the
 * WayCalc rules and their numbered Opt, Alt and Iter helpers walk the grammar over a WayPointList
 * of live positions. At each choice they try every branch whose lookahead test passes and record
 * the branch number through AddWayNode, so positions that are still ambiguous stay open until
 * later tokens settle them. Then the tree-building rules, named like the WayCalc rules, read those
 * numbers back with GetWayNode in the same order. Where the first pass called Expect they call
 * Get, and they assemble the SQL object tree from the consumed tokens. Each helper borrows scratch
 * lists from Helpers.WayPointListCache and returns them in a finally block, and each public Parse
 * override pairs one WayCalc start rule with its tree-building twin.
 */
using System;

namespace Stimulsoft.Database
{
	/// <summary>
	/// Uses members from BaseParser that it does not declare itself: the sp value handed to every
	/// tree node, the last consumed token t, the fStrictLogicalExpressions switch, and the way-node
	/// and lookahead calls. The methods fall into the numbered helpers, the public WayCalc rules
	/// that call them, the tree-building rules, and the Parse overrides at the end.
	/// </summary>
	internal class SQL92Parser : BaseParser {
		/// <summary>
		/// Passes the scanner and syntax provider straight to BaseParser; this class declares no
		/// fields, so all parser state lives in the base.
		/// </summary>
		public SQL92Parser(BaseScanner AScanner, BaseSyntaxProvider ASyntaxProvider) : base(AScanner, ASyntaxProvider) {
		}

		/// <summary>
		/// Optional token 237 after the whole statement, read back by SQL92. Like every Opt helper
		/// here, it forks the incoming positions. pp keeps a copy marked with node 0, the part
		/// skipped. If the lookahead is 237, ends is marked with node 1 and consumes the part. Both
		/// sets are then merged, so the skipped and consuming paths both go on. An empty ends means
		/// there is no live path, so the helper returns without recording anything.
		/// </summary>
		protected void Opt1(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				// The skip path is marked without any lookahead test, so the statement may end
				// with or without token 237.
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 237 })) {
					AddWayNode(ends, 1);
					Expect(ends, 237);
				}
				// AddFrom merges rather than replaces, which keeps the skipped path beside the
				// consuming one for the caller to continue.
				ends.AddFrom(pp);
			} finally {
				// Returning the scratch list in finally keeps the cache balanced even when Expect
				// or a nested rule throws; pp must not be used after this call.
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional orderByClause after the query expression of a top-level statement. The
		/// lookahead 160 is the first token orderByClauseWayCalc expects. On node 1,
		/// selectStatement builds stmt.OrderBy.
		/// </summary>
		protected void Opt2(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 160 })) {
					AddWayNode(ends, 1);
					orderByClauseWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Zero or more further query parts, each introduced by one of Alt1's connector tokens. pp
		/// starts as the exit set, marked 0. Each pass that sees 124, 216 or 89 marks node 1, then
		/// parses the connector, Opt3 and another subQueryExpression. It adds the positions it
		/// reaches back to pp, again marked 0, so every iteration count remains a possible exit.
		/// queryExpression mirrors this with its while loop on GetWayNode().Data == 1.
		/// </summary>
		protected void Iter1(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 124, 216, 89 })) {
						AddWayNode(ends, 1);
						Alt1(ends);
						Opt3(ends);
						subQueryExpressionWayCalc(ends);
						// Each finished pass becomes another candidate exit tagged 0 in pp, while
						// the same positions stay in ends to try one more part.
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				// The loop only stops once ends is empty, so it relies on the lookahead check or
				// the body dropping positions. pp, which holds the exit after every iteration
				// count, becomes the result.
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Chooses the connector between query parts: branch 0 for token 216, 1 for 89, 2 for 124.
		/// Every Alt helper works the same way. It moves the incoming positions into q, restarts
		/// ends from a copy of q for each branch whose lookahead passes, marks the branch number,
		/// parses the branch, and gathers the outcome in pp, which finally replaces ends.
		/// queryExpression calls Get in all three cases and keeps t.val as UnionOperator, so the
		/// stored text comes from the token, not from the branch number.
		/// </summary>
		protected void Alt1(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				// q owns the incoming positions from here on; ends is reused as the working list
				// for each branch in turn.
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 216 })) {
						AddWayNode(ends, 0);
						Expect(ends, 216);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 89 })) {
						AddWayNode(ends, 1);
						Expect(ends, 89);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 124 })) {
						AddWayNode(ends, 2);
						Expect(ends, 124);
						pp.AddFrom(ends);
					}
					// Positions that matched no branch are not carried over, so an empty ends on
					// return means no alternative fitted at any live position.
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional token 18 between the connector and the next query part; on node 1
		/// queryExpression sets All on that part. Unlike Opt1, the skip path is marked only when
		/// the next token is 188 or 238, the two tokens that open Alt3. Skipping is therefore
		/// recorded only where a query part can follow directly.
		/// </summary>
		protected void Opt3(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				// The lookahead test here runs on pp, the skip copy, and leaves ends untouched for
				// the consuming branch below.
				if (CheckLAToken(pp, new int[] { 188, 238 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 18 })) {
					AddWayNode(ends, 1);
					Expect(ends, 18);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Further order-by items, each after token 9. orderByClause reads one node per pass and
		/// calls Get for the separator before orderByItem.
		/// </summary>
		protected void Iter2(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 9 })) {
						AddWayNode(ends, 1);
						Expect(ends, 9);
						orderByItemWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Same shape as Opt2, but reached from subSelectStatementWayCalc; subSelectStatement reads
		/// its node to fill stmt.OrderBy.
		/// </summary>
		protected void Opt4(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 160 })) {
					AddWayNode(ends, 1);
					orderByClauseWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional sort direction after an order-by item; tokens 25 and 76 enter Alt2. If the part
		/// is skipped, or Alt2 takes branch 0, orderByItem leaves Sort as the SQLOrderByItem
		/// constructor set it. Only branch 1 sets SQLOrderByOrders.Desc.
		/// </summary>
		protected void Opt5(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 25, 76 })) {
					AddWayNode(ends, 1);
					Alt2(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Branch 0 consumes token 25 and branch 1 token 76. The two lookahead sets are disjoint,
		/// so at most one branch fits a given position.
		/// </summary>
		protected void Alt2(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 25 })) {
						AddWayNode(ends, 0);
						Expect(ends, 25);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 76 })) {
						AddWayNode(ends, 1);
						Expect(ends, 76);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// The two forms of a query part. Branch 0 is a querySpecification, which starts with 188.
		/// Branch 1 is a whole queryExpression between 238 and 239, recursing back into
		/// queryExpressionWayCalc. subQueryExpression builds an SQLSubQuerySelectExpression for
		/// branch 0 and a nested SQLSubQueryExpressions for branch 1.
		/// </summary>
		protected void Alt3(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 188 })) {
						AddWayNode(ends, 0);
						querySpecificationWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 238 })) {
						AddWayNode(ends, 1);
						Expect(ends, 238);
						queryExpressionWayCalc(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional fromClause, entered on token 103. Opt6 to Opt9 run in this fixed order from
		/// querySpecificationWayCalc, and querySpecification reads their four nodes in the same
		/// order to fill From, Where, GroupBy and Having.
		/// </summary>
		protected void Opt6(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 103 })) {
					AddWayNode(ends, 1);
					fromClauseWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional token 231 followed by a logical expression; querySpecification calls Get for
		/// the token and stores the expression in Where.
		/// </summary>
		protected void Opt7(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 231 })) {
					AddWayNode(ends, 1);
					Expect(ends, 231);
					expressionLogicalWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional groupByList, entered on 110, the first token groupByListWayCalc expects;
		/// querySpecification stores the result in GroupBy.
		/// </summary>
		protected void Opt8(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 110 })) {
					AddWayNode(ends, 1);
					groupByListWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional token 111 followed by a logical expression; querySpecification stores it in
		/// Having.
		/// </summary>
		protected void Opt9(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 111 })) {
					AddWayNode(ends, 1);
					Expect(ends, 111);
					expressionLogicalWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Select mode after token 188. Branch 0 has no lookahead test and consumes nothing, so the
		/// default mode stays a candidate whatever comes next. Branches 1 (token 18) and 2 (token
		/// 81) are added beside it when their token is next. selectClause maps 0, 1 and 2 to
		/// SQLSubQuerySelectModeDefault, ...All and ...Distinct.
		/// </summary>
		protected void Alt4(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					// No CheckLAToken guards this branch: the default-mode path survives even when
					// token 18 or 81 follows and is tried in parallel with them.
					AddWayNode(ends, 0);
					pp.AddFrom(ends);
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 18 })) {
						AddWayNode(ends, 1);
						Expect(ends, 18);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 81 })) {
						AddWayNode(ends, 2);
						Expect(ends, 81);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// The table source after the from token is optional. The 11-token set is exactly the union
		/// of the three opening sets in Alt8. When node 0 is read, fromClause returns an
		/// SQLFromClause with no items.
		/// </summary>
		protected void Opt10(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 11, 4, 96, 12, 5, 200, 238, 13, 14, 215, 10 })) {
					AddWayNode(ends, 1);
					tableSourceWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Further operands of expressionLogical, each after token 159. expressionLogical folds all
		/// of them into one flat SQLExpressionOr.
		/// </summary>
		protected void Iter3(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 159 })) {
						AddWayNode(ends, 1);
						Expect(ends, 159);
						expressionAndWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Further group-by expressions after token 9; groupByList adds each one to the same
		/// SQLGroupByList.
		/// </summary>
		protected void Iter4(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 9 })) {
						AddWayNode(ends, 1);
						Expect(ends, 9);
						expressionWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// The whole select list is optional. The 29-token set is the union of Alt5's four opening
		/// sets, so a select clause followed by none of them records node 0, and selectList returns
		/// an empty SQLSelectItems.
		/// </summary>
		protected void Opt11(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 200, 96, 190, 250, 3, 248, 13, 240, 63, 5, 6, 1, 38, 249, 11, 64, 243, 150, 4, 7, 10, 238, 12, 37, 215, 201, 14, 2, 244 })) {
					AddWayNode(ends, 1);
					selectItemWayCalc(ends);
					Iter5(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Further select items after token 9; each pass runs the full Alt5 choice again through
		/// selectItemWayCalc.
		/// </summary>
		protected void Iter5(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 9 })) {
						AddWayNode(ends, 1);
						Expect(ends, 9);
						selectItemWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Four select-item forms, which selectItem maps in order. Branch 0, token 240 alone, gives
		/// SQLSelectItemAllColumns. Branch 1 is an alias, token 241 and an expression. Branch 2 is
		/// a dbObject closed by token 242 and gives SQLSelectItemAllTableColumns. Branch 3 is an
		/// expression with an optional alias. An identifier token opens branches 1, 2 and 3 at
		/// once, so all three paths are followed and the token after the name decides which
		/// continues.
		/// </summary>
		protected void Alt5(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 240 })) {
						AddWayNode(ends, 0);
						Expect(ends, 240);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 7, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 1);
						aliasExpressionWayCalc(ends);
						Expect(ends, 241);
						expressionWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 2);
						dbObjectWayCalc(ends);
						Expect(ends, 242);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 248, 7, 63, 5, 6, 190, 38, 249, 11, 64, 243, 250, 4, 10, 238, 12, 37, 150, 201, 1, 2, 244 })) {
						AddWayNode(ends, 3);
						expressionWayCalc(ends);
						Opt12(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional alias after a select expression. The lookahead is the alias start set plus
		/// token 24, the token Alt6 branch 0 consumes. selectItem reads this node, then Alt6's node
		/// inside aliasExpression.
		/// </summary>
		protected void Opt12(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 11, 4, 7, 96, 12, 5, 13, 14, 215, 24, 10 })) {
					AddWayNode(ends, 1);
					Alt6(ends);
					aliasExpressionWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Branch 0 consumes token 24 before the alias and yields SQLAliasExpressionAsAlias; branch
		/// 1 consumes nothing and yields SQLAliasExpressionAlias. Branch 1's lookahead equals
		/// Alt7's two opening sets, so it only fits where an alias can begin straight away.
		/// </summary>
		protected void Alt6(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 24 })) {
						AddWayNode(ends, 0);
						Expect(ends, 24);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 7, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 1);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// An alias is either an identifier (branch 0) or a string literal on token 7 (branch 1).
		/// aliasExpression stores an AstTokenIdentifier or an AstTokenString in the same Alias
		/// field.
		/// </summary>
		protected void Alt7(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 0);
						identifierWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 7 })) {
						AddWayNode(ends, 1);
						stringLiteralWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// First of three nested optional qualifiers in a dbObject name. Each level is an
		/// identifier followed by token 8, with Opt14 and Opt15 inside, so dbObjectWayCalc accepts
		/// one to four identifiers. Skip and take test the same set, so both paths survive the
		/// first identifier and the Expect on token 8 is left to tell them apart.
		/// </summary>
		protected void Opt13(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(ends, 1);
					Opt14(ends);
					identifierWayCalc(ends);
					Expect(ends, 8);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Second qualifier level inside Opt13; dbObject reads its node only after Opt13 recorded
		/// 1.
		/// </summary>
		protected void Opt14(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(ends, 1);
					Opt15(ends);
					identifierWayCalc(ends);
					Expect(ends, 8);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Innermost qualifier level; there is no Opt below it, which caps the name at four parts.
		/// </summary>
		protected void Opt15(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(ends, 1);
					identifierWayCalc(ends);
					Expect(ends, 8);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Zero or more joins after the first table source. The seven-token set is the union of
		/// Alt10's opening sets, and tableSource adds each joined source to the same SQLFromItem.
		/// </summary>
		protected void Iter6(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 104, 9, 59, 129, 181, 134, 118 })) {
						AddWayNode(ends, 1);
						joinedTableWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Three forms of a single table source. Branch 0 opens with 238 and continues in Alt9.
		/// Branch 1 is an SQLfunction with an optional alias. Branch 2 is a dbObject with an
		/// optional alias. Branches 1 and 2 share every identifier token, so both are followed;
		/// Alt16 branch 0 only continues where token 238 comes after the name.
		/// </summary>
		protected void Alt8(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 238 })) {
						AddWayNode(ends, 0);
						Expect(ends, 238);
						Alt9(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 200, 10 })) {
						AddWayNode(ends, 1);
						SQLfunctionWayCalc(ends);
						Opt16(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 2);
						dbObjectWayCalc(ends);
						Opt17(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Content after the opening 238 of a table source. Branch 0 is a whole tableSource closed
		/// by 239, with no alias. Branch 1 is a subSelectStatement closed by 239 and followed by a
		/// required aliasObject. Both lookahead sets contain 238, so a nested opening token keeps
		/// both paths alive.
		/// </summary>
		protected void Alt9(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 11, 4, 96, 12, 5, 200, 238, 13, 14, 215, 10 })) {
						AddWayNode(ends, 0);
						tableSourceWayCalc(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 188, 238 })) {
						AddWayNode(ends, 1);
						subSelectStatementWayCalc(ends);
						Expect(ends, 239);
						aliasObjectWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional alias after a function source; the lookahead is the identifier set plus token
		/// 24, which Alt15 branch 0 consumes.
		/// </summary>
		protected void Opt16(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 11, 4, 96, 12, 5, 13, 14, 215, 24, 10 })) {
					AddWayNode(ends, 1);
					aliasObjectWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional alias after a dbObject source, with the same shape and lookahead as Opt16;
		/// subTableSource reads it in its case 2.
		/// </summary>
		protected void Opt17(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 11, 4, 96, 12, 5, 13, 14, 215, 24, 10 })) {
					AddWayNode(ends, 1);
					aliasObjectWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Three ways to join the next source. Branch 0 is token 9 and a source, for which
		/// joinedTable sets JoinKind to null. Branch 1 is tokens 59 and 129 and a source, giving
		/// SQLJoinKindCross. Branch 2 is an optional join kind, token 129, the joined side, token
		/// 155 and a logical expression, which joinedTable stores in JoinOn.
		/// </summary>
		protected void Alt10(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 9 })) {
						AddWayNode(ends, 0);
						Expect(ends, 9);
						subTableSourceWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 59 })) {
						AddWayNode(ends, 1);
						Expect(ends, 59);
						Expect(ends, 129);
						subTableSourceWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 104, 129, 181, 134, 118 })) {
						AddWayNode(ends, 2);
						Alt11(ends);
						Expect(ends, 129);
						Alt14(ends);
						Expect(ends, 155);
						expressionLogicalWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Join-kind prefix before token 129. Branch 0 parses an explicit kind through Alt12.
		/// Branch 1 consumes nothing and fits only when 129 is already next; joinedTable then uses
		/// SQLJoinKindInner.
		/// </summary>
		protected void Alt11(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 104, 181, 134, 118 })) {
						AddWayNode(ends, 0);
						Alt12(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 129 })) {
						AddWayNode(ends, 1);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Branch 0 is token 118 alone and gives SQLJoinKindInner. Branch 1 picks Left, Right or
		/// Full through Alt13 and may add Opt18.
		/// </summary>
		protected void Alt12(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 118 })) {
						AddWayNode(ends, 0);
						Expect(ends, 118);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 104, 181, 134 })) {
						AddWayNode(ends, 1);
						Alt13(ends);
						Opt18(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Branches 0, 1 and 2 consume 134, 181 and 104; joinedTable maps them to SQLJoinKindLeft,
		/// SQLJoinKindRight and SQLJoinKindFull.
		/// </summary>
		protected void Alt13(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 134 })) {
						AddWayNode(ends, 0);
						Expect(ends, 134);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 181 })) {
						AddWayNode(ends, 1);
						Expect(ends, 181);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 104 })) {
						AddWayNode(ends, 2);
						Expect(ends, 104);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional token 161 after Alt13; the skip is recorded only when 129 follows. On node 1,
		/// joinedTable casts the kind to SQLJoinKindOuter and sets Outer.
		/// </summary>
		protected void Opt18(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 129 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 161 })) {
					AddWayNode(ends, 1);
					Expect(ends, 161);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// The joined side after token 129. Branch 0 is one subTableSource; branch 1 is
		/// tableSourceInner, a source that carries at least one join of its own. Both test the same
		/// 11 tokens, so both paths are always followed together.
		/// </summary>
		protected void Alt14(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 11, 4, 96, 12, 5, 200, 238, 13, 14, 215, 10 })) {
						AddWayNode(ends, 0);
						subTableSourceWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 11, 4, 96, 12, 5, 200, 238, 13, 14, 215, 10 })) {
						AddWayNode(ends, 1);
						tableSourceInnerWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Mirrors Alt6 for table aliases: branch 0 consumes 24 and yields SQLAliasObjectAsAlias,
		/// and branch 1 consumes nothing and yields SQLAliasObjectAlias. aliasObjectWayCalc then
		/// requires the identifier itself.
		/// </summary>
		protected void Alt15(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 24 })) {
						AddWayNode(ends, 0);
						Expect(ends, 24);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 1);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Two function-call forms. Branch 0 is a dbObject name, 238, optional arguments and 239,
		/// which SQLfunction builds as SQLFunction. Branch 1 is token 200 then 238, two expressions
		/// separated by 103, an optional third after 100, and 239, which becomes
		/// SQLFunctionSubString with two or three parameters.
		/// </summary>
		protected void Alt16(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 0);
						dbObjectWayCalc(ends);
						Expect(ends, 238);
						Opt19(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200 })) {
						AddWayNode(ends, 1);
						Expect(ends, 200);
						Expect(ends, 238);
						expressionWayCalc(ends);
						Expect(ends, 103);
						expressionWayCalc(ends);
						Opt20(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional argument list. The skip path is marked only when 239 follows, so an empty call
		/// must close straight away.
		/// </summary>
		protected void Opt19(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 239 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 248, 7, 63, 5, 6, 190, 38, 249, 11, 64, 243, 250, 4, 10, 238, 12, 37, 150, 201, 1, 2, 244 })) {
					AddWayNode(ends, 1);
					expressionWayCalc(ends);
					Iter7(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// More arguments after token 9. As in Opt19, the initial exit is marked only when 239
		/// follows; each completed pass adds another exit through ListAddWithWayNode.
		/// </summary>
		protected void Iter7(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 239 })) {
					AddWayNode(pp, 0);
				}
				do {
					if (CheckLAToken(ends, new int[] { 9 })) {
						AddWayNode(ends, 1);
						Expect(ends, 9);
						expressionWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional third operand of Alt16 branch 1, after token 100; SQLfunction adds it as the
		/// third parameter.
		/// </summary>
		protected void Opt20(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 100 })) {
					AddWayNode(ends, 1);
					Expect(ends, 100);
					expressionWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Further joins inside tableSourceInner after the one it requires, using the same
		/// seven-token set as Iter6.
		/// </summary>
		protected void Iter8(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 104, 9, 59, 129, 181, 134, 118 })) {
						AddWayNode(ends, 1);
						joinedTableWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Identifier forms. Branch 0 is token 4, kept as written. Branch 1 is token 5, whose first
		/// and last characters identifier strips. Branch 2 is one of seven tokens taken through
		/// keywordAsIdentifier. Several of those seven also open other constructs, such as the
		/// aggregate branch of Alt31, so both paths are followed there.
		/// </summary>
		protected void Alt17(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 4 })) {
						AddWayNode(ends, 0);
						Expect(ends, 4);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 5 })) {
						AddWayNode(ends, 1);
						Expect(ends, 5);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 11, 10, 14, 13, 96, 215, 12 })) {
						AddWayNode(ends, 2);
						keywordAsIdentifierWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Further expressions of an expressionList after token 9; expressionList adds each one to
		/// the same SQLExpressionList.
		/// </summary>
		protected void Iter9(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 9 })) {
						AddWayNode(ends, 1);
						Expect(ends, 9);
						expressionWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Further expressionNot operands after token 21. expressionAnd folds them into one flat
		/// SQLExpressionAnd.
		/// </summary>
		protected void Iter10(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 21 })) {
						AddWayNode(ends, 1);
						Expect(ends, 21);
						expressionNotWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Branch 0 is token 149 and another expressionNot, recursing for repeated prefixes. Branch
		/// 1 is a logical term. Token 149 is also in branch 1's set, because Alt20 can omit the
		/// left operand and Alt21 has predicates that begin with 149, so on 149 both paths are
		/// followed.
		/// </summary>
		protected void Alt18(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 149 })) {
						AddWayNode(ends, 0);
						Expect(ends, 149);
						expressionNotWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 253, 10, 238, 136, 64, 200, 241, 249, 93, 12, 257, 244, 2, 14, 1, 258, 149, 250, 30, 11, 243, 248, 254, 201, 255, 215, 5, 96, 127, 6, 150, 37, 190, 63, 13, 4, 3, 252, 38, 115, 256, 7, 251 })) {
						AddWayNode(ends, 1);
						expressionLogicalTermWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Three logical-term forms, which expressionLogicalTerm maps in order. Branch 0 is a
		/// logical expression between 238 and 239, wrapped in SQLExpressionBrackets. Branch 1 is a
		/// left operand plus a predicate. Branch 2 is token 93 and a sub-select between 238 and
		/// 239, giving SQLExpressionExists. Branches 0 and 1 both open with 238, because an
		/// expression may itself start with a bracketed expression.
		/// </summary>
		protected void Alt19(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 238 })) {
						AddWayNode(ends, 0);
						Expect(ends, 238);
						expressionLogicalWayCalc(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					// This set is the union of Alt20's two branch sets; only Alt20's first branch
					// is switched off in strict mode.
					if (CheckLAToken(ends, new int[] { 253, 10, 190, 136, 64, 200, 241, 249, 12, 257, 244, 2, 14, 1, 258, 149, 250, 30, 11, 243, 248, 254, 201, 255, 215, 5, 96, 127, 6, 150, 37, 63, 13, 238, 4, 3, 252, 38, 115, 256, 7, 251 })) {
						AddWayNode(ends, 1);
						Alt20(ends);
						Alt21(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 93 })) {
						AddWayNode(ends, 2);
						Expect(ends, 93);
						Expect(ends, 238);
						subSelectStatementWayCalc(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// The left operand of a predicate. Branch 1 is a normal expression. Branch 0 consumes
		/// nothing, fits only when a predicate token is already next, and makes
		/// expressionLogicalTerm use a null left operand.
		/// </summary>
		protected void Alt20(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					// With fStrictLogicalExpressions set, this branch is never tried, so every
					// predicate must begin with an expression.
					if (!fStrictLogicalExpressions && CheckLAToken(ends, new int[] { 255, 253, 136, 252, 241, 149, 127, 257, 30, 256, 258, 251, 115, 254 })) {
						AddWayNode(ends, 0);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 248, 7, 63, 5, 6, 190, 38, 249, 11, 64, 243, 250, 4, 10, 238, 12, 37, 150, 201, 1, 2, 244 })) {
						AddWayNode(ends, 1);
						expressionWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Six predicate forms after the left operand, matching cases 0–5 of
		/// expressionLogicalTerm's second switch. They are: a non-strict comparison with Alt22's
		/// constants, a comparison operator with a value or set, a null test, a like test, a
		/// between test, and an in test.
		/// </summary>
		protected void Alt21(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					// Token 241 is also in branch 1's comparison set, so when non-strict mode lets
					// this branch run, both paths are followed past it.
					if (!fStrictLogicalExpressions && CheckLAToken(ends, new int[] { 241 })) {
						AddWayNode(ends, 0);
						Expect(ends, 241);
						Alt22(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 255, 253, 252, 241, 257, 256, 258, 251, 254 })) {
						AddWayNode(ends, 1);
						comparisonOperatorWayCalc(ends);
						Alt23(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 127 })) {
						AddWayNode(ends, 2);
						Expect(ends, 127);
						Opt21(ends);
						Expect(ends, 150);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					// Branches 3, 4 and 5 each open with their own token or with 149 through
					// Opt22, Opt24 or Opt25. When 149 comes first, all three paths are live until
					// the next token.
					if (CheckLAToken(ends, new int[] { 136, 149 })) {
						AddWayNode(ends, 3);
						Opt22(ends);
						Expect(ends, 136);
						expressionWayCalc(ends);
						Opt23(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 30, 149 })) {
						AddWayNode(ends, 4);
						Opt24(ends);
						Expect(ends, 30);
						expressionWayCalc(ends);
						Expect(ends, 21);
						expressionWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 149, 115 })) {
						AddWayNode(ends, 5);
						Opt25(ends);
						Expect(ends, 115);
						Expect(ends, 238);
						Alt24(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Branch 0 consumes 215 and branch 1 consumes 96. expressionLogicalTerm adds the fixed
		/// keyword "True" or "False" to an SQLExpressionConstant and compares the left side with it
		/// under an "=" operator.
		/// </summary>
		protected void Alt22(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 215 })) {
						AddWayNode(ends, 0);
						Expect(ends, 215);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 96 })) {
						AddWayNode(ends, 1);
						Expect(ends, 96);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Right side of a comparison: branch 0 is a plain expression, and branch 1 is a quantified
		/// sub-select through expressionCompWithSet, entered on 194, 22 or 18.
		/// </summary>
		protected void Alt23(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 248, 7, 63, 5, 6, 190, 38, 249, 11, 64, 243, 250, 4, 10, 238, 12, 37, 150, 201, 1, 2, 244 })) {
						AddWayNode(ends, 0);
						expressionWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 194, 22, 18 })) {
						AddWayNode(ends, 1);
						expressionCompWithSetWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional 149 inside the null test; the skip path is recorded only when 150 follows. On
		/// node 1, expressionLogicalTerm sets HaveNot.
		/// </summary>
		protected void Opt21(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 150 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 149 })) {
					AddWayNode(ends, 1);
					Expect(ends, 149);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional 149 before token 136; the skip path is recorded only when 136 follows, and node
		/// 1 sets HaveNot on the like expression.
		/// </summary>
		protected void Opt22(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 136 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 149 })) {
					AddWayNode(ends, 1);
					Expect(ends, 149);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional token 88 and an expression after the like pattern; expressionLogicalTerm stores
		/// it in Escape.
		/// </summary>
		protected void Opt23(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 88 })) {
					AddWayNode(ends, 1);
					Expect(ends, 88);
					expressionWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional 149 before the between token 30. It works like Opt22, and node 1 sets HaveNot
		/// on the SQLExpressionBetween.
		/// </summary>
		protected void Opt24(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 30 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 149 })) {
					AddWayNode(ends, 1);
					Expect(ends, 149);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional 149 before the in token 115. It works like Opt22, and node 1 sets notFlag,
		/// which is copied to HaveNot.
		/// </summary>
		protected void Opt25(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 115 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 149 })) {
					AddWayNode(ends, 1);
					Expect(ends, 149);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Content of the in list between 238 and 239. Branch 0 is a sub-select and branch 1 an
		/// expressionList; 238 is in both sets, so both are followed. The results are
		/// SQLExpressionInSubQuery and SQLExpressionInSet.
		/// </summary>
		protected void Alt24(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 188, 238 })) {
						AddWayNode(ends, 0);
						subSelectStatementWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 248, 7, 63, 5, 6, 190, 38, 249, 11, 64, 243, 250, 4, 10, 238, 12, 37, 150, 201, 1, 2, 244 })) {
						AddWayNode(ends, 1);
						expressionListWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Nine comparison tokens, one per branch. comparisonOperator builds the SQLOperator from
		/// t.val, so only the count of cases, nine, has to match between the two passes.
		/// </summary>
		protected void Alt25(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 241 })) {
						AddWayNode(ends, 0);
						Expect(ends, 241);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 251 })) {
						AddWayNode(ends, 1);
						Expect(ends, 251);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 252 })) {
						AddWayNode(ends, 2);
						Expect(ends, 252);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 253 })) {
						AddWayNode(ends, 3);
						Expect(ends, 253);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 254 })) {
						AddWayNode(ends, 4);
						Expect(ends, 254);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 255 })) {
						AddWayNode(ends, 5);
						Expect(ends, 255);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 256 })) {
						AddWayNode(ends, 6);
						Expect(ends, 256);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 257 })) {
						AddWayNode(ends, 7);
						Expect(ends, 257);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 258 })) {
						AddWayNode(ends, 8);
						Expect(ends, 258);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Set quantifier before a sub-select: branches 0, 1 and 2 consume 18, 194 and 22, and
		/// expressionCompWithSet maps them to SQLCompareWithSet.All, Some and Any.
		/// </summary>
		protected void Alt26(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 18 })) {
						AddWayNode(ends, 0);
						Expect(ends, 18);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 194 })) {
						AddWayNode(ends, 1);
						Expect(ends, 194);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 22 })) {
						AddWayNode(ends, 2);
						Expect(ends, 22);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Additive chain: each pass takes one of 245, 243 or 244 through Alt27 and then another
		/// expressionFactor. expressionAdd turns the chain into left-nested binary nodes.
		/// </summary>
		protected void Iter11(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 245, 243, 244 })) {
						AddWayNode(ends, 1);
						Alt27(ends);
						expressionFactorWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Three operator tokens; expressionAdd only calls Get and reads t.val, so the branch
		/// number decides nothing beyond which token is consumed.
		/// </summary>
		protected void Alt27(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 243 })) {
						AddWayNode(ends, 0);
						Expect(ends, 243);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 244 })) {
						AddWayNode(ends, 1);
						Expect(ends, 244);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 245 })) {
						AddWayNode(ends, 2);
						Expect(ends, 245);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Multiplicative chain on 247, 240 or 246, built the same way as Iter11 but one precedence
		/// level lower, over expressionUnary.
		/// </summary>
		protected void Iter12(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				do {
					if (CheckLAToken(ends, new int[] { 247, 240, 246 })) {
						AddWayNode(ends, 1);
						Alt28(ends);
						expressionUnaryWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Three operator tokens read back by expressionFactor, which keeps the token text as the
		/// operator.
		/// </summary>
		protected void Alt28(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 240 })) {
						AddWayNode(ends, 0);
						Expect(ends, 240);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 246 })) {
						AddWayNode(ends, 1);
						Expect(ends, 246);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 247 })) {
						AddWayNode(ends, 2);
						Expect(ends, 247);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Branch 0 is a prefix token from Alt30 and another expressionUnary, recursing. Branch 1
		/// is a term. The two lookahead sets are disjoint, so exactly one branch can fit a given
		/// position.
		/// </summary>
		protected void Alt29(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 243, 244, 248 })) {
						AddWayNode(ends, 0);
						Alt30(ends);
						expressionUnaryWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 2, 7, 63, 5, 6, 190, 38, 249, 11, 64, 250, 4, 10, 238, 12, 37, 150, 201, 1 })) {
						AddWayNode(ends, 1);
						expressionTermWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// The three prefix tokens; expressionUnary stores t.val in SQLExpressionOperatorPrefix.
		/// </summary>
		protected void Alt30(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 244 })) {
						AddWayNode(ends, 0);
						Expect(ends, 244);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 243 })) {
						AddWayNode(ends, 1);
						Expect(ends, 243);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 248 })) {
						AddWayNode(ends, 2);
						Expect(ends, 248);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Ten term forms, which expressionTerm maps in order: bracketed expression, constant,
		/// column, aggregate, function, bracketed sub-select, case, cast, a 249 parameter and a 250
		/// parameter. Several sets overlap, such as identifiers in branches 2, 3 and 4, so more
		/// than one path can be live after a single token.
		/// </summary>
		protected void Alt31(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 238 })) {
						AddWayNode(ends, 0);
						Expect(ends, 238);
						expressionWayCalc(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 2, 7, 3, 201, 190, 1, 6, 63, 150, 64 })) {
						AddWayNode(ends, 1);
						constantWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 2);
						dbColumnWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 11, 10, 14, 13, 12 })) {
						AddWayNode(ends, 3);
						SQLAggregateFunctionWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					// The excluded set is exactly the set that opens branch 3, so on those five
					// tokens the function branch is not tried, while other identifier tokens still
					// reach it.
					if (CheckLANotToken(ends, new int[] { 10, 11, 12, 13, 14 }) && CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 200, 10 })) {
						AddWayNode(ends, 4);
						SQLfunctionWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					// Branch 5 opens with 238 just like branch 0, so a bracketed expression and a
					// bracketed sub-select are followed side by side.
					if (CheckLAToken(ends, new int[] { 238 })) {
						AddWayNode(ends, 5);
						Expect(ends, 238);
						subSelectStatementWayCalc(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 37 })) {
						AddWayNode(ends, 6);
						caseFunctionWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 38 })) {
						AddWayNode(ends, 7);
						castFunctionWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 249 })) {
						AddWayNode(ends, 8);
						Expect(ends, 249);
						Opt26(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 250 })) {
						AddWayNode(ends, 9);
						Expect(ends, 250);
						Alt32(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional token 1 after 249. On node 1, expressionTerm names the parameter with an
		/// AstTokenNumber holding that token's text.
		/// </summary>
		protected void Opt26(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 1 })) {
					AddWayNode(ends, 1);
					Expect(ends, 1);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// After token 250, a parameter name is either an identifier (branch 0) or token 1 (branch
		/// 1), stored as AstTokenIdentifier or AstTokenNumber.
		/// </summary>
		protected void Alt32(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 0);
						identifierWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 1 })) {
						AddWayNode(ends, 1);
						Expect(ends, 1);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Ten constant forms. In constant, branches 0, 1 and 4 keep the token text as a number,
		/// branch 3 goes through stringLiteral, and branch 5 adds the token text as a string.
		/// Branches 2 and 6 to 9 add a fixed keyword spelling rather than the token's own text.
		/// </summary>
		protected void Alt33(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 1 })) {
						AddWayNode(ends, 0);
						Expect(ends, 1);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 2 })) {
						AddWayNode(ends, 1);
						Expect(ends, 2);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 150 })) {
						AddWayNode(ends, 2);
						Expect(ends, 150);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 7 })) {
						AddWayNode(ends, 3);
						stringLiteralWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 6 })) {
						AddWayNode(ends, 4);
						Expect(ends, 6);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 3 })) {
						AddWayNode(ends, 5);
						Expect(ends, 3);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 63 })) {
						AddWayNode(ends, 6);
						Expect(ends, 63);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 64 })) {
						AddWayNode(ends, 7);
						Expect(ends, 64);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 190 })) {
						AddWayNode(ends, 8);
						Expect(ends, 190);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 201 })) {
						AddWayNode(ends, 9);
						Expect(ends, 201);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// First of four nested optional qualifiers for a column. With Opt28, Opt29 and Opt30
		/// inside, dbColumnWayCalc accepts one to five identifiers, each qualifier ending in token
		/// 8. As in Opt13, skip and take test the same set.
		/// </summary>
		protected void Opt27(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(ends, 1);
					Opt28(ends);
					identifierWayCalc(ends);
					Expect(ends, 8);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Second column-qualifier level; dbColumn reads its node only after Opt27 recorded 1.
		/// </summary>
		protected void Opt28(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(ends, 1);
					Opt29(ends);
					identifierWayCalc(ends);
					Expect(ends, 8);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Third column-qualifier level, nested in Opt28.
		/// </summary>
		protected void Opt29(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(ends, 1);
					Opt30(ends);
					identifierWayCalc(ends);
					Expect(ends, 8);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Innermost column qualifier; nothing nests below it, which caps a column reference at
		/// five parts.
		/// </summary>
		protected void Opt30(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(ends, 1);
					identifierWayCalc(ends);
					Expect(ends, 8);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Aggregate calls. Branch 0 is one of four name tokens, 238, an optional prefix from
		/// Alt36, an expression and 239. Branch 1 is token 14 and 238, then either token 240 or a
		/// prefix and expression, then 239. SQLAggregateFunction takes the function name from t.val
		/// in both branches.
		/// </summary>
		protected void Alt34(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 11, 10, 13, 12 })) {
						AddWayNode(ends, 0);
						Alt35(ends);
						Expect(ends, 238);
						Alt36(ends);
						expressionWayCalc(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14 })) {
						AddWayNode(ends, 1);
						Expect(ends, 14);
						Expect(ends, 238);
						Alt37(ends);
						Expect(ends, 239);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// The four name tokens of Alt34 branch 0. SQLAggregateFunction calls Get in every case and
		/// reads the name from t.val afterwards.
		/// </summary>
		protected void Alt35(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 10 })) {
						AddWayNode(ends, 0);
						Expect(ends, 10);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 12 })) {
						AddWayNode(ends, 1);
						Expect(ends, 12);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 11 })) {
						AddWayNode(ends, 2);
						Expect(ends, 11);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 13 })) {
						AddWayNode(ends, 3);
						Expect(ends, 13);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Parameter prefix. Branch 0 consumes nothing and fits only where an expression starts.
		/// Branch 1 consumes token 18 and leaves Prefix unchanged. Branch 2 consumes token 81 and
		/// sets Prefix to Distinct.
		/// </summary>
		protected void Alt36(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 248, 7, 63, 5, 6, 190, 38, 249, 11, 64, 243, 250, 4, 10, 238, 12, 37, 150, 201, 1, 2, 244 })) {
						AddWayNode(ends, 0);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 18 })) {
						AddWayNode(ends, 1);
						Expect(ends, 18);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 81 })) {
						AddWayNode(ends, 2);
						Expect(ends, 81);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Argument of Alt34 branch 1. Branch 0 is token 240 alone and yields an
		/// SQLExpressionAggregate with no parameter. Branch 1 is a prefix and expression and yields
		/// SQLExpressionAggregate1ParamWPrefix. Branch 1's set is the expression set plus 18 and
		/// 81, which do not include 240.
		/// </summary>
		protected void Alt37(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 240 })) {
						AddWayNode(ends, 0);
						Expect(ends, 240);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 248, 7, 81, 63, 5, 6, 190, 38, 249, 11, 64, 243, 250, 4, 18, 10, 238, 12, 37, 150, 201, 1, 2, 244 })) {
						AddWayNode(ends, 1);
						Alt38(ends);
						expressionWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Same three branches as Alt36, used for Alt37 branch 1 and read back by the inner switch
		/// of SQLAggregateFunction case 1.
		/// </summary>
		protected void Alt38(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 248, 7, 63, 5, 6, 190, 38, 249, 11, 64, 243, 250, 4, 10, 238, 12, 37, 150, 201, 1, 2, 244 })) {
						AddWayNode(ends, 0);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 18 })) {
						AddWayNode(ends, 1);
						Expect(ends, 18);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 81 })) {
						AddWayNode(ends, 2);
						Expect(ends, 81);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Two case forms after token 37. Branch 0 is a value expression followed by 229–204 pairs
		/// whose tests are expressions. Branch 1 has no value and its tests are logical
		/// expressions. caseFunction stores the value in cf.Value only for branch 0.
		/// </summary>
		protected void Alt39(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 200, 96, 215, 14, 13, 3, 248, 7, 63, 5, 6, 190, 38, 249, 11, 64, 243, 250, 4, 10, 238, 12, 37, 150, 201, 1, 2, 244 })) {
						AddWayNode(ends, 0);
						expressionWayCalc(ends);
						Expect(ends, 229);
						expressionWayCalc(ends);
						Expect(ends, 204);
						expressionWayCalc(ends);
						Iter13(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 229 })) {
						AddWayNode(ends, 1);
						Expect(ends, 229);
						expressionLogicalWayCalc(ends);
						Expect(ends, 204);
						expressionWayCalc(ends);
						Iter14(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Further 229 test 204 result pairs of the value form. The exit is marked only when 86 or
		/// 85 follows, the tokens that close the construct or start Opt31.
		/// </summary>
		protected void Iter13(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 86, 85 })) {
					AddWayNode(pp, 0);
				}
				do {
					if (CheckLAToken(ends, new int[] { 229 })) {
						AddWayNode(ends, 1);
						Expect(ends, 229);
						expressionWayCalc(ends);
						Expect(ends, 204);
						expressionWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Further pairs of the searched form with logical tests, with the same exit rule as
		/// Iter13.
		/// </summary>
		protected void Iter14(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 86, 85 })) {
					AddWayNode(pp, 0);
				}
				do {
					if (CheckLAToken(ends, new int[] { 229 })) {
						AddWayNode(ends, 1);
						Expect(ends, 229);
						expressionLogicalWayCalc(ends);
						Expect(ends, 204);
						expressionWayCalc(ends);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional token 85 and an expression before the closing 86; the skip path is recorded
		/// only when 86 follows, and caseFunction stores the expression in ElseExpression.
		/// </summary>
		protected void Opt31(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 86 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 85 })) {
					AddWayNode(ends, 1);
					Expect(ends, 85);
					expressionWayCalc(ends);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Zero or more identifier-and-8 prefixes of a qualified name. Each pass consumes an
		/// identifier and token 8, and qualifiedNameWayCalc adds the final identifier.
		/// </summary>
		protected void Iter15(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
					AddWayNode(pp, 0);
				}
				do {
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 1);
						identifierWayCalc(ends);
						Expect(ends, 8);
						ListAddWithWayNode(pp, ends, 0);
					}
				} while (ends.Count != 0);
				ends.MoveFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Cast target type. Branch 0 is a user type through a qualified name; branch 1 is a
		/// built-in type through Alt41. Their sets are disjoint.
		/// </summary>
		protected void Alt40(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14, 4, 96, 12, 5, 11, 13, 215, 10 })) {
						AddWayNode(ends, 0);
						SQLTypeUserWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 99, 70, 193, 205, 226, 152, 206, 144, 146, 122, 66, 41, 69, 83, 123, 176, 40, 125, 31 })) {
						AddWayNode(ends, 1);
						Alt41(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Five built-in type groups, matching SQLType's cases 0–4: single-keyword numeric types,
		/// character types with optional length, decimal types with optional precision and scale,
		/// time types, and interval types after token 125.
		/// </summary>
		protected void Alt41(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 123, 122, 66, 176, 193, 83 })) {
						AddWayNode(ends, 0);
						Alt42(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 40, 226, 41, 144, 146, 99, 31 })) {
						AddWayNode(ends, 1);
						Alt43(ends);
						Opt36(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 152, 69, 70 })) {
						AddWayNode(ends, 2);
						Alt45(ends);
						Opt37(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 206, 205 })) {
						AddWayNode(ends, 3);
						Alt46(ends);
						Opt39(ends);
						Opt40(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 125 })) {
						AddWayNode(ends, 4);
						Expect(ends, 125);
						Alt47(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Six branches, matching SQLType's inner cases 0–5. Branch 4 consumes 83 and 167, and
		/// SQLType adds the two keywords Double and Precision for it.
		/// </summary>
		protected void Alt42(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 122 })) {
						AddWayNode(ends, 0);
						Expect(ends, 122);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 123 })) {
						AddWayNode(ends, 1);
						Expect(ends, 123);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 193 })) {
						AddWayNode(ends, 2);
						Expect(ends, 193);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 176 })) {
						AddWayNode(ends, 3);
						Expect(ends, 176);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 83 })) {
						AddWayNode(ends, 4);
						Expect(ends, 83);
						Expect(ends, 167);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 66 })) {
						AddWayNode(ends, 5);
						Expect(ends, 66);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Character-type forms. Branch 0 is an optional 144 prefix, 40 or 41, then optional 227.
		/// Branch 1 is 226, branch 2 is 146 with optional 227, branch 3 is 31 with optional 227,
		/// and branch 4 is 99. Opt36 applies to every branch.
		/// </summary>
		protected void Alt43(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 40, 41, 144 })) {
						AddWayNode(ends, 0);
						Opt32(ends);
						Alt44(ends);
						Opt33(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 226 })) {
						AddWayNode(ends, 1);
						Expect(ends, 226);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 146 })) {
						AddWayNode(ends, 2);
						Expect(ends, 146);
						Opt34(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 31 })) {
						AddWayNode(ends, 3);
						Expect(ends, 31);
						Opt35(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 99 })) {
						AddWayNode(ends, 4);
						Expect(ends, 99);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional 144 before 40 or 41; the skip is recorded only when 40 or 41 follows, and node
		/// 1 makes SQLType add National and a space.
		/// </summary>
		protected void Opt32(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 40, 41 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 144 })) {
					AddWayNode(ends, 1);
					Expect(ends, 144);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Branch 0, token 40, becomes Char; branch 1, token 41, becomes Character.
		/// </summary>
		protected void Alt44(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 40 })) {
						AddWayNode(ends, 0);
						Expect(ends, 40);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 41 })) {
						AddWayNode(ends, 1);
						Expect(ends, 41);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional 227 after Char or Character; node 1 adds Varying.
		/// </summary>
		protected void Opt33(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 227 })) {
					AddWayNode(ends, 1);
					Expect(ends, 227);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional 227 after 146; node 1 adds Varying after NChar.
		/// </summary>
		protected void Opt34(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 227 })) {
					AddWayNode(ends, 1);
					Expect(ends, 227);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional 227 after 31; node 1 adds Varying after Bit.
		/// </summary>
		protected void Opt35(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 227 })) {
					AddWayNode(ends, 1);
					Expect(ends, 227);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional length: 238, a token 1 and 239. SQLType calls Get twice, so t.val is then the
		/// token 1 text it copies between the "(" and ")" symbols.
		/// </summary>
		protected void Opt36(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 238 })) {
					AddWayNode(ends, 1);
					Expect(ends, 238);
					Expect(ends, 1);
					Expect(ends, 239);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Branches 0, 1 and 2 consume 70, 69 and 152, which SQLType spells Decimal, Dec and
		/// Numeric.
		/// </summary>
		protected void Alt45(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 70 })) {
						AddWayNode(ends, 0);
						Expect(ends, 70);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 69 })) {
						AddWayNode(ends, 1);
						Expect(ends, 69);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 152 })) {
						AddWayNode(ends, 2);
						Expect(ends, 152);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional precision: 238, token 1, an optional scale from Opt38, and 239.
		/// </summary>
		protected void Opt37(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 238 })) {
					AddWayNode(ends, 1);
					Expect(ends, 238);
					Expect(ends, 1);
					Opt38(ends);
					Expect(ends, 239);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional 9 and token 1 for a scale; the skip is recorded only when 239 follows. SQLType
		/// adds "," and the number.
		/// </summary>
		protected void Opt38(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 239 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 9 })) {
					AddWayNode(ends, 1);
					Expect(ends, 9);
					Expect(ends, 1);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Branch 0, token 205, becomes Time; branch 1, token 206, becomes TimeStamp.
		/// </summary>
		protected void Alt46(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 205 })) {
						AddWayNode(ends, 0);
						Expect(ends, 205);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 206 })) {
						AddWayNode(ends, 1);
						Expect(ends, 206);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional precision in brackets after a time type, read back like Opt36.
		/// </summary>
		protected void Opt39(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 238 })) {
					AddWayNode(ends, 1);
					Expect(ends, 238);
					Expect(ends, 1);
					Expect(ends, 239);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional three-token suffix 232, 205, 236; SQLType calls Get three times and adds With,
		/// Time and Zone.
		/// </summary>
		protected void Opt40(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 232 })) {
					AddWayNode(ends, 1);
					Expect(ends, 232);
					Expect(ends, 205);
					Expect(ends, 236);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Interval qualifier. Branch 0 is a start field, token 209 and an end field. Branch 1 is a
		/// single field. Their sets overlap except for 186, so both paths are followed until 209
		/// appears or not.
		/// </summary>
		protected void Alt47(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 112, 140, 142, 235, 67 })) {
						AddWayNode(ends, 0);
						startFieldWayCalc(ends);
						Expect(ends, 209);
						endFieldWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 112, 140, 186, 142, 235, 67 })) {
						AddWayNode(ends, 1);
						singleDatetimeFieldWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional precision after the start field of an interval, consumed by startField.
		/// </summary>
		protected void Opt41(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 238 })) {
					AddWayNode(ends, 1);
					Expect(ends, 238);
					Expect(ends, 1);
					Expect(ends, 239);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// End field of an interval: branch 0 is any of the five Alt50 fields, and branch 1 is
		/// token 186 with optional precision, spelled Second.
		/// </summary>
		protected void Alt48(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 112, 140, 142, 235, 67 })) {
						AddWayNode(ends, 0);
						nonSecondDatetimeFieldWayCalc(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 186 })) {
						AddWayNode(ends, 1);
						Expect(ends, 186);
						Opt42(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional precision after token 186 in an end field, read by endField.
		/// </summary>
		protected void Opt42(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 238 })) {
					AddWayNode(ends, 1);
					Expect(ends, 238);
					Expect(ends, 1);
					Expect(ends, 239);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Single interval field: a non-second field with optional precision, or token 186 with
		/// optional precision and fraction.
		/// </summary>
		protected void Alt49(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 112, 140, 142, 235, 67 })) {
						AddWayNode(ends, 0);
						nonSecondDatetimeFieldWayCalc(ends);
						Opt43(ends);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 186 })) {
						AddWayNode(ends, 1);
						Expect(ends, 186);
						Opt44(ends);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Optional precision after a non-second single field, read back in singleDatetimeField
		/// case 0.
		/// </summary>
		protected void Opt43(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 238 })) {
					AddWayNode(ends, 1);
					Expect(ends, 238);
					Expect(ends, 1);
					Expect(ends, 239);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional bracketed precision after 186, which may carry a second number from Opt45.
		/// </summary>
		protected void Opt44(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				AddWayNode(pp, 0);
				if (CheckLAToken(ends, new int[] { 238 })) {
					AddWayNode(ends, 1);
					Expect(ends, 238);
					Expect(ends, 1);
					Opt45(ends);
					Expect(ends, 239);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Optional 9 and token 1 for a second number; the skip is recorded only when 239 follows.
		/// </summary>
		protected void Opt45(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList pp = Helpers.WayPointListCache.Get();
			try {
				pp.CopyFrom(ends);
				if (CheckLAToken(pp, new int[] { 239 })) {
					AddWayNode(pp, 0);
				}
				if (CheckLAToken(ends, new int[] { 9 })) {
					AddWayNode(ends, 1);
					Expect(ends, 9);
					Expect(ends, 1);
				}
				ends.AddFrom(pp);
			} finally {
				Helpers.WayPointListCache.Put(pp);
			}
		}

		/// <summary>
		/// Five field tokens. nonSecondDatetimeField maps branches 0–4 to the keywords Year, Month,
		/// Day, Hour and Minute.
		/// </summary>
		protected void Alt50(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 235 })) {
						AddWayNode(ends, 0);
						Expect(ends, 235);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 142 })) {
						AddWayNode(ends, 1);
						Expect(ends, 142);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 67 })) {
						AddWayNode(ends, 2);
						Expect(ends, 67);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 112 })) {
						AddWayNode(ends, 3);
						Expect(ends, 112);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 140 })) {
						AddWayNode(ends, 4);
						Expect(ends, 140);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Seven tokens accepted where an identifier is expected. keywordAsIdentifier only calls
		/// Get, and identifier then uses t.val as the name.
		/// </summary>
		protected void Alt51(WayPointList ends) {
			if (ends.Count == 0)
				return;
			WayPointList q = Helpers.WayPointListCache.Get();
			try {
				q.MoveFrom(ends);
				WayPointList pp = Helpers.WayPointListCache.Get();
				try {
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 10 })) {
						AddWayNode(ends, 0);
						Expect(ends, 10);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 12 })) {
						AddWayNode(ends, 1);
						Expect(ends, 12);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 11 })) {
						AddWayNode(ends, 2);
						Expect(ends, 11);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 13 })) {
						AddWayNode(ends, 3);
						Expect(ends, 13);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 14 })) {
						AddWayNode(ends, 4);
						Expect(ends, 14);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 215 })) {
						AddWayNode(ends, 5);
						Expect(ends, 215);
						pp.AddFrom(ends);
					}
					ends.CopyFrom(q);
					if (CheckLAToken(ends, new int[] { 96 })) {
						AddWayNode(ends, 6);
						Expect(ends, 96);
						pp.AddFrom(ends);
					}
					ends.MoveFrom(pp);
					return;
				} finally {
					Helpers.WayPointListCache.Put(pp);
				}
			} finally {
				Helpers.WayPointListCache.Put(q);
			}
		}

		/// <summary>
		/// Top rule: a select statement and the optional trailing token of Opt1; SQL92 reads back
		/// the same nodes.
		/// </summary>
		public void SQL92WayCalc(WayPointList ends)
		{
			selectStatementWayCalc(ends);
			Opt1(ends);
		}

		/// <summary>
		/// Shared by SQL92WayCalc and ParseSelectWayCalc; differs from subSelectStatementWayCalc
		/// only in which Opt records the order-by choice.
		/// </summary>
		public void selectStatementWayCalc(WayPointList ends)
		{
			queryExpressionWayCalc(ends);
			Opt2(ends);
		}

		/// <summary>
		/// One query part, then any number of connected further parts through Iter1.
		/// </summary>
		public void queryExpressionWayCalc(WayPointList ends)
		{
			subQueryExpressionWayCalc(ends);
			Iter1(ends);
		}

		/// <summary>
		/// Two fixed tokens, 160 and 34, then at least one item. orderByClause consumes them with
		/// two plain Get calls.
		/// </summary>
		public void orderByClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 160);
			Expect(ends, 34);
			orderByItemWayCalc(ends);
			Iter2(ends);
		}

		public void subSelectStatementWayCalc(WayPointList ends)
		{
			queryExpressionWayCalc(ends);
			Opt4(ends);
		}

		public void orderByItemWayCalc(WayPointList ends)
		{
			expressionWayCalc(ends);
			Opt5(ends);
		}

		/// <summary>
		/// An expression is the additive level; precedence comes from the call chain expressionAdd,
		/// expressionFactor, expressionUnary, expressionTerm.
		/// </summary>
		public void expressionWayCalc(WayPointList ends)
		{
			expressionAddWayCalc(ends);
		}

		public void subQueryExpressionWayCalc(WayPointList ends)
		{
			Alt3(ends);
		}

		/// <summary>
		/// Select clause, then the four optional clauses in fixed order; querySpecification reads
		/// the four Opt nodes in that same order.
		/// </summary>
		public void querySpecificationWayCalc(WayPointList ends)
		{
			selectClauseWayCalc(ends);
			Opt6(ends);
			Opt7(ends);
			Opt8(ends);
			Opt9(ends);
		}

		/// <summary>
		/// Token 188 is required here, which is why Alt3 and Alt9 test 188 to enter a query
		/// specification.
		/// </summary>
		public void selectClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 188);
			Alt4(ends);
			selectListWayCalc(ends);
		}

		/// <summary>
		/// Token 103 and an optional table source, so a from clause may be left empty.
		/// </summary>
		public void fromClauseWayCalc(WayPointList ends)
		{
			Expect(ends, 103);
			Opt10(ends);
		}

		/// <summary>
		/// Logical precedence chain: or-level here, then expressionAndWayCalc, expressionNotWayCalc
		/// and expressionLogicalTermWayCalc.
		/// </summary>
		public void expressionLogicalWayCalc(WayPointList ends)
		{
			expressionAndWayCalc(ends);
			Iter3(ends);
		}

		/// <summary>
		/// Two fixed tokens, 110 and 34, then a comma-separated expression list through Iter4.
		/// </summary>
		public void groupByListWayCalc(WayPointList ends)
		{
			Expect(ends, 110);
			Expect(ends, 34);
			expressionWayCalc(ends);
			Iter4(ends);
		}

		public void selectListWayCalc(WayPointList ends)
		{
			Opt11(ends);
		}

		public void selectItemWayCalc(WayPointList ends)
		{
			Alt5(ends);
		}

		public void aliasExpressionWayCalc(WayPointList ends)
		{
			Alt7(ends);
		}

		/// <summary>
		/// Up to three optional qualifiers, then the final identifier, which is always required.
		/// </summary>
		public void dbObjectWayCalc(WayPointList ends)
		{
			Opt13(ends);
			identifierWayCalc(ends);
		}

		/// <summary>
		/// One source, then any number of joins; tableSource adds them all to one flat list.
		/// </summary>
		public void tableSourceWayCalc(WayPointList ends)
		{
			subTableSourceWayCalc(ends);
			Iter6(ends);
		}

		public void subTableSourceWayCalc(WayPointList ends)
		{
			Alt8(ends);
		}

		public void joinedTableWayCalc(WayPointList ends)
		{
			Alt10(ends);
		}

		/// <summary>
		/// The alias token choice, then a required identifier.
		/// </summary>
		public void aliasObjectWayCalc(WayPointList ends)
		{
			Alt15(ends);
			identifierWayCalc(ends);
		}

		public void SQLfunctionWayCalc(WayPointList ends)
		{
			Alt16(ends);
		}

		/// <summary>
		/// Unlike tableSourceWayCalc, one join is required before Iter8, so this form always
		/// carries at least one join.
		/// </summary>
		public void tableSourceInnerWayCalc(WayPointList ends)
		{
			subTableSourceWayCalc(ends);
			joinedTableWayCalc(ends);
			Iter8(ends);
		}

		public void identifierWayCalc(WayPointList ends)
		{
			Alt17(ends);
		}

		/// <summary>
		/// A string literal is one token 7; stringLiteral keeps its text unchanged.
		/// </summary>
		public void stringLiteralWayCalc(WayPointList ends)
		{
			Expect(ends, 7);
		}

		public void expressionListWayCalc(WayPointList ends)
		{
			expressionWayCalc(ends);
			Iter9(ends);
		}

		public void expressionAndWayCalc(WayPointList ends)
		{
			expressionNotWayCalc(ends);
			Iter10(ends);
		}

		public void expressionNotWayCalc(WayPointList ends)
		{
			Alt18(ends);
		}

		public void expressionLogicalTermWayCalc(WayPointList ends)
		{
			Alt19(ends);
		}

		public void comparisonOperatorWayCalc(WayPointList ends)
		{
			Alt25(ends);
		}

		/// <summary>
		/// Quantifier, then a sub-select between 238 and 239.
		/// </summary>
		public void expressionCompWithSetWayCalc(WayPointList ends)
		{
			Alt26(ends);
			Expect(ends, 238);
			subSelectStatementWayCalc(ends);
			Expect(ends, 239);
		}

		public void expressionAddWayCalc(WayPointList ends)
		{
			expressionFactorWayCalc(ends);
			Iter11(ends);
		}

		public void expressionFactorWayCalc(WayPointList ends)
		{
			expressionUnaryWayCalc(ends);
			Iter12(ends);
		}

		public void expressionUnaryWayCalc(WayPointList ends)
		{
			Alt29(ends);
		}

		public void expressionTermWayCalc(WayPointList ends)
		{
			Alt31(ends);
		}

		public void constantWayCalc(WayPointList ends)
		{
			Alt33(ends);
		}

		public void dbColumnWayCalc(WayPointList ends)
		{
			Opt27(ends);
			identifierWayCalc(ends);
		}

		public void SQLAggregateFunctionWayCalc(WayPointList ends)
		{
			Alt34(ends);
		}

		/// <summary>
		/// Token 37, then the case body, an optional else part, and the closing 86.
		/// </summary>
		public void caseFunctionWayCalc(WayPointList ends)
		{
			Expect(ends, 37);
			Alt39(ends);
			Opt31(ends);
			Expect(ends, 86);
		}

		/// <summary>
		/// Fixed sequence 38, 238, expression, 24, type, 239; castFunction mirrors each Expect with
		/// one Get.
		/// </summary>
		public void castFunctionWayCalc(WayPointList ends)
		{
			Expect(ends, 38);
			Expect(ends, 238);
			expressionWayCalc(ends);
			Expect(ends, 24);
			SQLTypeWayCalc(ends);
			Expect(ends, 239);
		}

		public void SQLTypeUserWayCalc(WayPointList ends)
		{
			qualifiedNameWayCalc(ends);
		}

		/// <summary>
		/// Any number of qualifier prefixes, then the final identifier.
		/// </summary>
		public void qualifiedNameWayCalc(WayPointList ends)
		{
			Iter15(ends);
			identifierWayCalc(ends);
		}

		public void SQLTypeWayCalc(WayPointList ends)
		{
			Alt40(ends);
		}

		public void startFieldWayCalc(WayPointList ends)
		{
			nonSecondDatetimeFieldWayCalc(ends);
			Opt41(ends);
		}

		public void endFieldWayCalc(WayPointList ends)
		{
			Alt48(ends);
		}

		public void singleDatetimeFieldWayCalc(WayPointList ends)
		{
			Alt49(ends);
		}

		public void nonSecondDatetimeFieldWayCalc(WayPointList ends)
		{
			Alt50(ends);
		}

		public void keywordAsIdentifierWayCalc(WayPointList ends)
		{
			Alt51(ends);
		}

        /// <summary>
        /// Tree-building counterpart of SQL92WayCalc. The statement object is built and then
        /// discarded, and the last read consumes the trailing token only when Opt1 recorded 1.
        /// </summary>
        public void SQL92()
        {
            SQLSelectStatement e;
            selectStatement(out e);
            if (GetWayNode().Data == 1) { Get(); }
        }

        /// <summary>
        /// stmt is passed where SQLSubQueryExpressions is expected, so the statement object itself
        /// holds the list of query parts. The order-by clause is attached afterwards on Opt2's
        /// node.
        /// </summary>
        public void selectStatement(out SQLSelectStatement stmt)
        {
            stmt = new SQLSelectStatement(sp);
            queryExpression(stmt);
            if (GetWayNode().Data == 1) { orderByClause(out stmt.OrderBy); }
        }

        /// <summary>
        /// Adds the first part with no connector, then one part per loop pass. Each pass reads
        /// Iter1's node, Alt1's node and Opt3's node, in the order they were recorded. For three
        /// parts joined by two connectors, the list holds three items, and only the second and
        /// third carry UnionOperator and All.
        /// </summary>
        public void queryExpression(SQLSubQueryExpressions QueryExpressions)
        {
            SQLSubQueryExpression se;
            subQueryExpression(out se);
            QueryExpressions.Add(se);
            while (GetWayNode().Data == 1)
            {
                switch (GetWayNode().Data)
                {
                    // A node number with no case throws; this happens if the switch and Alt1's
                    // branch numbering stop matching.
                    case 0: Get(); break;
                    case 1: Get(); break;
                    case 2: Get(); break;
                    default: throw new System.Exception("Inadmissible value.");
                }
                bool allFlag;
                // t.val is read right after the connector's Get, so it is that token's text; it
                // must be read before the next Get.
                string unionOp = t.val;
                allFlag = false;
                if (GetWayNode().Data == 1)
                {
                    Get();
                    allFlag = true;
                }
                subQueryExpression(out se);
                QueryExpressions.Add(se);
                se.UnionOperator = unionOp;
                se.All = allFlag;
            }
        }

        /// <summary>
        /// The two Get calls consume 160 and 34, which orderByClauseWayCalc expects; items are then
        /// read until Iter2 records its exit.
        /// </summary>
        public void orderByClause(out SQLOrderByClause ob)
        {
            ob = new SQLOrderByClause(sp);
            
            Get();
            Get();
            SQLOrderByItem obi;
            orderByItem(out obi);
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
            stmt = new SQLSubSelectStatement(sp);
            queryExpression(stmt);
            if (GetWayNode().Data == 1) { orderByClause(out stmt.OrderBy); }
        }

        /// <summary>
        /// Reads Opt5's node, then Alt2's node. Only branch 1 changes Sort; branch 0 consumes its
        /// token and keeps the default.
        /// </summary>
        public void orderByItem(out SQLOrderByItem obi)
        {
            obi = new SQLOrderByItem(sp);
            expression(out obi.Expression);
            
            if (GetWayNode().Data == 1)
            {
                switch (GetWayNode().Data)
                {
                    case 0: Get(); break;

                    case 1:
                        Get();
                        obi.Sort = SQLOrderByOrders.Desc;
                        break;
                    
                    default: throw new System.Exception("Inadmissible value.");
                }
            }
        }

        public void expression(out SQLExpressionItem ei)
        {
            expressionAdd(out ei);
        }

        /// <summary>
        /// Case 1 consumes 238, parses a nested queryExpression into a fresh
        /// SQLSubQueryExpressions, and consumes 239. Union parts can therefore nest to any depth.
        /// </summary>
        public void subQueryExpression(out SQLSubQueryExpression subExpr)
        {
            subExpr = null;
            
            switch (GetWayNode().Data)
            {
                case 0: querySpecification(out subExpr); break;
                
                case 1:
                    Get();
                    subExpr = new SQLSubQueryExpressions(sp);
                    queryExpression((SQLSubQueryExpressions)subExpr);
                    Get();
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// The casts are needed because subExpr is declared as the base type, while the clause
        /// fields live on SQLSubQuerySelectExpression.
        /// </summary>
        public void querySpecification(out SQLSubQueryExpression subExpr)
        {
            subExpr = new SQLSubQuerySelectExpression(sp);
            
            selectClause((SQLSubQuerySelectExpression)subExpr);
            
            if (GetWayNode().Data == 1)
            { fromClause(out ((SQLSubQuerySelectExpression)subExpr).From); }
            
            if (GetWayNode().Data == 1)
            {
                Get();
                expressionLogical(out ((SQLSubQuerySelectExpression)subExpr).Where);
            }

            if (GetWayNode().Data == 1)
            { groupByList(out ((SQLSubQuerySelectExpression)subExpr).GroupBy); }
            
            if (GetWayNode().Data == 1)
            {
                Get();
                expressionLogical(out ((SQLSubQuerySelectExpression)subExpr).Having);
            }
        }

        /// <summary>
        /// The first Get consumes 188. Case 0 calls no Get, because Alt4 branch 0 consumed nothing.
        /// </summary>
        public void selectClause(SQLSubQuerySelectExpression subExpr)
        {
            Get();
            
            switch (GetWayNode().Data)
            {
                case 0:
                    subExpr.SelectMode = new SQLSubQuerySelectModeDefault(sp);
                    break;
                
                case 1:
                    Get();
                    subExpr.SelectMode = new SQLSubQuerySelectModeAll(sp);
                    break;
                
                case 2:
                    Get();
                    subExpr.SelectMode = new SQLSubQuerySelectModeDistinct(sp);
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }

            selectList(out subExpr.SelectItems);
        }

        public void fromClause(out SQLFromClause fc)
        {
            fc = new SQLFromClause(sp);
            Get();
            
            if (GetWayNode().Data == 1)
            { tableSource(fc); }
        }

        /// <summary>
        /// Builds an SQLExpressionOr only when a second operand appears, so a single operand comes
        /// back unwrapped. For a 159 b 159 c the result is one SQLExpressionOr holding a, b and c,
        /// not a nested pair.
        /// </summary>
        public void expressionLogical(out SQLExpressionItem ei)
        {
            SQLExpressionOr expOr = null;
            expressionAnd(out ei);
            while (GetWayNode().Data == 1)
            {
                Get();
                if (expOr == null)
                {
                    expOr = new SQLExpressionOr(sp);
                    expOr.Add(ei);
                }
                expressionAnd(out ei);
                expOr.Add(ei);
            }
            if (expOr != null)
                ei = expOr;
        }

        /// <summary>
        /// The two Get calls consume 110 and 34; each later pass consumes the 9 separator before
        /// the next expression.
        /// </summary>
        public void groupByList(out SQLGroupByList gbc)
        {
            gbc = new SQLGroupByList(sp);
            Get();
            Get();
            SQLExpressionItem ei;
            expression(out ei);
            gbc.Add(ei);
            while (GetWayNode().Data == 1)
            {
                Get();
                expression(out ei);
                gbc.Add(ei);
            }
        }

        /// <summary>
        /// Reads Opt11's node. On 0 the list stays empty, otherwise one item and then Iter5's
        /// passes.
        /// </summary>
        public void selectList(out SQLSelectItems selectList)
        {
            selectList = new SQLSelectItems(sp);
            
            if (GetWayNode().Data == 1)
            {
                SQLSelectItem item;
                selectItem(out item);
                selectList.Add(item);
                while (GetWayNode().Data == 1)
                {
                    Get();
                    selectItem(out item);
                    selectList.Add(item);
                }
            }
        }

        /// <summary>
        /// Case numbers follow Alt5's branch order. Case 2 reads the dbObject before the Get for
        /// token 242, and case 3 reads Opt12's node and then Alt6's node.
        /// </summary>
        public void selectItem(out SQLSelectItem si)
        {
            si = null;
            SQLAliasExpression ae;
            
            switch (GetWayNode().Data)
            {
                case 0:
                    Get();
                    si = new SQLSelectItemAllColumns(sp);
                    break;
                
                case 1:
                    
                    // Branch 1 parses the alias before the expression, so the alias object is
                    // filled first and attached once the expression is read.
                    ae = new SQLAliasEqualsExpression(sp);
                    aliasExpression(ae);
                    Get();
                    si = new SQLSelectItemExpression(sp);
                    expression(out ((SQLSelectItemExpression)(si)).Expression);
                    ((SQLSelectItemExpression)(si)).Alias = ae;
                    break;
                
                case 2:
                    si = new SQLSelectItemAllTableColumns(sp);
                    dbObject(out ((SQLSelectItemAllTableColumns)(si)).DatabaseObject);
                    Get();
                    break;
                
                case 3:
                    si = new SQLSelectItemExpression(sp);
                    expression(out ((SQLSelectItemExpression)(si)).Expression);
                    
                    if (GetWayNode().Data == 1)
                    {
                        ae = null;
                        switch (GetWayNode().Data)
                        {
                            case 0:
                                Get();
                                ae = new SQLAliasExpressionAsAlias(sp);
                                break;
                            
                            case 1:
                                ae = new SQLAliasExpressionAlias(sp);
                                break;
                            
                            default: throw new System.Exception("Inadmissible value.");
                        }
                        aliasExpression(ae);
                        ((SQLSelectItemExpression)(si)).Alias = ae;
                    }
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Case 0 stores an AstTokenIdentifier and case 1 an AstTokenString in the same Alias
        /// field, following Alt7's order.
        /// </summary>
        public void aliasExpression(SQLAliasExpression a)
        {
            switch (GetWayNode().Data)
            {
                case 0:
                    AstTokenIdentifier id;
                    identifier(out id);
                    a.Alias = id;
                    break;
                
                case 1:
                    AstTokenString str;
                    stringLiteral(out str);
                    a.Alias = str;
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Reads the nested qualifier nodes outside-in and inserts each identifier at index 0, so
        /// the stored order is the reverse of the source. For a, 8, b, 8, c, the nodes read 1, 1,
        /// 0, and o ends up holding c, b, a.
        /// </summary>
        public void dbObject(out SQLDatabaseObject o)
        {
            o = new SQLDatabaseObject(sp);
            
            AstTokenIdentifier id;
            if (GetWayNode().Data == 1)
            {
                
                if (GetWayNode().Data == 1)
                {
                    
                    if (GetWayNode().Data == 1)
                    {
                        identifier(out id);
                        o.Insert(0, id);
                        Get();
                    }
                    
                    identifier(out id);
                    o.Insert(0, id);
                    Get();

                }
                
                identifier(out id);
                o.Insert(0, id);
                Get();

            }
            
            identifier(out id);
            o.Insert(0, id);
        }

        /// <summary>
        /// Reads the first source, then one Iter6 node per join. Every joined source goes into fi,
        /// whether it joined by separator, cross join or an explicit condition.
        /// </summary>
        public void tableSource(SQLFromItem fi)
        {
            SQLFromSource js;
            subTableSource(out js);
            fi.Add(js);
            while (GetWayNode().Data == 1)
            {
                joinedTable(out js);
                fi.Add(js);
            }
        }

        /// <summary>
        /// Case 0 consumes 238 and then follows Alt9. A bracketed table source gets no alias, while
        /// a bracketed sub-select requires one through aliasObject.
        /// </summary>
        public void subTableSource(out SQLFromSource fs)
        {
            int i = GetWayNode().Data;
            
            switch (i)
            {
                case 0:
                    Get();
                    switch (GetWayNode().Data)
                    {
                        case 0:
                            fs = new SQLFromItem(sp);
                            tableSource((SQLFromItem)fs);
                            Get();
                            break;
                        
                        case 1:
                            fs = new SQLFromQuery(sp);
                            subSelectStatement(out ((SQLFromQuery)fs).SubQuery);
                            Get();
                            aliasObject(out fs.Alias);
                            break;
                        
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    break;
                
                case 1:
                    fs = new SQLFromFunction(sp);
                    SQLfunction(out ((SQLFromFunction)fs).FromFunc);
                    
                    if (GetWayNode().Data == 1)
                    { aliasObject(out fs.Alias); }
                    break;
                
                case 2:
                    fs = new SQLFromObject(sp);
                    dbObject(out ((SQLFromObject)fs).FromObj);
                    
                    if (GetWayNode().Data == 1)
                    { aliasObject(out fs.Alias); }
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Mirrors Alt10, then Alt11, Alt12, Alt13 and Opt18, in that nesting. In case 2 the join
        /// kind is chosen first, then 129 is consumed, the joined side is read through Alt14, and
        /// the kind and the condition after token 155 are attached to it.
        /// </summary>
        public void joinedTable(out SQLFromSource js)
        {
            SQLJoinKind subqJoinKind;
            int i = GetWayNode().Data;
            switch (i)
            {
                case 0:
                    Get();
                    subTableSource(out js);
                    // A source joined by token 9 carries no join kind, so JoinKind is null.
                    js.JoinKind = null;
                    break;
                
                case 1:
                    Get();
                    Get();
                    subTableSource(out js);
                    js.JoinKind = new SQLJoinKindCross(sp);
                    break;
                
                case 2:
                    subqJoinKind = null;
                    int i1 = GetWayNode().Data;
                    switch (i1)
                    {
                        case 0:
                            int i2 = GetWayNode().Data;
                            switch (i2)
                            {
                                case 0:
                                    Get();
                                    subqJoinKind = new SQLJoinKindInner(sp);
                                    break;
                                
                                case 1:
                                    int i3 = GetWayNode().Data;
                                    switch (i3)
                                    {
                                        case 0:
                                            Get();
                                            subqJoinKind = new SQLJoinKindLeft(sp);
                                            break;
                                        
                                        case 1:
                                            Get();
                                            subqJoinKind = new SQLJoinKindRight(sp);
                                            break;
                                        
                                        case 2:
                                            Get();
                                            subqJoinKind = new SQLJoinKindFull(sp);
                                            break;
                                        
                                        default: throw new System.Exception("Inadmissible value.");
                                    }
                                    
                                    // Only the Left, Right and Full kinds reach this check, so the
                                    // cast to SQLJoinKindOuter is applied only to them.
                                    if (GetWayNode().Data == 1)
                                    {
                                        Get();
                                        ((SQLJoinKindOuter)subqJoinKind).Outer = true;
                                    }
                                    break;
                                
                                default: throw new System.Exception("Inadmissible value.");
                            }
                            break;
                        
                        // Alt11 branch 1 consumed nothing before 129, so the kind defaults to
                        // SQLJoinKindInner.
                        case 1:
                            subqJoinKind = new SQLJoinKindInner(sp);
                            break;
                        
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    // Consumes 129 on every path of case 2, because Alt10 expects it after Alt11
                    // whatever the kind.
                    Get();
                    switch (GetWayNode().Data)
                    {
                        case 0:
                            subTableSource(out js);
                            break;
                        
                        case 1:
                            js = new SQLFromItem(sp);
                            tableSourceInner((SQLFromItem)(js));
                            break;
                        
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    // The kind and the condition go on js, the joined side; in case 1 that is the
                    // SQLFromItem holding the inner source and its joins.
                    js.JoinKind = subqJoinKind;
                    Get();
                    expressionLogical(out js.JoinOn);
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Case 0 consumes 24 first; in both cases the identifier that follows is stored in
        /// a.Alias.
        /// </summary>
        public void aliasObject(out SQLAliasObjectAlias a)
        {
            switch (GetWayNode().Data)
            {
                case 0:
                    Get();
                    a = new SQLAliasObjectAsAlias(sp);
                    break;
                
                case 1:
                    a = new SQLAliasObjectAlias(sp);
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
            identifier(out a.Alias);
        }

        /// <summary>
        /// Case 0: name, 238, then arguments only if Opt19 recorded 1, then 239. Case 1: tokens 200
        /// and 238, then the first two operands with 103 between them, an optional third after 100,
        /// and 239. Parameters are added in source order.
        /// </summary>
        public void SQLfunction(out SQLFunction func)
        {
            SQLExpressionItem param;
            
            switch (GetWayNode().Data)
            {
                case 0:
                    
                    func = new SQLFunction(sp);
                    dbObject(out func.FunctionName);
                    Get();
                    
                    if (GetWayNode().Data == 1)
                    {
                        expression(out param);
                        func.Add(param);
                        while (GetWayNode().Data == 1)
                        {
                            Get();
                            expression(out param);
                            func.Add(param);
                        }
                    }
                    Get();
                    break;
                
                case 1:
                    Get();
                    Get();
                    expression(out param);
                    func = new SQLFunctionSubString(sp);
                    func.Add(param);
                    Get();
                    expression(out param);
                    func.Add(param);
                    
                    if (GetWayNode().Data == 1)
                    {
                        Get();
                        expression(out param);
                        func.Add(param);
                    }
                    Get();
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Reads one source and one required join, then Iter8's passes, adding all of them to fi in
        /// order.
        /// </summary>
        public void tableSourceInner(SQLFromItem fi)
        {
            SQLFromSource js;
            subTableSource(out js);
            fi.Add(js);
            
            joinedTable(out js);
            fi.Add(js);
            while (GetWayNode().Data == 1)
            {
                joinedTable(out js);
                fi.Add(js);
            }
        }

        /// <summary>
        /// Case 1 drops the first and last characters of the token text and marks the identifier
        /// with true. A six-character value keeps the four characters between them, so the value
        /// needs at least two characters.
        /// </summary>
        public void identifier(out AstTokenIdentifier id)
        {
            switch (GetWayNode().Data)
            {
                case 0:
                    Get();
                    id = new AstTokenIdentifier(sp, t.val, false);
                    break;
                
                case 1:
                    Get();
                    id = new AstTokenIdentifier(sp, t.val.Substring(1, t.val.Length - 2), true);
                    break;
                
                case 2:
                    keywordAsIdentifier();
                    id = new AstTokenIdentifier(sp, t.val, false);
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// The literal's text is stored unchanged, unlike identifier case 1, which trims its ends.
        /// </summary>
        public void stringLiteral(out AstTokenString sl)
        {
            Get();
            sl = new AstTokenString(sp, t.val);
        }

        /// <summary>
        /// One expression, then one per Iter9 pass, each after a 9 separator.
        /// </summary>
        public void expressionList(out SQLExpressionList el)
        {
            el = new SQLExpressionList(sp);
            SQLExpressionItem e;
            expression(out e);
            el.Add(e);
            while (GetWayNode().Data == 1)
            {
                Get();
                expression(out e);
                el.Add(e);
            }
        }

        /// <summary>
        /// Same lazy folding as expressionLogical. An SQLExpressionAnd is created only at the first
        /// 21, so a single operand passes through unchanged.
        /// </summary>
        public void expressionAnd(out SQLExpressionItem ei)
        {
            SQLExpressionAnd expAnd = null;
            expressionNot(out ei);
            
            while (GetWayNode().Data == 1)
            {
                Get();
                if (expAnd == null)
                {
                    expAnd = new SQLExpressionAnd(sp);
                    expAnd.Add(ei);
                }
                expressionNot(out ei);
                expAnd.Add(ei);
            }
            if (expAnd != null)
                ei = expAnd;
        }

        /// <summary>
        /// Recursion gives one SQLExpressionNot per leading 149. Two in a row yield Not(Not(term)).
        /// </summary>
        public void expressionNot(out SQLExpressionItem ei)
        {
            switch (GetWayNode().Data)
            {
                case 0:
                    Get();
                    expressionNot(out ei);
                    ei = new SQLExpressionNot(sp, ei);
                    break;
                
                case 1:
                    expressionLogicalTerm(out ei);
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Reads Alt19's node, then in case 1 Alt20's node, Alt21's node and any nested nodes. Case
        /// 1 builds different node types around the left operand ei: binary comparison, comparison
        /// with a set, null test, like, between and in.
        /// </summary>
        public void expressionLogicalTerm(out SQLExpressionItem ei)
        {
            SQLExpressionLikeTemplate like;
            SQLExpressionBetween between;
            SQLExpressionIn expressionIn;
            SQLOperator oper;
            bool notFlag;
            SQLExpressionConstant csnt;
            
            int i = GetWayNode().Data;
            switch (i)
            {
                case 0:
                    Get();
                    expressionLogical(out ei);
                    Get();
                    ei = new SQLExpressionBrackets(sp, ei);
                    break;
                
                case 1:
                    
                    int i1 = GetWayNode().Data;
                    switch (i1)
                    {
                        // Alt20 branch 0 consumed nothing, so the predicate that follows gets a
                        // null left operand.
                        case 0: ei = null; break;
                        case 1: expression(out ei); break;
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    notFlag = false;
                    int i2 = GetWayNode().Data;
                    switch (i2)
                    {
                        // Consumes 241, then 215 or 96 through Alt22, building an "=" comparison
                        // against the fixed keyword True or False.
                        case 0:
                            Get();
                            oper = new SQLOperator(sp, "=");
                            csnt = new SQLExpressionConstant(sp);
                            int i3 = GetWayNode().Data;
                            switch (i3)
                            {
                                case 0:
                                    Get();
                                    csnt.AddKeyword("True", false, SQLTextStyle.RuleColor);
                                    break;
                                
                                case 1:
                                    Get();
                                    csnt.AddKeyword("False", false, SQLTextStyle.RuleColor);
                                    break;
                                
                                default: throw new System.Exception("Inadmissible value.");
                            }
                            ei = new SQLExpressionOperatorBinary(sp, ei, oper, csnt);
                            break;
                        
                        case 1:
                            comparisonOperator(out oper);
                            int i4 = GetWayNode().Data;
                            switch (i4)
                            {
                                case 0:
                                    ei = new SQLExpressionOperatorBinary(sp, ei, oper);
                                    expression(out ((SQLExpressionOperatorBinary)ei).RExpression);
                                    break;
                                
                                case 1:
                                    // expressionCompWithSet takes the current ei as its left side
                                    // and returns the new node through the same variable.
                                    expressionCompWithSet(ei, oper, out ei);
                                    break;
                                
                                default: throw new System.Exception("Inadmissible value.");
                            }
                            break;
                        
                        case 2:
                            Get();
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                notFlag = true;
                            }
                            // This Get consumes 150, after the optional 149 that sets notFlag.
                            Get();
                            ei = new SQLExpressionIsNull(sp, ei);
                            ((SQLExpressionIs)ei).HaveNot = notFlag;
                            break;
                        
                        // The like object takes over ei before any token is read. HaveNot, the
                        // pattern and the optional escape are then filled in the order Opt22,
                        // token 136, expression, Opt23.
                        case 3:
                            like = new SQLExpressionLikeTemplate(sp, ei);
                            ei = like;
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                like.HaveNot = true;
                            }
                            Get();
                            like.LikeOperator = "Like";
                            expression(out like.Like);
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                expression(out like.Escape);
                            }
                            break;
                        
                        // The left operand goes both to the constructor and to LExpression. The
                        // three Get calls in this case consume 149 when present, then 30 and 21.
                        case 4:
                            between = new SQLExpressionBetween(sp, ei);
                            between.LExpression = ei;
                            ei = between;
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                between.HaveNot = true;
                            }
                            Get();
                            expression(out between.Min);
                            Get();
                            expression(out between.Max);
                            break;
                        
                        // Consumes the optional 149, then 115 and 238. It picks sub-select or list
                        // from Alt24, copies notFlag to HaveNot and consumes 239.
                        case 5:
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                notFlag = true;
                            }
                            Get();
                            Get();
                            expressionIn = null;
                            switch (GetWayNode().Data)
                            {
                                case 0:
                                    expressionIn = new SQLExpressionInSubQuery(sp, ei);
                                    subSelectStatement(out ((SQLExpressionInSubQuery)expressionIn).SubQuery);
                                    break;
                                
                                case 1:
                                    expressionIn = new SQLExpressionInSet(sp, ei);
                                    expressionList(out ((SQLExpressionInSet)expressionIn).SetItems);
                                    break;
                                
                                default: throw new System.Exception("Inadmissible value.");
                            }
                            expressionIn.HaveNot = notFlag;
                            ei = expressionIn;
                            Get();
                            break;
                        
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    break;
                
                // Consumes 93 and 238, reads the sub-select into SQLExpressionExists and consumes
                // 239.
                case 2:
                    Get();
                    Get();
                    ei = new SQLExpressionExists(sp);
                    subSelectStatement(out ((SQLExpressionExists)ei).SubQuery);
                    Get();
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// All nine cases only call Get; the operator text comes from t.val afterwards, so the
        /// switch exists to keep the node sequence in step.
        /// </summary>
        public void comparisonOperator(out SQLOperator o)
        {
            switch (GetWayNode().Data)
            {
                case 0: Get(); break;
                case 1: Get(); break;
                case 2: Get(); break;
                case 3: Get(); break;
                case 4: Get(); break;
                case 5: Get(); break;
                case 6: Get(); break;
                case 7: Get(); break;
                case 8: Get(); break;
                default: throw new System.Exception("Inadmissible value.");
            }
            o = new SQLOperator(sp, t.val);
        }

        /// <summary>
        /// Reads Alt26's node, consumes 238, builds SQLExpressionCompWithSubQuery around e and o,
        /// reads the sub-select and consumes 239. CompareType is set last through the
        /// SQLExpressionCompWithSet cast.
        /// </summary>
        public void expressionCompWithSet(SQLExpressionItem e, SQLOperator o, out SQLExpressionItem ei)
        {
            SQLCompareWithSet opCompWithSet = SQLCompareWithSet.All;
            switch (GetWayNode().Data)
            {
                case 0: Get(); opCompWithSet = SQLCompareWithSet.All;  break;
                case 1: Get(); opCompWithSet = SQLCompareWithSet.Some; break;
                case 2: Get(); opCompWithSet = SQLCompareWithSet.Any; break;
                default: throw new System.Exception("Inadmissible value.");
            }
            Get();
            ei = new SQLExpressionCompWithSubQuery(sp, e, o);
            subSelectStatement(out ((SQLExpressionCompWithSubQuery)ei).SubQuery);
            Get();
            ((SQLExpressionCompWithSet)ei).CompareType = opCompWithSet;
        }

        /// <summary>
        /// Builds a left-nested chain. For x op1 y op2 z, the first pass makes Binary(x, op1, y),
        /// and the second wraps it as Binary(Binary(x, op1, y), op2, z).
        /// </summary>
        public void expressionAdd(out SQLExpressionItem ei)
        {
            expressionFactor(out ei);
            while (GetWayNode().Data == 1)
            {
                switch (GetWayNode().Data)
                {
                    case 0: Get(); break;
                    case 1: Get(); break;
                    case 2: Get(); break;
                    default: throw new System.Exception("Inadmissible value.");
                }
                SQLOperator op = new SQLOperator(sp, t.val);
                ei = new SQLExpressionOperatorBinary(sp, ei, op);
                expressionFactor(out ((SQLExpressionOperatorBinary)ei).RExpression);
            }
        }

        /// <summary>
        /// Same left-nested folding as expressionAdd, one precedence level lower; the operator text
        /// comes from t.val.
        /// </summary>
        public void expressionFactor(out SQLExpressionItem ei)
        {
            expressionUnary(out ei);
            while (GetWayNode().Data == 1)
            {
                switch (GetWayNode().Data)
                {
                    case 0: Get(); break;
                    case 1: Get(); break;
                    case 2: Get(); break;
                    default: throw new System.Exception("Inadmissible value.");
                }
                SQLOperator op = new SQLOperator(sp, t.val);
                ei = new SQLExpressionOperatorBinary(sp, ei, op);
                expressionUnary(out ((SQLExpressionOperatorBinary)ei).RExpression);
            }
        }

        /// <summary>
        /// Case 0 reads Alt30's node, stores the prefix text, and recurses so that stacked prefixes
        /// nest right to left.
        /// </summary>
        public void expressionUnary(out SQLExpressionItem ei)
        {
            int i = GetWayNode().Data;
            switch (i)
            {
                case 0:
                    switch (GetWayNode().Data)
                    {
                        case 0: Get(); break;
                        case 1: Get(); break;
                        case 2: Get(); break;
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    ei = new SQLExpressionOperatorPrefix(sp, t.val);
                    expressionUnary(out ((SQLExpressionExpressionItem)ei).LExpression);
                    break;
                
                case 1:
                    expressionTerm(out ei);
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Case numbers follow Alt31's ten branches. Cases 0 and 5 both consume 238 and 239 around
        /// their content but build SQLExpressionBrackets and SQLExpressionSelect.
        /// </summary>
        public void expressionTerm(out SQLExpressionItem ei)
        {
            AstTokenIdentifier id;
            int i = GetWayNode().Data;
            switch (i)
            {
                case 0:
                    Get();
                    expression(out ei);
                    Get();
                    ei = new SQLExpressionBrackets(sp, ei);
                    break;
                
                case 1:
                    constant(out ei);
                    break;
                
                case 2:
                    ei = new SQLExpressionColumn(sp);
                    dbColumn(out ((SQLExpressionColumn)ei).Column);
                    break;
                
                case 3:
                    SQLAggregateFunction(out ei);
                    break;
                
                case 4:
                    ei = new SQLExpressionFunction(sp);
                    SQLfunction(out ((SQLExpressionFunction)ei).SQLFunction);
                    break;
                
                case 5:
                    ei = new SQLExpressionSelect(sp);
                    Get();
                    subSelectStatement(out ((SQLExpressionSelect)ei).SubQuery);
                    Get();
                    break;
              
                case 6:
                    caseFunction(out ei);
                    break;
                
                case 7:
                    castFunction(out ei);
                    break;
               
                // Token 249 gives a parameter with symbol "?", and Opt26 adds a numeric name only
                // when token 1 follows.
                case 8:
                    Get();
                    ei = new SQLExpressionParameter(sp);
                    ((SQLExpressionParameter)ei).Symbol = new AstTokenSymbol(sp, "?");
                    if (GetWayNode().Data == 1)
                    {
                        Get();
                        ((SQLExpressionParameter)ei).Name = new AstTokenNumber(sp, t.val);
                    }
                    break;
                
                // Token 250 gives a parameter with symbol ":", named either by an identifier or by
                // a token 1 number, as Alt32 recorded.
                case 9:
                    Get();
                    ei = new SQLExpressionParameter(sp);
                    ((SQLExpressionParameter)ei).Symbol = new AstTokenSymbol(sp, ":");
                    switch (GetWayNode().Data)
                    {
                        case 0:
                            identifier(out id);
                            ((SQLExpressionParameter)ei).Name = id;
                            break;
                        
                        case 1:
                            Get();
                            ((SQLExpressionParameter)ei).Name = new AstTokenNumber(sp, t.val);
                            break;
                        
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    break;

                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// The constant object is created before the switch, so every case only adds to it; case
        /// numbers follow Alt33.
        /// </summary>
        public void constant(out SQLExpressionItem ei)
        {
            ei = new SQLExpressionConstant(sp);
            switch (GetWayNode().Data)
            {
                case 0:
                    Get();
                    ((SQLExpressionConstant)ei).AddNumber(t.val, false, SQLTextStyle.RuleColor);
                    break;
                
                case 1:
                    Get();
                    ((SQLExpressionConstant)ei).AddNumber(t.val, false, SQLTextStyle.RuleColor);
                    break;
                
                case 2:
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Null", false, SQLTextStyle.RuleColor);
                    break;
                
                case 3:
                    AstTokenString str;
                    stringLiteral(out str);
                    ((SQLExpressionConstant)ei).Add(str);
                    break;
                
                case 4:
                    Get();
                    ((SQLExpressionConstant)ei).AddNumber(t.val, false, SQLTextStyle.RuleColor);
                    break;
                
                case 5:
                    Get();
                    ((SQLExpressionConstant)ei).AddString(t.val, false, SQLTextStyle.RuleColor);
                    break;
                
                case 6:
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Current_TimeStamp", false, SQLTextStyle.RuleColor);
                    break;
                
                case 7:
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Current_User", false, SQLTextStyle.RuleColor);
                    break;
                
                case 8:
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("Session_User", false, SQLTextStyle.RuleColor);
                    break;
                
                case 9:
                    Get();
                    ((SQLExpressionConstant)ei).AddKeyword("System_User", false, SQLTextStyle.RuleColor);
                    break;

                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Like dbObject, but with one more nesting level. Identifiers are inserted at index 0, so
        /// a five-part reference is stored last part first.
        /// </summary>
        public void dbColumn(out SQLObjectColumn c)
        {
            c = new SQLObjectColumn(sp);
            
            AstTokenIdentifier id;
            
            if (GetWayNode().Data == 1)
            {
                
                if (GetWayNode().Data == 1)
                {
                    
                    if (GetWayNode().Data == 1)
                    {
                        
                        if (GetWayNode().Data == 1)
                        {
                            identifier(out id);
                            c.Insert(0, id);
                            Get();
                        }
                        
                        identifier(out id);
                        c.Insert(0, id);
                        Get();

                    }
                    
                    identifier(out id);
                    c.Insert(0, id);
                    Get();

                }
                
                identifier(out id);
                c.Insert(0, id);
                Get();

            }
            
            identifier(out id);
            c.Insert(0, id);
        }

        /// <summary>
        /// Case 0 reads Alt35 and then Alt36. Case 1 consumes 14 and 238 and then reads Alt37. The
        /// name is taken from t.val right after its Get, and both cases end with a Get for 239.
        /// </summary>
        public void SQLAggregateFunction(out SQLExpressionItem ei)
        {
            SQLExpressionAggregate a;
            SQLQualifiedName str;
            int i = GetWayNode().Data;
            switch (i)
            {
                case 0:
                    int i1 = GetWayNode().Data;
                    switch (i1)
                    {
                        case 0: Get(); break;
                        case 1: Get(); break;
                        case 2: Get(); break;
                        case 3: Get(); break;
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    str = new SQLQualifiedName(sp);
                    str.Add(new AstTokenIdentifier(sp, t.val, false));
                    a = new SQLExpressionAggregate1ParamWPrefix(sp);
                    ei = a;
                    a.FuncName = str;
                    // Consumes 238 after the name; the node read next belongs to Alt36.
                    Get();
                    int i2 = GetWayNode().Data;
                    switch (i2)
                    {
                        case 0:
                            break;
                        
                        case 1:
                            Get();
                            break;
                        
                        case 2:
                            Get();
                            ((SQLExpressionAggregate1ParamWPrefix)a).Prefix = SQLAggregateParamPrefixes.Distinct;
                            break;
                        
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    expression(out ((SQLExpressionAggregate1ParamWPrefix)a).Param);
                    Get();
                    break;
                
                case 1:
                    Get();
                    str = new SQLQualifiedName(sp);
                    str.Add(new AstTokenIdentifier(sp, t.val, false));
                    Get();
                    int i3 = GetWayNode().Data;
                    switch (i3)
                    {
                        case 0:
                            Get();
                            a = new SQLExpressionAggregate(sp);
                            ei = a;
                            a.FuncName = str;
                            break;
                        
                        case 1:
                            a = new SQLExpressionAggregate1ParamWPrefix(sp);
                            ei = a;
                            a.FuncName = str;
                            switch (GetWayNode().Data)
                            {
                                case 0:
                                    break;
                                
                                case 1:
                                    Get();
                                    break;
                                
                                case 2:
                                    Get();
                                    ((SQLExpressionAggregate1ParamWPrefix)a).Prefix = SQLAggregateParamPrefixes.Distinct;
                                    break;
                                
                                default: throw new System.Exception("Inadmissible value.");
                            }
                            expression(out ((SQLExpressionAggregate1ParamWPrefix)a).Param);
                            break;
                        
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    Get();
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// The case object is returned through ei before parsing, and one SQLCaseFunctionItem is
        /// added per test and result pair. Each pair consumes 229 before its test and 204 before
        /// its result.
        /// </summary>
        public void caseFunction(out SQLExpressionItem ei)
        {
            SQLExpressionCaseFunction cf = new SQLExpressionCaseFunction(sp);
            ei = cf;
            Get();
            SQLCaseFunctionItem item;
            switch (GetWayNode().Data)
            {
                case 0:
                    expression(out cf.Value);
                    
                    item = new SQLCaseFunctionItem(sp);
                    cf.Add(item);
                    
                    Get();
                    expression(out item.Test);
                    Get();
                    expression(out item.Result);
                    while (GetWayNode().Data == 1)
                    {
                        item = new SQLCaseFunctionItem(sp);
                        cf.Add(item);
                        Get();
                        expression(out item.Test);
                        Get();
                        expression(out item.Result);
                    }
                    break;
                
                case 1:
                    item = new SQLCaseFunctionItem(sp);
                    cf.Add(item);
                    Get();
                    expressionLogical(out item.Test);
                    Get();
                    expression(out item.Result);
                    while (GetWayNode().Data == 1)
                    {
                        item = new SQLCaseFunctionItem(sp);
                        cf.Add(item);
                        Get();
                        expressionLogical(out item.Test);
                        Get();
                        expression(out item.Result);
                    }
                    break;
               
                default: throw new System.Exception("Inadmissible value.");
            }
            // Opt31's node: on 1 the 85 is consumed and the else expression read. The final Get
            // consumes the closing 86 either way.
            if (GetWayNode().Data == 1)
            {
                Get();
                expression(out cf.ElseExpression);
            }
            Get();
        }

        /// <summary>
        /// Each Get matches one Expect of castFunctionWayCalc: 38, 238, then 24 between expression
        /// and type, then 239.
        /// </summary>
        public void castFunction(out SQLExpressionItem ei)
        {
            SQLExpressionCast c = new SQLExpressionCast(sp);
            ei = c;
            Get();
            Get();
            expression(out c.LExpression);
            Get();
            SQLType(out c.CastToType);
            Get();
        }

        public void SQLTypeUser(out SQLType st)
        {
            st =  new SQLTypeUser(sp);
            qualifiedName(out((SQLTypeUser)st).TypeName);
        }

        /// <summary>
        /// Like dbObject, it inserts at index 0, so the last name part is first in qn. It accepts
        /// any number of prefixes because Iter15 is a loop.
        /// </summary>
        public void qualifiedName(out SQLQualifiedName qn)
        {
            qn = new SQLQualifiedName(sp);
            AstTokenIdentifier id;
            while (GetWayNode().Data == 1)
            {
                identifier(out id);
                Get();
                qn.Insert(0, id);
            }
            identifier(out id);
            qn.Insert(0, id);
        }

        /// <summary>
        /// Case numbers follow Alt40 and then Alt41. Every built-in branch writes fixed keyword
        /// spellings into one SQLTypeStandard, with sizes copied from token text.
        /// </summary>
        public void SQLType(out SQLType st)
        {
            SQLTypeStandard tb;
            int i;
            i = GetWayNode().Data;
            switch (i)
            {
                case 0:
                    SQLTypeUser(out st);
                    break;
                
                case 1:
                    tb = new SQLTypeStandard(sp);
                    st = tb;
                    int i1 = GetWayNode().Data;
                    
                    switch (i1)
                    {
                        case 0:
                            int i2 = GetWayNode().Data;
                            switch (i2)
                            {
                                case 0:
                                    Get();
                                    tb.AddKeyword("Int", false, SQLTextStyle.RuleColor);
                                    break;
                                case 1:
                                    Get();
                                    tb.AddKeyword("Integer", false, SQLTextStyle.RuleColor);
                                    break;
                                case 2:
                                    Get();
                                    tb.AddKeyword("SmallInt", false, SQLTextStyle.RuleColor);
                                    break;
                                case 3:
                                    Get();
                                    tb.AddKeyword("Real", false, SQLTextStyle.RuleColor);
                                    break;
                                case 4:
                                    // Branch 4 of Alt42 consumes two tokens and adds two keywords.
                                    Get(); Get();
                                    tb.AddKeyword("Double", false, SQLTextStyle.RuleColor);
                                    tb.AddKeyword("Precision", false, SQLTextStyle.RuleColor);
                                    break;
                                case 5:
                                    Get();
                                    tb.AddKeyword("Date", false, SQLTextStyle.RuleColor);
                                    break;
                                default: throw new System.Exception("Inadmissible value.");
                            }
                            break;
                        
                        case 1:
                            int i3 = GetWayNode().Data;
                            switch (i3)
                            {
                                case 0:
                                    if (GetWayNode().Data == 1)
                                    {
                                        Get();
                                        tb.AddKeyword("National", false, SQLTextStyle.RuleColor);
                                        tb.AddSpace(SQLTextStyle.RuleColor);
                                    }
                                    int i4 = GetWayNode().Data;
                                    switch (i4)
                                    {
                                        case 0:
                                            Get();
                                            tb.AddKeyword("Char", false, SQLTextStyle.RuleColor);
                                            break;
                                        case 1:
                                            Get();
                                            tb.AddKeyword("Character", false, SQLTextStyle.RuleColor);
                                            break;
                                        default: throw new System.Exception("Inadmissible value.");
                                    }
                                    if (GetWayNode().Data == 1)
                                    {
                                        Get();
                                        tb.AddKeyword("Varying", true, SQLTextStyle.RuleColor);
                                    }
                                    break;
                                
                                case 1:
                                    Get();
                                    tb.AddKeyword("VarChar", false, SQLTextStyle.RuleColor);
                                    break;
                                
                                case 2:
                                    Get();
                                    tb.AddKeyword("NChar", false, SQLTextStyle.RuleColor);
                                    if (GetWayNode().Data == 1)
                                    {
                                        Get();
                                        tb.AddKeyword("Varying", true, SQLTextStyle.RuleColor);
                                    }
                                    break;
                                
                                case 3:
                                    Get();
                                    tb.AddKeyword("Bit", false, SQLTextStyle.RuleColor);
                                    if (GetWayNode().Data == 1)
                                    {
                                        Get();
                                        tb.AddKeyword("Varying", true, SQLTextStyle.RuleColor);
                                    }
                                    break;
                                
                                case 4:
                                    Get();
                                    tb.AddKeyword("Float", false, SQLTextStyle.RuleColor);
                                    break;

                                default: throw new System.Exception("Inadmissible value.");
                            }
                            
                            // Opt36's node applies after every character-type branch. The two Get
                            // calls leave t on the number token, which is copied between the
                            // bracket symbols, and the last Get consumes 239.
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                Get();
                                tb.AddSymbol("(", false, SQLTextStyle.RuleColor);
                                tb.AddNumber(t.val, false, SQLTextStyle.RuleColor);
                                tb.AddSymbol(")", false, SQLTextStyle.RuleColor);
                                Get();
                            }
                            break;
                        
                        case 2:
                            
                            int i5 = GetWayNode().Data;
                            switch (i5)
                            {
                                case 0:
                                    Get();
                                    tb.AddKeyword("Decimal", false, SQLTextStyle.RuleColor);
                                    break;
                                case 1:
                                    Get();
                                    tb.AddKeyword("Dec", false, SQLTextStyle.RuleColor);
                                    break;
                                case 2:
                                    Get();
                                    tb.AddKeyword("Numeric", false, SQLTextStyle.RuleColor);
                                    break;
                                default: throw new System.Exception("Inadmissible value.");
                            }
                            
                            // Opt37's node, then Opt38's node for an optional scale added after
                            // ",".
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                Get();
                                tb.AddSymbol("(", false, SQLTextStyle.RuleColor);
                                tb.AddNumber(t.val, false, SQLTextStyle.RuleColor);
                                
                                if (GetWayNode().Data == 1)
                                {
                                    Get();
                                    Get();
                                    tb.AddSymbol(",", false, SQLTextStyle.RuleColor);
                                    tb.AddNumber(t.val, false, SQLTextStyle.RuleColor);
                                }
                                tb.AddSymbol(")", false, SQLTextStyle.RuleColor);
                                Get();
                            }
                            break;
                        
                        case 3:
                            int i6 = GetWayNode().Data;
                            switch (i6)
                            {
                                case 0:
                                    Get();
                                    tb.AddKeyword("Time", false, SQLTextStyle.RuleColor);
                                    break;
                                case 1:
                                    Get();
                                    tb.AddKeyword("TimeStamp", false, SQLTextStyle.RuleColor);
                                    break;
                                default: throw new System.Exception("Inadmissible value.");
                            }
                            
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                Get();
                                tb.AddSymbol("(", false, SQLTextStyle.RuleColor);
                                tb.AddNumber(t.val, false, SQLTextStyle.RuleColor);
                                tb.AddSymbol(")", false, SQLTextStyle.RuleColor);
                                Get();
                            }
                            
                            // Opt40's node: three Get calls for its three tokens, and three
                            // keywords.
                            if (GetWayNode().Data == 1)
                            {
                                Get();
                                Get();
                                Get();
                                tb.AddKeyword("With", true, SQLTextStyle.RuleColor);
                                tb.AddKeyword("Time", true, SQLTextStyle.RuleColor);
                                tb.AddKeyword("Zone", true, SQLTextStyle.RuleColor);
                            }
                            break;
                        
                        // Consumes 125, writes Interval and a space, and reads Alt47's node. In
                        // the two-field form, the Get between the fields consumes 209, written as
                        // To with spaces.
                        case 4:
                            Get();
                            tb.AddKeyword("Interval", false, SQLTextStyle.RuleColor);
                            tb.AddSpace(SQLTextStyle.RuleColor);
                            switch (GetWayNode().Data)
                            {
                                case 0:
                                    startField(tb);
                                    Get();
                                    tb.AddSpace(SQLTextStyle.RuleColor);
                                    tb.AddKeyword("To", true, SQLTextStyle.RuleColor);
                                    tb.AddSpace(SQLTextStyle.RuleColor);
                                    endField(tb);
                                    break;
                                
                                case 1:
                                    singleDatetimeField(tb);
                                    break;
                                
                                default: throw new System.Exception("Inadmissible value.");
                            }
                            break;
                        
                        default: throw new System.Exception("Inadmissible value.");
                    }
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Writes the field keyword, and on Opt41's node 1 the precision in brackets.
        /// </summary>
        public void startField(SQLTypeStandard tb)
        {
            nonSecondDatetimeField(tb);
            if (GetWayNode().Data == 1)
            {
                Get();
                Get();
                tb.AddSymbol("(", false, SQLTextStyle.RuleColor);
                tb.AddNumber(t.val, false, SQLTextStyle.RuleColor);
                tb.AddSymbol(")", false, SQLTextStyle.RuleColor);
                Get();
            }
        }

        /// <summary>
        /// Case 1 consumes 186, writes Second, and may add a bracketed precision from Opt42.
        /// </summary>
        public void endField(SQLTypeStandard tb)
        {
            switch (GetWayNode().Data)
            {
                case 0:
                    nonSecondDatetimeField(tb);
                    break;
                
                case 1:
                    Get();
                    tb.AddKeyword("Second", false, SQLTextStyle.RuleColor);
                    if (GetWayNode().Data == 1)
                    {
                        Get();
                        Get();
                        tb.AddSymbol("(", false, SQLTextStyle.RuleColor);
                        tb.AddNumber(t.val, false, SQLTextStyle.RuleColor);
                        tb.AddSymbol(")", false, SQLTextStyle.RuleColor);
                        Get();
                    }
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Case 1 allows a second number inside the brackets from Opt45, written after ",".
        /// </summary>
        public void singleDatetimeField(SQLTypeStandard tb)
        {
            switch (GetWayNode().Data)
            {
                case 0:
                    nonSecondDatetimeField(tb);
                    
                    if (GetWayNode().Data == 1)
                    {
                        Get();
                        Get();
                        tb.AddSymbol("(", false, SQLTextStyle.RuleColor);
                        tb.AddNumber(t.val, false, SQLTextStyle.RuleColor);
                        tb.AddSymbol(")", false, SQLTextStyle.RuleColor);
                        Get();
                    }
                    break;
                
                case 1:
                    Get();
                    tb.AddKeyword("Second", false, SQLTextStyle.RuleColor);
                    
                    if (GetWayNode().Data == 1)
                    {
                        Get();
                        Get();
                        tb.AddSymbol("(", false, SQLTextStyle.RuleColor);
                        tb.AddNumber(t.val, false, SQLTextStyle.RuleColor);
                        if (GetWayNode().Data == 1)
                        {
                            Get();
                            Get();
                            tb.AddSymbol(",", false, SQLTextStyle.RuleColor);
                            tb.AddNumber(t.val, false, SQLTextStyle.RuleColor);
                        }
                        tb.AddSymbol(")", false, SQLTextStyle.RuleColor);
                        Get();
                    }
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Case numbers follow Alt50's branch order, not the order of the token numbers.
        /// </summary>
        public void nonSecondDatetimeField(SQLTypeStandard tb)
        {
            switch (GetWayNode().Data)
            {
                case 0:
                    Get();
                    tb.AddKeyword("Year", false, SQLTextStyle.RuleColor);
                    break;
                
                case 1:
                    Get();
                    tb.AddKeyword("Month", false, SQLTextStyle.RuleColor);
                    break;
                
                case 2:
                    Get();
                    tb.AddKeyword("Day", false, SQLTextStyle.RuleColor);
                    break;
                
                case 3:
                    Get();
                    tb.AddKeyword("Hour", false, SQLTextStyle.RuleColor);
                    break;
                
                case 4:
                    Get();
                    tb.AddKeyword("Minute", false, SQLTextStyle.RuleColor);
                    break;
                
                default: throw new System.Exception("Inadmissible value.");
            }
        }

        /// <summary>
        /// Seven cases for Alt51's seven branches; identifier reads the name from t.val after this
        /// returns.
        /// </summary>
        public void keywordAsIdentifier()
        {
            switch (GetWayNode().Data)
            {
                case 0: Get(); break;
                case 1: Get(); break;
                case 2: Get(); break;
                case 3: Get(); break;
                case 4: Get(); break;
                case 5: Get(); break;
                case 6: Get(); break;
                default: throw new System.Exception("Inadmissible value.");
            }
        }
        
        /// <summary>
        /// Each WayCalc override below starts the first pass at one rule. The matching Parse
        /// override must then read nodes from that same rule, or the sequences no longer line up.
        /// </summary>
        public override void ParseSelectWayCalc(WayPointList ways)
        {
            selectStatementWayCalc(ways);
        }

        /// <summary>
        /// Builds the statement from the recorded path; same as selectStatement without SQL92's
        /// trailing optional token.
        /// </summary>
        public override SQLSelectStatement ParseSelect()
        {
            SQLSelectStatement e;
            selectStatement(out e);
            return e;
        }
        
        public override void ParseObjectNameWayCalc(WayPointList ways)
        {
            dbObjectWayCalc(ways);
        }

        /// <summary>
        /// Returns the dbObject with its parts in reversed order, as dbObject stores them.
        /// </summary>
        public override SQLDatabaseObject ParseObjectName()
        {
            SQLDatabaseObject e;
            dbObject(out e);
            return e;
        }

        public override void ParseExpressionWayCalc(WayPointList ways)
        {
            expressionWayCalc(ways);
        }

        /// <summary>
        /// Parses a bare expression at the additive level, without logical operators.
        /// </summary>
        public override SQLExpressionItem ParseExpression()
        {
            SQLExpressionItem e;
            expression(out e);
            return e;
        }

        public override void ParseSelectItemWayCalc(WayPointList ways)
        {
            selectItemWayCalc(ways);
        }

        public override SQLSelectItem ParseSelectItem()
        {
            SQLSelectItem e;
            selectItem(out e);
            return e;
        }

        public override void ParseLogicalExpressionWayCalc(WayPointList ways)
        {
            expressionLogicalWayCalc(ways);
        }

        /// <summary>
        /// Entry for a stand-alone logical expression; non-strict mode can leave a null left
        /// operand in its comparisons.
        /// </summary>
        public override SQLExpressionItem ParseLogicalExpression()
        {
            SQLExpressionItem e;
            expressionLogical(out e);
            return e;
        }

        public override void ParseFromSourceWayCalc(WayPointList ways)
        {
            subTableSourceWayCalc(ways);
        }

        /// <summary>
        /// Entry for one table source without following joins, matching subTableSourceWayCalc.
        /// </summary>
        public override SQLFromSource ParseFromSource()
        {
            SQLFromSource e;
            subTableSource(out e);
            return e;
        }

        public override void ParseIdentifierWayCalc(WayPointList ways)
        {
            identifierWayCalc(ways);
        }

        /// <summary>
        /// Returns a single identifier, with the outer characters of a token 5 identifier already
        /// stripped.
        /// </summary>
        public override AstTokenIdentifier ParseIdentifier()
        {
            AstTokenIdentifier e;
            identifier(out e);
            return e;
        }
	}
}
