/*
 * Steps a set of parse ways (WayPointList) through small grammar fragments of the MSSQL parser:
 * select item lists, predicate heads and tails, comparison right sides and several keyword pairs.
 * AltN methods try every branch whose lookahead set matches and union what the branches leave.
 * OptN methods keep a skip way beside the optional branch, and IterN methods loop over a separator
 * token. In every method `ends` is both input and output: on return it holds the ways that can
 * continue after the fragment, and AddWayNode numbers record which branch or choice each way took.
 * Scratch lists come from WayPointListCache and are handed back in finally blocks, while
 * fStrictLogicalExpressions and ServerVersion switch some branches on or off.
 */
using static Stimulsoft.Database.Helpers;

namespace Stimulsoft.Database
{
    internal partial class MSSQLParser : BaseParser
	{
		/// <summary>
		/// Optional part: one select item followed by Iter12's repeats, entered only when the
		/// lookahead is in the given set. temp keeps a copy of the incoming ways marked with node
		/// 0, the skip choice, while ends is marked 1 and consumes the items. Both groups are
		/// merged at the end, so callers receive the ways that skipped the part alongside those
		/// that read it.
		/// </summary>
		protected void Opt24(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    // Pooled scratch list; it goes back to the cache in the finally below and must not be
		    // touched after that.
		    var temp = WayPointListCache.Get();
		    try
		    {
		        temp.CopyFrom(ends);
		        // Node 0 on the copy marks the choice of skipping the whole optional part.
		        AddWayNode(temp, 0);
		        if (CheckLAToken(ends, new int[] {101,221,230,271,78,292,282,10,301,317,129,318,17,262,167,210,
	207,124,186,283,279,211,314,313,285,217,304,227,86,295,276,288,14,
	214,12,303,274,198,8,268,286,1,111,6,296,305,218,9,206,5,293,315,
	201,13,302,309,237,11,231,300,212,19,290,202,222,7,15,273,235,238,
	208,219,215,312,25,213,148,2,20,297,284,272,320,316,21,310,209,236,
	16,119,308,319,205,280,3,220,294,298,200,88,165,203,307,132,18,311,
	259,70,299,287,281,289,4,291,216,204,278,306}))
		        {
		            // Only ends is extended here; temp still holds the positions from before the
		            // optional part.
		            AddWayNode(ends, 1);
		            this.selectItemWayCalc(ends);
		            this.Iter12(ends);
		        }
		        // Union of both choices: ways that read the items, followed by the skip ways saved
		        // in temp.
		        ends.AddFrom(temp);
		    }
		    finally
		    {
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Zero or more repeats of token 197 followed by a select item. temp starts as the incoming
		/// ways marked 0, the stop before any repeat, and each pass that finds 197 adds the ways
		/// after the new item as further stop points. With two separator-item pairs after the first
		/// item, temp ends up holding the ways after the first, second and third item.
		/// </summary>
		protected void Iter12(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    try
		    {
		        temp.CopyFrom(ends);
		        AddWayNode(temp, 0);
		        // The loop exits only once ends is empty; the body never clears it directly, so
		        // exit rests on the lookahead check, Expect or selectItemWayCalc leaving no ways
		        // that can go on.
		        do
		        {
		            if (CheckLAToken(ends, new int[] {197}))
		            {
		                AddWayNode(ends, 1);
		                Expect(ends,197);
		                this.selectItemWayCalc(ends);
		                // Ways that have just finished an item become new stop points in temp,
		                // marked 0, while ends keeps them for the next pass's 197 check.
		                ListAddWithWayNode(temp, ends, 0);
		            }
		        } while (ends.Count != 0);
		        // ends is empty once the loop exits, so it ends up holding exactly the stop points
		        // gathered in temp.
		        ends.MoveFrom(temp);
		    }
		    finally
		    {
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Twelve alternatives, each opened by its own token: 187 or one of 203 to 213, with no
		/// token opening two branches. Most branches then expect one fixed second token; branch 0
		/// continues with Alt13 and branch 3 with Alt14. Each branch starts again from the saved
		/// input, and result gathers the ways that come out of every matching branch.
		/// </summary>
		protected void Alt12(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    // temp takes over the incoming ways; ends is refilled from it before each branch so
		    // that one branch's consumption never leaks into the next.
		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {203}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,203);
		            this.Alt13(ends);
		            // AddFrom appends, so ways from several matching branches can sit side by side
		            // in result.
		            result.AddFrom(ends);
		        }

		        // Resets to the saved input; without it, branch 1 would start from wherever branch
		        // 0 left its ways.
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {187}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,187);
		            Expect(ends,74);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {204}))
		        {
		            AddWayNode(ends, 2);
		            Expect(ends,204);
		            Expect(ends,152);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {205}))
		        {
		            AddWayNode(ends, 3);
		            Expect(ends,205);
		            this.Alt14(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {206}))
		        {
		            AddWayNode(ends, 4);
		            Expect(ends,206);
		            Expect(ends,115);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {207}))
		        {
		            AddWayNode(ends, 5);
		            Expect(ends,207);
		            Expect(ends,1);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {208}))
		        {
		            AddWayNode(ends, 6);
		            Expect(ends,208);
		            Expect(ends,187);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {209}))
		        {
		            AddWayNode(ends, 7);
		            Expect(ends,209);
		            Expect(ends,1);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {210}))
		        {
		            AddWayNode(ends, 8);
		            Expect(ends,210);
		            Expect(ends,27);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {211}))
		        {
		            AddWayNode(ends, 9);
		            Expect(ends,211);
		            Expect(ends,27);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {212}))
		        {
		            AddWayNode(ends, 10);
		            Expect(ends,212);
		            Expect(ends,27);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {213}))
		        {
		            AddWayNode(ends, 11);
		            Expect(ends,213);
		            Expect(ends,214);
		            result.AddFrom(ends);
		        }

		        // Hands the collected union over to ends; when no branch matched, result has
		        // nothing in it.
		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        // Both pooled lists go back to the cache once the branches finish or a nested call
		        // throws.
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// One of three single tokens: 74, 152 or 115, marked 0, 1 and 2. Branch 0 of Alt12 reaches
		/// it after 203, and Alt14 accepts the same 152 and 115 but not 74.
		/// </summary>
		protected void Alt13(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {74}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,74);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {152}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,152);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {115}))
		        {
		            AddWayNode(ends, 2);
		            Expect(ends,115);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Two single-token choices, 152 as node 0 or 115 as node 1, read by branch 3 of Alt12
		/// after token 205.
		/// </summary>
		protected void Alt14(WayPointList ends)
		{
            if (ends.Count == 0)
                return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {152}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,152);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {115}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,115);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Nine single-token choices. Nodes 0 to 7 go to tokens 9, 11 and 14 through 19, and node 8
		/// goes to token 10, so a way's node number does not follow token order.
		/// </summary>
		protected void Alt15(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {9}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,9);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {11}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,11);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {14}))
		        {
		            AddWayNode(ends, 2);
		            Expect(ends,14);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {15}))
		        {
		            AddWayNode(ends, 3);
		            Expect(ends,15);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {16}))
		        {
		            AddWayNode(ends, 4);
		            Expect(ends,16);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {17}))
		        {
		            AddWayNode(ends, 5);
		            Expect(ends,17);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {18}))
		        {
		            AddWayNode(ends, 6);
		            Expect(ends,18);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {19}))
		        {
		            AddWayNode(ends, 7);
		            Expect(ends,19);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {10}))
		        {
		            AddWayNode(ends, 8);
		            Expect(ends,10);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Same loop shape as Iter12, but each pass after token 197 reads a full expression through
		/// expressionWayCalc. temp collects the way after every expression as a stop point marked
		/// 0.
		/// </summary>
		protected void Iter13(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    try
		    {
		        temp.CopyFrom(ends);
		        AddWayNode(temp, 0);
		        do
		        {
		            if (CheckLAToken(ends, new int[] {197}))
		            {
		                AddWayNode(ends, 1);
		                Expect(ends,197);
		                this.expressionWayCalc(ends);
		                ListAddWithWayNode(temp, ends, 0);
		            }
		        } while (ends.Count != 0);
		        ends.MoveFrom(temp);
		    }
		    finally
		    {
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Zero or more repeats of token 31 followed by expressionNotWayCalc, with the same
		/// stop-point bookkeeping as Iter12 and Iter13.
		/// </summary>
		protected void Iter14(WayPointList ends)
		{
            if (ends.Count == 0)
                return;

		    var temp = WayPointListCache.Get();
		    try
		    {
		        temp.CopyFrom(ends);
		        AddWayNode(temp, 0);
		        do
		        {
		            if (CheckLAToken(ends, new int[] {31}))
		            {
		                AddWayNode(ends, 1);
		                Expect(ends,31);
		                this.expressionNotWayCalc(ends);
		                ListAddWithWayNode(temp, ends, 0);
		            }
		        } while (ends.Count != 0);
		        ends.MoveFrom(temp);
		    }
		    finally
		    {
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Either token 145 followed by expressionNotWayCalc again, or a logical term. Token 145
		/// also sits in the logical-term set, so when it is the lookahead both branches run and
		/// result keeps the ways from each.
		/// </summary>
		protected void Alt16(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {145}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,145);
		            this.expressionNotWayCalc(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {221,230,271,78,112,282,327,319,287,216,317,288,283,127,262,167,292,207,322,186,
            206,279,311,314,223,299,32,94,217,304,285,86,295,276,231,328,214,324,203,298,320,204,145,306,212,210,9,268,286,1,111,
            6,296,129,313,5,303,237,213,293,315,201,13,302,309,325,11,17,300,202,290,19,2,222,7,15,20,235,294,238,219,52,215,312,
            25,301,148,297,284,272,307,316,21,310,8,236,16,124,14,119,308,198,205,53,280,102,10,3,220,323,200,209,88,165,211,208,
            318,132,18,12,278,70,218,273,274,289,4,291,305,281,101,259,321,326}))  //     logicalTerms
		        {
		            // No token is consumed before the call; expressionLogicalTermWayCalc reads the
		            // term from the current position.
		            AddWayNode(ends, 1);
		            this.expressionLogicalTermWayCalc(ends);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Four alternatives. Branch 0 is a logical expression enclosed by 198 and 199, and branch
		/// 1 is an operand (Alt18) followed by a predicate tail (Alt19). Branch 2 is token 32 with
		/// a sub-select between 198 and 199. Branch 3 is 53 or 102 (Alt24), then inside 198 and 199
		/// a column or 227, token 197 and a string literal.
		/// </summary>
		protected void Alt17(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {198}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,198);
		            this.expressionLogicalWayCalc(ends);
		            Expect(ends,199);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        // 198 is also in this set, so a 198 lookahead runs both branch 0 and branch 1.
		        // Tokens 32, 53 and 102 are absent here, so branches 2 and 3 do not overlap this
		        // branch.
		        if (CheckLAToken(ends, new int[] {221,230,271,78,112,282,327,319,287,216,317,288,283,127,262,167,292,207,322,186,206,
            279,311,314,223,299,94,217,304,285,86,295,276,231,328,214,324,203,298,320,204,145,306,212,210,9,268,286,1,111,6,296,
            129,313,5,303,237,213,293,315,201,13,302,309,325,11,17,300,202,290,19,2,222,7,15,20,235,294,238,219,52,215,312,25,301,
            148,297,284,272,307,316,21,310,8,236,16,124,14,119,308,198,205,280,10,3,220,323,200,209,88,165,211,208,318,132,18,12,
            278,70,218,273,274,289,4,291,305,281,101,259,321,326}))
		        {
		            AddWayNode(ends, 1);
		            this.Alt18(ends);
		            this.Alt19(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {32}))
		        {
		            AddWayNode(ends, 2);
		            Expect(ends,32);
		            Expect(ends,198);
		            this.subSelectStatementWayCalc(ends);
		            Expect(ends,199);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        // Order of reads: Alt24 consumes 102 or 53, then 198, Alt25 for the first
		        // argument, 197, a string literal and finally 199.
		        if (CheckLAToken(ends, new int[] {53,102}))
		        {
		            AddWayNode(ends, 3);
		            this.Alt24(ends);
		            Expect(ends,198);
		            this.Alt25(ends);
		            Expect(ends,197);
		            this.stringLiteralWayCalc(ends);
		            Expect(ends,199);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Operand in front of a predicate tail. When fStrictLogicalExpressions is false, branch 0
		/// is an empty choice that consumes nothing. It is offered when the lookahead is one of the
		/// same fourteen tokens that open a branch of Alt19, so the tail may follow without a left
		/// operand. Branch 1 reads an expression.
		/// </summary>
		protected void Alt18(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (!fStrictLogicalExpressions && CheckLAToken(ends, new int[] {321,322,94,323,326,324,112,52,328,
            223,127,145,327,325}))
		        {
		            // No Expect here: the way is only marked 0 and passed on with its position
		            // unchanged.
		            AddWayNode(ends, 0);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {221,230,271,78,282,301,10,307,124,317,288,283,262,167,292,207,222,186,
            206,279,311,299,217,304,285,86,295,287,231,14,214,298,274,198,165,210,9,268,286,1,111,6,296,129,313,5,303,213,293,315,
            201,13,302,309,237,202,204,276,300,272,212,19,290,314,208,7,15,20,235,278,238,219,215,312,25,148,2,297,284,216,320,316,
            21,310,8,236,16,119,308,319,11,205,280,3,220,17,294,200,209,88,211,203,318,132,18,12,259,70,218,273,289,4,291,305,
            281,101,306}))  //     expression
		        {
		            AddWayNode(ends, 1);
		            this.expressionWayCalc(ends);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Predicate tail after an operand. Its branches are: 223 then Alt20, only outside strict
		/// mode; a comparison operator then Alt21; 112, an optional 145 and Alt22; optional 145,
		/// 127, an expression and an optional 192-expression; optional 145, 52, an expression, 31
		/// and another expression; and optional 145, 94, then a list or sub-select between 198 and
		/// 199.
		/// </summary>
		protected void Alt19(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        // 223 is also in branch 1's operator set, so outside strict mode a 223 lookahead
		        // explores both this branch and the comparison branch.
		        if (!fStrictLogicalExpressions && CheckLAToken(ends, new int[] {223}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,223);
		            this.Alt20(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {321,322,323,326,324,328,223,327,325}))
		        {
		            AddWayNode(ends, 1);
		            this.comparisonOperatorWayCalc(ends);
		            this.Alt21(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {112}))
		        {
		            AddWayNode(ends, 2);
		            Expect(ends,112);
		            this.Opt25(ends);
		            this.Alt22(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        // 145 opens branches 3, 4 and 5 alike, so with 145 next all three are tried. In
		        // each, Opt26, Opt28 or Opt29 consumes the 145, and the next Expect on 127, 52 or
		        // 94 is what separates them.
		        if (CheckLAToken(ends, new int[] {127,145}))
		        {
		            AddWayNode(ends, 3);
		            // Opt26 runs before Expect(127), so a 145 that is present is consumed first.
		            this.Opt26(ends);
		            Expect(ends,127);
		            this.expressionWayCalc(ends);
		            this.Opt27(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {52,145}))
		        {
		            AddWayNode(ends, 4);
		            this.Opt28(ends);
		            Expect(ends,52);
		            this.expressionWayCalc(ends);
		            Expect(ends,31);
		            this.expressionWayCalc(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {94,145}))
		        {
		            AddWayNode(ends, 5);
		            this.Opt29(ends);
		            Expect(ends,94);
		            Expect(ends,198);
		            this.Alt23(ends);
		            Expect(ends,199);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Either 224 as node 0 or 225 as node 1, read after token 223 in branch 0 of Alt19.
		/// </summary>
		protected void Alt20(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {224}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,224);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {225}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,225);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Right side of a comparison: an expression, or the set form read by
		/// expressionCompWithSetWayCalc and opened by 34, 25 or 113. Token 25 is in both sets, so a
		/// 25 lookahead runs both branches.
		/// </summary>
		protected void Alt21(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {221,230,271,78,282,301,10,307,124,317,288,283,262,167,292,207,222,
            186,206,279,311,299,217,304,285,86,295,287,231,14,214,298,274,198,165,210,9,268,286,1,111,6,296,129,313,5,303,213,293,
            315,201,13,302,309,237,202,204,276,300,272,212,19,290,314,208,7,15,20,235,278,238,219,215,312,25,148,2,297,284,216,
            320,316,21,310,8,236,16,119,308,319,11,205,280,3,220,17,294,200,209,88,211,203,318,132,18,12,259,70,218,273,289,4,
            291,305,281,101,306}))  //     expression
		        {
		            AddWayNode(ends, 0);
		            this.expressionWayCalc(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {34,25,113}))  //     expressionCompWithSet
		        {
		            AddWayNode(ends, 1);
		            this.expressionCompWithSetWayCalc(ends);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Optional 145 between 112 and Alt22. Unlike Opt24, node 0 is added to the copy only when
		/// the lookahead is already 224, 226, 148 or 225, the tokens Alt22 can start with. temp is
		/// merged back into ends either way.
		/// </summary>
		protected void Opt25(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    try
		    {
		        temp.CopyFrom(ends);
		        if (CheckLAToken(temp, new int[] {224,226,148,225}))
		            AddWayNode(temp, 0);
		        if (CheckLAToken(ends, new int[] {145}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,145);
		        }
		        ends.AddFrom(temp);
		    }
		    finally
		    {
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Branch 0, token 148, is available on every server version, while 225, 224 and 226 are
		/// accepted only when ServerVersion is at least 9. With ServerVersion 8 and 225 next, no
		/// branch adds to result.
		/// </summary>
		protected void Alt22(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {148}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,148);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        // The version test comes first, so on older servers the lookahead set is not even
		        // checked.
		        if (this.ServerVersion >= 9 && CheckLAToken(ends, new int[] {225}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,225);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (this.ServerVersion >= 9 && CheckLAToken(ends, new int[] {224}))
		        {
		            AddWayNode(ends, 2);
		            Expect(ends,224);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (this.ServerVersion >= 9 && CheckLAToken(ends, new int[] {226}))
		        {
		            AddWayNode(ends, 3);
		            Expect(ends,226);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Optional 145 before 127 in branch 3 of Alt19. Node 0 marks the skip way when 127 is
		/// already next, and node 1 marks the way that consumes 145.
		/// </summary>
		protected void Opt26(WayPointList ends)
		{
            if (ends.Count == 0)
                return;

		    var temp = WayPointListCache.Get();
		    try
		    {
		        temp.CopyFrom(ends);
		        if (CheckLAToken(temp, new int[] {127}))
		            AddWayNode(temp, 0);
		        if (CheckLAToken(ends, new int[] {145}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,145);
		        }
		        ends.AddFrom(temp);
		    }
		    finally
		    {
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Optional tail of token 192 and an expression, after the expression that follows 127. The
		/// skip way is marked 0 with no lookahead test, unlike in Opt25, Opt26, Opt28 and Opt29.
		/// </summary>
		protected void Opt27(WayPointList ends)
		{
            if (ends.Count == 0)
                return;

		    var temp = WayPointListCache.Get();
		    try
		    {
		        temp.CopyFrom(ends);
		        AddWayNode(temp, 0);
		        if (CheckLAToken(ends, new int[] {192}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,192);
		            this.expressionWayCalc(ends);
		        }
		        ends.AddFrom(temp);
		    }
		    finally
		    {
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Optional 145 before 52 in branch 4 of Alt19. It has the same shape as Opt26, with node 0
		/// added only when 52 is next.
		/// </summary>
		protected void Opt28(WayPointList ends)
		{
            if (ends.Count == 0)
                return;

		    var temp = WayPointListCache.Get();
		    try
		    {
		        temp.CopyFrom(ends);
		        if (CheckLAToken(temp, new int[] {52}))
		            AddWayNode(temp, 0);
		        if (CheckLAToken(ends, new int[] {145}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,145);
		        }
		        ends.AddFrom(temp);
		    }
		    finally
		    {
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Optional 145 before 94 in branch 5 of Alt19. It has the same shape as Opt26, with node 0
		/// added only when 94 is next.
		/// </summary>
		protected void Opt29(WayPointList ends)
		{
            if (ends.Count == 0)
                return;

		    var temp = WayPointListCache.Get();
		    try
		    {
		        temp.CopyFrom(ends);
		        if (CheckLAToken(temp, new int[] {94}))
		            AddWayNode(temp, 0);
		        if (CheckLAToken(ends, new int[] {145}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,145);
		        }
		        ends.AddFrom(temp);
		    }
		    finally
		    {
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Content between 198 and 199 after token 94: a sub-select, on lookahead 98 or 198, or an
		/// expression list. 198 appears in both sets, so a 198 lookahead explores both branches and
		/// result keeps the ways from each.
		/// </summary>
		protected void Alt23(WayPointList ends)
		{
            if (ends.Count == 0)
                return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {98,198}))
		        {
		            AddWayNode(ends, 0);
		            this.subSelectStatementWayCalc(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {221,230,271,78,282,301,10,307,124,317,288,283,262,167,292,207,222,186,
            206,279,311,299,217,304,285,86,295,287,231,14,214,298,274,198,165,210,9,268,286,1,111,6,296,129,313,5,303,213,293,315,
            201,13,302,309,237,202,204,276,300,272,212,19,290,314,208,7,15,20,235,278,238,219,215,312,25,148,2,297,284,216,320,316,
            21,310,8,236,16,119,308,319,11,205,280,3,220,17,294,200,209,88,211,203,318,132,18,12,259,70,218,273,289,4,291,305,
            281,101,306}))  //     expressionList
		        {
		            AddWayNode(ends, 1);
		            this.expressionListWayCalc(ends);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// Picks 102 as node 0 or 53 as node 1, the two tokens that open branch 3 of Alt17.
		/// </summary>
		protected void Alt24(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {102}))
		        {
		            AddWayNode(ends, 0);
		            Expect(ends,102);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {53}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,53);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }

		/// <summary>
		/// First argument inside branch 3 of Alt17: a database column read by dbColumnWayCalc, or
		/// token 227.
		/// </summary>
		protected void Alt25(WayPointList ends)
		{
		    if (ends.Count == 0)
		        return;

		    var temp = WayPointListCache.Get();
		    temp.MoveFrom(ends);
		    var result = WayPointListCache.Get();
		    try
		    {
		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {278,221,18,214,200,20,204,21,216,9,262,276,273,206,207,19,280,201,
            4,219,284,281,282,78,218,86,16,208,14,272,259,213,13,319,210,10,220,202,283,212,217,222,5,215,209,268,17,211,285,88,
            124,186,11,274,271,205,15,203,12,279,320}))
		        {
		            AddWayNode(ends, 0);
		            this.dbColumnWayCalc(ends);
		            result.AddFrom(ends);
		        }

		        ends.CopyFrom(temp);
		        if (CheckLAToken(ends, new int[] {227}))
		        {
		            AddWayNode(ends, 1);
		            Expect(ends,227);
		            result.AddFrom(ends);
		        }

		        ends.MoveFrom(result);
		        return;
		    }
		    finally
		    {
		        WayPointListCache.Put(result);
		        WayPointListCache.Put(temp);
		    }
        }
	}
}
