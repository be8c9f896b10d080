/*
 * Walks alternative, optional and repeated parts of the MSSQL grammar by tracking a set of way
 * points instead of a single parse position. Each Alt method saves the incoming set and replays it
 * through every branch whose lookahead check passes. It tags each such branch with AddWayNode and
 * unions all branch results back into ends, so several branches can succeed for the same input.
 * Each Opt method keeps a copy of the incoming set as the skip path (tag 0), runs its guarded body
 * on ends (tag 1), then merges the two. Iter24 repeats its body until ends runs dry and gathers
 * every stopping point. Scratch lists come from Helpers.WayPointListCache and go back in finally
 * blocks, so none may be kept after a method returns.
 */
#pragma warning disable

using Stimulsoft.Database;



using static Stimulsoft.Database.Helpers;


namespace Stimulsoft.Database
{
	internal partial class MSSQLParser : BaseParser
	{
		/// <summary>
		/// Chooses between the user-type path (branch 0, via SQLTypeUserWayCalc) and the built-in
		/// type path (branch 1, via Alt54). The branch 1 gate is exactly the union of Alt54's three
		/// branch gates, 34 tokens, so Alt54 is entered only when one of its branches can start.
		/// Tokens such as 221, 262, 259 and 215 appear in both gates, so for those lookaheads both
		/// branches run and both sets of results end up in ends.
		/// </summary>
		protected void Alt53(WayPointList ends)
		{
        // An empty set means every earlier path has already died. Returning early skips the pool
        // round trip and leaves ends empty for the caller.
        if (ends.Count == 0) return;
        // Scratch list from the shared pool that holds the starting way points for every branch.
        // It must go back through the matching Put in the finally block.
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            // The incoming points are set aside so that ends can be rebuilt from the same start
            // for each branch.
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                // Every branch must start from the same saved points. Without this reset, a branch
                // would continue from wherever the previous branch left ends.
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
                {
                    // Tags the way with the index of this branch, 0 here, so that each path
                    // records which alternative it took.
                    AddWayNode(ends, 0);
					SQLTypeUserWayCalc(ends);					
					// Results accumulate rather than replace, so a later branch adds its own end
					// points to this branch's.
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 221, 240, 257, 267, 252, 249, 122, 262, 248, 242, 260, 255, 261, 251, 247, 245, 246, 136, 135, 259, 244, 250, 256, 243, 258, 215, 265, 171, 264, 254, 266, 241, 253, 263))
                {
                    AddWayNode(ends, 1);
					Alt54(ends);
					nextBegins.AddFrom(ends);
                }
                // ends becomes the union of the branch results collected in nextBegins.
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                // The list is returned even when a sub-call throws, so the pool never loses it.
                // The inner list goes back before the outer one.
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Three built-in type families: branch 0 covers single-keyword types via Alt55, branch 1
		/// runs Alt56 and then the optional suffix of Opt43, and branch 2 runs Alt58 and then
		/// Opt44. Each gate equals the set of tokens its sub-alternative can start with. Token 136
		/// sits in both the branch 0 and branch 1 gates, so both are explored when it is next.
		/// </summary>
		protected void Alt54(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 250, 215, 122, 243, 255, 240, 254, 252, 246, 241, 242, 244, 249, 135, 136, 253, 248, 247, 171, 251, 245, 257, 256))
                {
                    AddWayNode(ends, 0);
					Alt55(ends);					
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                // This gate matches the nine tokens that open Alt56's branches, counting 136 for
                // its composite branch 4.
                if (CheckLAToken(ends, 263, 221, 259, 264, 262, 258, 136, 260, 261))
                {
                    AddWayNode(ends, 1);
                    Alt56(ends);
					// Opt43 runs on the end points that Alt56 produced, so the optional suffix can
					// follow any Alt56 branch.
					Opt43(ends);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 266, 267, 265))
                {
                    AddWayNode(ends, 2);
                    // Alt58 accepts exactly 265, 266 or 267, the tokens gated here, and Opt44 then
                    // works on its results.
                    Alt58(ends);
					Opt44(ends);
					nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Twenty-three branches, numbered 0 to 22, each guarded by a different single token that
		/// it also consumes. The branch index passed to AddWayNode records which keyword was seen.
		/// Branches 13 and 16 are the only ones that require a second token: 251 after 136, and 30
		/// after 171.
		/// </summary>
		protected void Alt55(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                // Branch indices follow the order of these checks, not the token values, so
                // reordering the checks changes the recorded tags.
                if (CheckLAToken(ends, 240))
                {
                    AddWayNode(ends, 0);
                    Expect(ends,240);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 241))
                {
                    AddWayNode(ends, 1);
                    Expect(ends,241);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 242))
                {
                    AddWayNode(ends, 2);
                    Expect(ends,242);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 243))
                {
                    AddWayNode(ends, 3);
                    Expect(ends,243);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 244))
                {
                    AddWayNode(ends, 4);
                    Expect(ends,244);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 245))
                {
                    AddWayNode(ends, 5);
                    Expect(ends,245);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 246))
                {
                    AddWayNode(ends, 6);
                    Expect(ends,246);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 247))
                {
                    AddWayNode(ends, 7);
                    Expect(ends,247);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 248))
                {
                    AddWayNode(ends, 8);
                    Expect(ends,248);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 249))
                {
                    AddWayNode(ends, 9);
                    Expect(ends, 249);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 250))
                {
                    AddWayNode(ends, 10);
                    Expect(ends,250);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 251))
                {
                    AddWayNode(ends, 11);
                    Expect(ends,251);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 252))
                {
                    AddWayNode(ends, 12);
                    Expect(ends,252);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 136))
                {
                    AddWayNode(ends, 13);
                    // Branch 13 needs two tokens: after 136 the Expect on 251 is required as well,
                    // so 136 alone does not complete this branch.
                    Expect(ends, 136);
                    Expect(ends,251);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 253))
                {
                    AddWayNode(ends, 14);
                    Expect(ends,253);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 135))
                {
                    AddWayNode(ends, 15);
                    Expect(ends,135);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 171))
                {
                    AddWayNode(ends, 16);
                    // Branch 16 likewise pairs 171 with a following 30.
                    Expect(ends, 171);
                    Expect(ends,30);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 254))
                {
                    AddWayNode(ends, 17);
                    Expect(ends,254);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 122))
                {
                    AddWayNode(ends, 18);
                    Expect(ends,122);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 255))
                {
                    AddWayNode(ends, 19);
                    Expect(ends,255);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 256))
                {
                    AddWayNode(ends, 20);
                    Expect(ends,256);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 257))
                {
                    AddWayNode(ends, 21);
                    Expect(ends, 257);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 215))
                {
                    AddWayNode(ends, 22);
                    Expect(ends,215);
					nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Eight branches, most of them one token. Branch 4 is the composite form: an optional 136
		/// (Opt41), then 262 or 263 (Alt57), then an optional 173 (Opt42).
		/// </summary>
		protected void Alt56(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 258))
                {
                    AddWayNode(ends, 0);
                    Expect(ends,258);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 259))
                {
                    AddWayNode(ends, 1);
                    Expect(ends,259);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 260))
                {
                    AddWayNode(ends, 2);
                    Expect(ends,260);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 261))
                {
                    AddWayNode(ends, 3);
                    Expect(ends,261);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                // The gate lists every token that can start the composite form: 136 for Opt41's
                // body, and 262 or 263 for Alt57 when Opt41 is skipped.
                if (CheckLAToken(ends, 263,136,262))
                {
                    AddWayNode(ends, 4);
					Opt41(ends);
                    Alt57(ends);
					Opt42(ends);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 221))
                {
                    AddWayNode(ends, 5);
                    Expect(ends,221);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 264))
                {
                    AddWayNode(ends, 6);
                    Expect(ends, 264);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                // Same gate as branch 5. Both branches run for 221, so the one-token form and the
                // 221 173 form are both kept as separate paths.
                if (CheckLAToken(ends, 221))
                {
                    AddWayNode(ends, 7);
                    Expect(ends,221);
                    Expect(ends,173);
					nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Optional 136 before Alt57. begins keeps the skip path, but tags it 0 only when the next
		/// token is 263 or 262, the two tokens Alt57 accepts. This marks the skip only where Alt57
		/// could follow.
		/// </summary>
		protected void Opt41(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            // Copied, not moved: ends must keep its points for the take path while begins holds
            // the skip path.
            begins.CopyFrom(ends);
			//option
            if (CheckLAToken(begins, 263,262))
			{
			AddWayNode(begins, 0);
			}
            // The take check runs on ends, so only the take path is advanced past 136 and tagged
            // 1.
            if (CheckLAToken(ends, 136))
            {
			AddWayNode(ends, 1);
                Expect(ends,136);
            }
			// Merging gives ends both outcomes. With lookahead 136 the take path is tagged 1 and
			// the skip path gets no tag; with 262 the skip path is tagged 0.
			ends.AddFrom(begins);
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Choice between 262 (branch 0) and 263 (branch 1). The gates are distinct, so each
		/// lookahead selects one branch.
		/// </summary>
		protected void Alt57(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 262))
                {
                    AddWayNode(ends, 0);
                    Expect(ends,262);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 263))
                {
                    AddWayNode(ends, 1);
                    Expect(ends,263);
					nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Optional trailing 173 after Alt57. Unlike Opt41, the skip tag 0 is added
		/// unconditionally, so every incoming point is kept as a valid stopping place whatever
		/// follows.
		/// </summary>
		protected void Opt42(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
			//option
            AddWayNode(begins, 0);
            // Only ends goes past 173. begins still holds the positions before it, so both the
            // with-173 and without-173 forms reach the caller.
            if (CheckLAToken(ends, 173))
            {
			AddWayNode(ends, 1);
                Expect(ends,173);
            }
			ends.AddFrom(begins);
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Optional three-token suffix 198, 1, 199 after an Alt56 type. Skip tag 0 is always added,
		/// and the take path is tagged 1 and must match all three tokens in order. For the input
		/// 198 1 199, the result holds both the unconsumed skip points and the points after 199.
		/// </summary>
		protected void Opt43(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
			//option
            AddWayNode(begins, 0);
            if (CheckLAToken(ends, 198))
            {
			AddWayNode(ends, 1);
                Expect(ends,198);
                Expect(ends,1);
                Expect(ends,199);
            }
			ends.AddFrom(begins);
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Exactly one of 265, 266 or 267, tagged 0, 1 or 2 in that order.
		/// </summary>
		protected void Alt58(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 265))
                {
                    AddWayNode(ends, 0);
                    Expect(ends,265);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 266))
                {
                    AddWayNode(ends, 1);
                    Expect(ends,266);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 267))
                {
                    AddWayNode(ends, 2);
                    Expect(ends,267);
					nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Optional bracketed suffix after an Alt58 type: 198, then 1, then an optional 197 1 pair
		/// from Opt45, then 199. The skip path is always tagged 0.
		/// </summary>
		protected void Opt44(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
			//option
            AddWayNode(begins, 0);
            if (CheckLAToken(ends, 198))
            {
			AddWayNode(ends, 1);
                Expect(ends,198);
                Expect(ends,1);
                // Opt45 sits between the first 1 and the closing 199, so both 198 1 199 and 198 1
                // 197 1 199 are accepted forms.
                Opt45(ends);
                Expect(ends,199);
            }
			ends.AddFrom(begins);
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Optional 197 followed by 1. The skip path is tagged 0 only when the next token is 199,
		/// the token Opt44 expects right after this method, so a skip is marked only where the
		/// closing token can follow.
		/// </summary>
		protected void Opt45(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
			//option
            if (CheckLAToken(begins, 199))
			{
			AddWayNode(begins, 0);
			}
            if (CheckLAToken(ends, 197))
            {
			AddWayNode(ends, 1);
                Expect(ends,197);
                Expect(ends,1);
            }
			ends.AddFrom(begins);
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Four alternatives: the lone token 227; an alias expression, then 223, then an
		/// expression; a db object followed by 269; or an expression with an optional alias from
		/// Opt46. The gates of branches 1, 2 and 3 overlap heavily, so for a typical identifier
		/// lookahead all three run and their end points are unioned.
		/// </summary>
		protected void Alt59(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 227))
                {
                    AddWayNode(ends, 0);
                    Expect(ends,227);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                // Compared with branch 2's gate, this gate also admits 7 and 8 and lacks 285.
                if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 8, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 7, 205, 15, 203, 12, 279, 320))
                {
                    AddWayNode(ends, 1);
                    aliasExpressionWayCalc(ends);
                    Expect(ends,223);
// Order matters: the alias part and the 223 separator are consumed before the expression, so each
// way point added here has passed all three pieces.
expressionWayCalc(ends);					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                // This gate includes 285, which branches 1 and 3 do not, so a lookahead of 285
                // reaches only the db object branch.
                if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
                {
                    AddWayNode(ends, 2);
                    dbObjectWayCalc(ends);
                    Expect(ends,269);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                // This is the widest gate in the file. It is the only branch open to tokens such
                // as 1, 2, 3 and 198, so for those lookaheads only this branch runs.
                if (CheckLAToken(ends, 221, 230, 271, 78, 282, 301, 10, 307, 124, 317, 288, 283, 262, 167, 292, 207, 222, 186, 206, 279, 311, 299, 217, 304, 285, 86, 295, 287, 231, 14, 214, 298, 274, 198, 165, 210, 9, 268, 286, 1, 111, 6, 296, 129, 313, 5, 303, 213, 293, 315, 201, 13, 302, 309, 237, 202, 204, 276, 300, 272, 212, 19, 290, 314, 208, 7, 15, 20, 235, 278, 238, 219, 215, 312, 25, 148, 2, 297, 284, 216, 320, 316, 21, 310, 8, 236, 16, 119, 308, 319, 11, 205, 280, 3, 220, 17, 294, 200, 209, 88, 211, 203, 318, 132, 18, 12, 259, 70, 218, 273, 289, 4, 291, 305, 281, 101, 306))
                {
                    AddWayNode(ends, 3);
                    expressionWayCalc(ends);
					// Opt46 works on the points left after the expression and adds an optional
					// alias.
					Opt46(ends);
					nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Optional alias after an expression. The skip path is always tagged 0. The take path,
		/// gated on 37 or any token that can start the alias, runs Alt60 for the optional 37 and
		/// then aliasExpressionWayCalc.
		/// </summary>
		protected void Opt46(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
			//option
            AddWayNode(begins, 0);
            if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 37, 9, 262, 276, 8, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 7, 205, 15, 203, 12, 279, 320))
            {
			AddWayNode(ends, 1);
                Alt60(ends);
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
		/// Optional 37, written as a two-way choice. Branch 0 consumes 37. Branch 1 consumes
		/// nothing and only tags the points, so aliasExpressionWayCalc in Opt46 sees the same
		/// positions it would have without the 37. Branch 1 is gated on the alias-start set, so the
		/// empty choice is made only when an alias can come next.
		/// </summary>
		protected void Alt60(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 37))
                {
                    AddWayNode(ends, 0);
                    Expect(ends,37);
					nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 8, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 7, 205, 15, 203, 12, 279, 320))
                {
                    AddWayNode(ends, 1);
                    // No token is consumed here; the tag alone records that 37 was absent.
                    nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Identifier or string literal. Branch 0 takes the identifier-start set and branch 1 takes
		/// 7 or 8. The two gates share no token, so each lookahead selects at most one branch.
		/// </summary>
		protected void Alt61(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
                {
                    AddWayNode(ends, 0);
                    identifierWayCalc(ends);
                    nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 7, 8))
                {
                    AddWayNode(ends, 1);
                    stringLiteralWayCalc(ends);
                    nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Optional prefix of segments ending in 285, built from three nested optionals: Opt47
		/// wraps Opt48, which wraps Opt49. Each layer adds its own identifier-or-empty choice
		/// followed by 285. For example, A 285 B 285 C 285 is read as A 285 by Opt49, B 285 by
		/// Alt63 and Opt48, and C 285 by Alt64 and Opt47.
		/// </summary>
		protected void Opt47(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
			//option
            if (CheckLAToken(begins, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
			{
			AddWayNode(begins, 0);
			}
            // The take gate adds 285 to the identifier set because every inner piece may be empty,
            // so the prefix can begin directly with 285.
            if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
            {
			AddWayNode(ends, 1);
                Opt48(ends);
                Alt64(ends);
                Expect(ends,285);
            }
			ends.AddFrom(begins);
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Middle layer with the same shape as Opt47. Its skip path is tagged 0 when the next token
		/// is an identifier start or 285, the tokens that Alt64 in Opt47 accepts right after it.
		/// </summary>
		protected void Opt48(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
			//option
            if (CheckLAToken(begins, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
			{
			AddWayNode(begins, 0);
			}
            if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
            {
			AddWayNode(ends, 1);
                Opt49(ends);
                Alt63(ends);
                Expect(ends,285);
            }
			ends.AddFrom(begins);
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Innermost layer: an optional identifier or nothing, then 285. Its skip tag uses the same
		/// set as Opt48's, matching what Alt63 accepts right after it.
		/// </summary>
		protected void Opt49(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
			//option
            if (CheckLAToken(begins, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
			{
			AddWayNode(begins, 0);
			}
            if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 285, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
            {
			AddWayNode(ends, 1);
                Alt62(ends);
                Expect(ends,285);
            }
			ends.AddFrom(begins);
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Branch 0 reads an identifier. Branch 1, gated on 285, consumes nothing so that the
		/// Expect of 285 in Opt49 can take that token. This lets a segment be just 285 with no name
		/// before it.
		/// </summary>
		protected void Alt62(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
                {
                    AddWayNode(ends, 0);
                    identifierWayCalc(ends);
                    nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 285))
                {
                    // Tagging without consuming keeps 285 as the next token for the caller's
                    // Expect.
                    AddWayNode(ends, 1);
                    nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Same identifier-or-empty choice as Alt62, used before the 285 in Opt48.
		/// </summary>
		protected void Alt63(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
                {
                    AddWayNode(ends, 0);
                    identifierWayCalc(ends);
                    nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 285))
                {
                    AddWayNode(ends, 1);
                    nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Same identifier-or-empty choice as Alt62, used before the final 285 in Opt47.
		/// </summary>
		protected void Alt64(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.MoveFrom(ends);
			//alt
			var nextBegins = Helpers.WayPointListCache.Get();
            try
            {
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 278, 221, 18, 214, 200, 20, 204, 21, 216, 9, 262, 276, 273, 206, 207, 19, 280, 201, 4, 219, 284, 281, 282, 78, 218, 16, 208, 14, 272, 259, 213, 13, 319, 210, 10, 220, 202, 283, 212, 217, 222, 5, 215, 209, 268, 17, 211, 124, 186, 11, 274, 271, 205, 15, 203, 12, 279, 320))
                {
                    AddWayNode(ends, 0);
                    identifierWayCalc(ends);
                    nextBegins.AddFrom(ends);
                }
                ends.CopyFrom(begins);
                if (CheckLAToken(ends, 285))
                {
                    AddWayNode(ends, 1);
                    nextBegins.AddFrom(ends);
                }
                ends.MoveFrom(nextBegins);
            }
            finally
            {
                Helpers.WayPointListCache.Put(nextBegins);
            }
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
		/// <summary>
		/// Zero or more joined tables. begins starts as a copy of the incoming points tagged 0, the
		/// exit taken before any repetition. Each pass whose lookahead is one of 117, 100, 115, 78,
		/// 124, 62 or 197 tags the points 1, runs joinedTableWayCalc on ends and adds the results
		/// to begins through ListAddWithWayNode with 0. After n passes, begins holds the exits
		/// after 0 through n joins.
		/// </summary>
		protected void Iter24(WayPointList ends)
		{
        if (ends.Count == 0) return;
        var begins = Helpers.WayPointListCache.Get();
        try
        {
            begins.CopyFrom(ends);
            AddWayNode(begins, 0);
                // The loop stops only when ends is empty. Each pass works on the points left by
                // the previous pass, so the check or joinedTableWayCalc must eventually leave no
                // points for the loop to finish.
                do
                {
                    if (CheckLAToken(ends, 117, 100, 115, 78, 124, 62, 197))
                    {
			            AddWayNode(ends, 1);
                    joinedTableWayCalc(ends);
						ListAddWithWayNode(begins,ends,0);
                    }

                } while (ends.Count > 0);

			// ends receives every exit point gathered in begins, not the exhausted loop state.
			ends.MoveFrom(begins);
			}
			finally
			{
			    Helpers.WayPointListCache.Put(begins);
			}
					}
			}
}
