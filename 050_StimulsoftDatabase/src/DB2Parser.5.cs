/*
 * Computes which positions the DB2Parser grammar can reach. One WayPointList is passed through
 * rule methods, and each runs a fixed sequence of Expect, Opt, Alt and Iter calls, so every step
 * starts from whatever the previous step left in the list. DB2WayCalc runs selectStatementWayCalc
 * and then Opt1. The clause methods below lead into shared rules such as queryExpressionWayCalc
 * and identifierWayCalc. Alt60 handles a 140-branch choice: it saves the incoming list, restores
 * it before every branch, runs each branch whose token passes CheckLAToken and merges the results.
 * Scratch lists are borrowed from WayPointListCache and handed back in finally blocks.
 */
namespace Stimulsoft.Database
{
    internal partial class DB2Parser : BaseParser
    {
        /// <summary>
        /// Tries all 140 branches of one alternative on their own rather than stopping at the first
        /// match. There is no else between the if statements, so every branch whose token
        /// CheckLAToken accepts adds to the result. Branch i records AddWayNode(ends, i), with i
        /// running from 0 to 139 in source order, and then consumes its token with Expect. On
        /// return, ends holds what all matching branches produced together, and the caller
        /// continues from that merged set.
        /// </summary>
        protected void Alt60(WayPointList ends)
        {
            // An empty list leaves no position to continue from, so the method returns before
            // borrowing any list from the cache, and ends stays empty for the caller.
            if (ends.Count == 0) return;
            // cpy keeps the incoming positions for the whole method and is the single source every
            // branch is restored from.
            WayPointList cpy = Stimulsoft.Database.Helpers.WayPointListCache.Get();
            // The outer try returns cpy to WayPointListCache even if CheckLAToken or Expect throws
            // inside a branch.
            try
            {
                // The incoming contents go into cpy through MoveFrom, so each branch can overwrite
                // ends while cpy keeps the original set.
                cpy.MoveFrom(ends);
                // newEnds collects the output of every branch that matched. It must be separate
                // from ends, because ends is reset from cpy between branches.
                var newEnds = Stimulsoft.Database.Helpers.WayPointListCache.Get();
                // The inner try returns newEnds to the cache on any exit, including an exception
                // from a branch, before the outer finally returns cpy.
                try
                {
                    // Restoring from cpy before each test keeps the branches independent. Without
                    // it, the second branch would start from the positions the first branch's
                    // Expect left behind and would test its token at the wrong place.
                    ends.CopyFrom(cpy);
                    // Each branch follows the same pattern: test the token against the restored
                    // positions, mark the branch index with AddWayNode, consume the token with
                    // Expect, then add the resulting positions to newEnds. Token 10 is branch 0,
                    // and tokens 10 to 34 map to branches 0 to 24 in order.
                    if (this.CheckLAToken(ends, 10)) { this.AddWayNode(ends, 0); this.Expect(ends, 10); newEnds.AddFrom(ends); }
                    // The same restore is repeated before every later branch, so branch 50 sees
                    // exactly the input branch 0 saw.
                    ends.CopyFrom(cpy);
                    // Token 11 is tested here as branch 1 and again as branch 43. When it matches,
                    // both branches run and newEnds receives the ends from each.
                    if (this.CheckLAToken(ends, 11)) { this.AddWayNode(ends, 1); this.Expect(ends, 11); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 12)) { this.AddWayNode(ends, 2); this.Expect(ends, 12); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 13)) { this.AddWayNode(ends, 3); this.Expect(ends, 13); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 14)) { this.AddWayNode(ends, 4); this.Expect(ends, 14); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 15)) { this.AddWayNode(ends, 5); this.Expect(ends, 15); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 16)) { this.AddWayNode(ends, 6); this.Expect(ends, 16); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 17)) { this.AddWayNode(ends, 7); this.Expect(ends, 17); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 18)) { this.AddWayNode(ends, 8); this.Expect(ends, 18); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 19)) { this.AddWayNode(ends, 9); this.Expect(ends, 19); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 20)) { this.AddWayNode(ends, 10); this.Expect(ends, 20); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 21)) { this.AddWayNode(ends, 11); this.Expect(ends, 21); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 22)) { this.AddWayNode(ends, 12); this.Expect(ends, 22); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 23)) { this.AddWayNode(ends, 13); this.Expect(ends, 23); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 24)) { this.AddWayNode(ends, 14); this.Expect(ends, 24); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 25)) { this.AddWayNode(ends, 15); this.Expect(ends, 25); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 26)) { this.AddWayNode(ends, 16); this.Expect(ends, 26); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 27)) { this.AddWayNode(ends, 17); this.Expect(ends, 27); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 28)) { this.AddWayNode(ends, 18); this.Expect(ends, 28); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 29)) { this.AddWayNode(ends, 19); this.Expect(ends, 29); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 30)) { this.AddWayNode(ends, 20); this.Expect(ends, 30); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 31)) { this.AddWayNode(ends, 21); this.Expect(ends, 31); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 32)) { this.AddWayNode(ends, 22); this.Expect(ends, 32); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 33)) { this.AddWayNode(ends, 23); this.Expect(ends, 33); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 34)) { this.AddWayNode(ends, 24); this.Expect(ends, 34); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // The tokens jump from 34 to 406 here while the branch indexes keep counting:
                    // 406 is branch 25, and tokens 406 to 423 take branches 25 to 42.
                    if (this.CheckLAToken(ends, 406)) { this.AddWayNode(ends, 25); this.Expect(ends, 406); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 407)) { this.AddWayNode(ends, 26); this.Expect(ends, 407); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 408)) { this.AddWayNode(ends, 27); this.Expect(ends, 408); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 409)) { this.AddWayNode(ends, 28); this.Expect(ends, 409); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 410)) { this.AddWayNode(ends, 29); this.Expect(ends, 410); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 411)) { this.AddWayNode(ends, 30); this.Expect(ends, 411); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 412)) { this.AddWayNode(ends, 31); this.Expect(ends, 412); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 413)) { this.AddWayNode(ends, 32); this.Expect(ends, 413); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 414)) { this.AddWayNode(ends, 33); this.Expect(ends, 414); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 415)) { this.AddWayNode(ends, 34); this.Expect(ends, 415); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 416)) { this.AddWayNode(ends, 35); this.Expect(ends, 416); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 417)) { this.AddWayNode(ends, 36); this.Expect(ends, 417); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 418)) { this.AddWayNode(ends, 37); this.Expect(ends, 418); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 419)) { this.AddWayNode(ends, 38); this.Expect(ends, 419); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 420)) { this.AddWayNode(ends, 39); this.Expect(ends, 420); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 421)) { this.AddWayNode(ends, 40); this.Expect(ends, 421); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 422)) { this.AddWayNode(ends, 41); this.Expect(ends, 422); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 423)) { this.AddWayNode(ends, 42); this.Expect(ends, 423); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // This is the second test of token 11, under branch index 43. It does not
                    // replace branch 1; it adds its own result to newEnds as well.
                    if (this.CheckLAToken(ends, 11)) { this.AddWayNode(ends, 43); this.Expect(ends, 11); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // Tokens 424 to 442 run as branches 44 to 62, one branch per token.
                    if (this.CheckLAToken(ends, 424)) { this.AddWayNode(ends, 44); this.Expect(ends, 424); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 425)) { this.AddWayNode(ends, 45); this.Expect(ends, 425); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 426)) { this.AddWayNode(ends, 46); this.Expect(ends, 426); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 427)) { this.AddWayNode(ends, 47); this.Expect(ends, 427); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 428)) { this.AddWayNode(ends, 48); this.Expect(ends, 428); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 429)) { this.AddWayNode(ends, 49); this.Expect(ends, 429); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 430)) { this.AddWayNode(ends, 50); this.Expect(ends, 430); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 431)) { this.AddWayNode(ends, 51); this.Expect(ends, 431); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 432)) { this.AddWayNode(ends, 52); this.Expect(ends, 432); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 433)) { this.AddWayNode(ends, 53); this.Expect(ends, 433); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 434)) { this.AddWayNode(ends, 54); this.Expect(ends, 434); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 435)) { this.AddWayNode(ends, 55); this.Expect(ends, 435); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 436)) { this.AddWayNode(ends, 56); this.Expect(ends, 436); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 437)) { this.AddWayNode(ends, 57); this.Expect(ends, 437); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 438)) { this.AddWayNode(ends, 58); this.Expect(ends, 438); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 439)) { this.AddWayNode(ends, 59); this.Expect(ends, 439); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 440)) { this.AddWayNode(ends, 60); this.Expect(ends, 440); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 441)) { this.AddWayNode(ends, 61); this.Expect(ends, 441); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 442)) { this.AddWayNode(ends, 62); this.Expect(ends, 442); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // Token 17 is tested again here as branch 63, after first appearing as branch
                    // 7.
                    if (this.CheckLAToken(ends, 17)) { this.AddWayNode(ends, 63); this.Expect(ends, 17); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // Tokens 443 to 475 take branches 64 to 96 in order. For example, 466 is
                    // branch 87, and it is also the token forReadOnlyClauseWayCalc expects last.
                    if (this.CheckLAToken(ends, 443)) { this.AddWayNode(ends, 64); this.Expect(ends, 443); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 444)) { this.AddWayNode(ends, 65); this.Expect(ends, 444); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 445)) { this.AddWayNode(ends, 66); this.Expect(ends, 445); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 446)) { this.AddWayNode(ends, 67); this.Expect(ends, 446); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 447)) { this.AddWayNode(ends, 68); this.Expect(ends, 447); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 448)) { this.AddWayNode(ends, 69); this.Expect(ends, 448); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 449)) { this.AddWayNode(ends, 70); this.Expect(ends, 449); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 450)) { this.AddWayNode(ends, 71); this.Expect(ends, 450); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 451)) { this.AddWayNode(ends, 72); this.Expect(ends, 451); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 452)) { this.AddWayNode(ends, 73); this.Expect(ends, 452); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 453)) { this.AddWayNode(ends, 74); this.Expect(ends, 453); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 454)) { this.AddWayNode(ends, 75); this.Expect(ends, 454); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 455)) { this.AddWayNode(ends, 76); this.Expect(ends, 455); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 456)) { this.AddWayNode(ends, 77); this.Expect(ends, 456); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 457)) { this.AddWayNode(ends, 78); this.Expect(ends, 457); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 458)) { this.AddWayNode(ends, 79); this.Expect(ends, 458); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 459)) { this.AddWayNode(ends, 80); this.Expect(ends, 459); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 460)) { this.AddWayNode(ends, 81); this.Expect(ends, 460); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 461)) { this.AddWayNode(ends, 82); this.Expect(ends, 461); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 462)) { this.AddWayNode(ends, 83); this.Expect(ends, 462); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 463)) { this.AddWayNode(ends, 84); this.Expect(ends, 463); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 464)) { this.AddWayNode(ends, 85); this.Expect(ends, 464); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 465)) { this.AddWayNode(ends, 86); this.Expect(ends, 465); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 466)) { this.AddWayNode(ends, 87); this.Expect(ends, 466); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 467)) { this.AddWayNode(ends, 88); this.Expect(ends, 467); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 468)) { this.AddWayNode(ends, 89); this.Expect(ends, 468); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 469)) { this.AddWayNode(ends, 90); this.Expect(ends, 469); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 470)) { this.AddWayNode(ends, 91); this.Expect(ends, 470); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 471)) { this.AddWayNode(ends, 92); this.Expect(ends, 471); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 472)) { this.AddWayNode(ends, 93); this.Expect(ends, 472); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 473)) { this.AddWayNode(ends, 94); this.Expect(ends, 473); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 474)) { this.AddWayNode(ends, 95); this.Expect(ends, 474); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 475)) { this.AddWayNode(ends, 96); this.Expect(ends, 475); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // Tokens 21 to 24 are tested a second time here, as branches 97 to 100, after
                    // first appearing as branches 11 to 14.
                    if (this.CheckLAToken(ends, 21)) { this.AddWayNode(ends, 97); this.Expect(ends, 21); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 22)) { this.AddWayNode(ends, 98); this.Expect(ends, 22); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 23)) { this.AddWayNode(ends, 99); this.Expect(ends, 23); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 24)) { this.AddWayNode(ends, 100); this.Expect(ends, 24); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // Token 25 is skipped in this second run, so tokens 26 to 30 map to branches
                    // 101 to 105 while 25 remains branch 15 only.
                    if (this.CheckLAToken(ends, 26)) { this.AddWayNode(ends, 101); this.Expect(ends, 26); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 27)) { this.AddWayNode(ends, 102); this.Expect(ends, 27); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 28)) { this.AddWayNode(ends, 103); this.Expect(ends, 28); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 29)) { this.AddWayNode(ends, 104); this.Expect(ends, 29); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 30)) { this.AddWayNode(ends, 105); this.Expect(ends, 30); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // Tokens 476 to 507 take branches 106 to 137 without gaps.
                    if (this.CheckLAToken(ends, 476)) { this.AddWayNode(ends, 106); this.Expect(ends, 476); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 477)) { this.AddWayNode(ends, 107); this.Expect(ends, 477); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 478)) { this.AddWayNode(ends, 108); this.Expect(ends, 478); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 479)) { this.AddWayNode(ends, 109); this.Expect(ends, 479); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 480)) { this.AddWayNode(ends, 110); this.Expect(ends, 480); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 481)) { this.AddWayNode(ends, 111); this.Expect(ends, 481); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 482)) { this.AddWayNode(ends, 112); this.Expect(ends, 482); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 483)) { this.AddWayNode(ends, 113); this.Expect(ends, 483); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 484)) { this.AddWayNode(ends, 114); this.Expect(ends, 484); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 485)) { this.AddWayNode(ends, 115); this.Expect(ends, 485); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 486)) { this.AddWayNode(ends, 116); this.Expect(ends, 486); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 487)) { this.AddWayNode(ends, 117); this.Expect(ends, 487); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 488)) { this.AddWayNode(ends, 118); this.Expect(ends, 488); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 489)) { this.AddWayNode(ends, 119); this.Expect(ends, 489); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 490)) { this.AddWayNode(ends, 120); this.Expect(ends, 490); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 491)) { this.AddWayNode(ends, 121); this.Expect(ends, 491); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 492)) { this.AddWayNode(ends, 122); this.Expect(ends, 492); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 493)) { this.AddWayNode(ends, 123); this.Expect(ends, 493); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 494)) { this.AddWayNode(ends, 124); this.Expect(ends, 494); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 495)) { this.AddWayNode(ends, 125); this.Expect(ends, 495); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 496)) { this.AddWayNode(ends, 126); this.Expect(ends, 496); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 497)) { this.AddWayNode(ends, 127); this.Expect(ends, 497); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 498)) { this.AddWayNode(ends, 128); this.Expect(ends, 498); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 499)) { this.AddWayNode(ends, 129); this.Expect(ends, 499); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 500)) { this.AddWayNode(ends, 130); this.Expect(ends, 500); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 501)) { this.AddWayNode(ends, 131); this.Expect(ends, 501); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 502)) { this.AddWayNode(ends, 132); this.Expect(ends, 502); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 503)) { this.AddWayNode(ends, 133); this.Expect(ends, 503); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 504)) { this.AddWayNode(ends, 134); this.Expect(ends, 504); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 505)) { this.AddWayNode(ends, 135); this.Expect(ends, 505); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 506)) { this.AddWayNode(ends, 136); this.Expect(ends, 506); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    if (this.CheckLAToken(ends, 507)) { this.AddWayNode(ends, 137); this.Expect(ends, 507); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // Token 496, already branch 126, is tested again here as branch 138.
                    if (this.CheckLAToken(ends, 496)) { this.AddWayNode(ends, 138); this.Expect(ends, 496); newEnds.AddFrom(ends); }
                    ends.CopyFrom(cpy);
                    // The last branch retests token 438, first seen as branch 58, under index 139.
                    if (this.CheckLAToken(ends, 438)) { this.AddWayNode(ends, 139); this.Expect(ends, 438); newEnds.AddFrom(ends); }
                    // ends receives the merged branch output before newEnds goes back to the
                    // cache, so the result lives in the caller's list rather than in a pooled list
                    // that may be reused. If no branch matched, nothing was ever added to newEnds.
                    ends.MoveFrom(newEnds);
                }
                finally
                {
                    // This runs inside finally so the pooled list is not lost when a branch
                    // throws, and it runs before cpy is returned.
                    Stimulsoft.Database.Helpers.WayPointListCache.Put(newEnds);
                }
            }
            finally
            {
                // cpy is returned last, since the saved input is not needed once every branch has
                // been tried.
                Stimulsoft.Database.Helpers.WayPointListCache.Put(cpy);
            }
        }

        /// <summary>
        /// Works out positions for the whole input: selectStatementWayCalc works on ends first, and
        /// Opt1 then continues from what it left. The order matters because Opt1 only sees
        /// positions reached after the statement body.
        /// </summary>
        public void DB2WayCalc(WayPointList ends)
        {
            this.selectStatementWayCalc(ends);
            this.Opt1(ends);
            return;
        }
        /// <summary>
        /// After Opt2, queryExpressionWayCalc handles the required body, and Opt3 through Opt7
        /// follow in a fixed order, each taking its input from the step before. Swapping two Opt
        /// calls would change which tokens are accepted after which.
        /// </summary>
        public void selectStatementWayCalc(WayPointList ends)
        {
            this.Opt2(ends);
            this.queryExpressionWayCalc(ends);
            this.Opt3(ends);
            this.Opt4(ends);
            this.Opt5(ends);
            this.Opt6(ends);
            this.Opt7(ends);
        }
        /// <summary>
        /// Token 399 must come first, then one withClauseItemWayCalc, then Iter1 continues from the
        /// ends that item left. Token 399 also opens isolationClauseWayCalc, so both rules start
        /// with the same token.
        /// </summary>
        public void withClauseWayCalc(WayPointList ends)
        {
            this.Expect(ends, 399);
            this.withClauseItemWayCalc(ends);
            this.Iter1(ends);
        }
        /// <summary>
        /// One subQueryExpressionWayCalc is required, and Iter2 continues from its ends. Both
        /// selectStatementWayCalc and subSelectStatementWayCalc go through this rule.
        /// </summary>
        public void queryExpressionWayCalc(WayPointList ends)
        {
            this.subQueryExpressionWayCalc(ends);
            this.Iter2(ends);
        }
        /// <summary>
        /// Two tokens, 270 then 60, must both be consumed before the first orderByItemWayCalc.
        /// Iter3 then continues from the positions after that item.
        /// </summary>
        public void orderByClauseWayCalc(WayPointList ends)
        {
            this.Expect(ends, 270);
            this.Expect(ends, 60);
            this.orderByItemWayCalc(ends);
            this.Iter3(ends);
        }
        /// <summary>
        /// Starts with token 163, the same first token as forReadOnlyClauseWayCalc. The two rules
        /// differ from the second step on: token 381 here against an Alt3 choice there. Opt9 runs
        /// last.
        /// </summary>
        public void forUpdateClauseWayCalc(WayPointList ends)
        {
            this.Expect(ends, 163);
            this.Expect(ends, 381);
            this.Opt9(ends);
        }
        /// <summary>
        /// Expects token 163, then one choice from Alt3, then token 466. Token 466 is also one of
        /// the tokens Alt60 can match.
        /// </summary>
        public void forReadOnlyClauseWayCalc(WayPointList ends)
        {
            this.Expect(ends, 163);
            this.Alt3(ends);
            this.Expect(ends, 466);
        }
        /// <summary>
        /// Three tokens in a fixed order, 267, 163 and 1, then one choice from Alt4. Here 163 comes
        /// second, not first as in the two for-clauses above.
        /// </summary>
        public void optimizeForClauseWayCalc(WayPointList ends)
        {
            this.Expect(ends, 267);
            this.Expect(ends, 163);
            this.Expect(ends, 1);
            this.Alt4(ends);
        }
        /// <summary>
        /// Token 399 is followed by one Alt5 choice and then Opt10. This rule shares its first
        /// token with withClauseWayCalc.
        /// </summary>
        public void isolationClauseWayCalc(WayPointList ends)
        {
            this.Expect(ends, 399);
            this.Alt5(ends);
            this.Opt10(ends);
        }
        /// <summary>
        /// Opt11 runs before identifierWayCalc, so anything it consumes comes ahead of the
        /// identifier.
        /// </summary>
        public void dbColumnWayCalc(WayPointList ends)
        {
            this.Opt11(ends);
            this.identifierWayCalc(ends);
        }
        /// <summary>
        /// Reuses queryExpressionWayCalc and then Opt15. withClauseItemWayCalc reaches
        /// queryExpressionWayCalc through this method.
        /// </summary>
        public void subSelectStatementWayCalc(WayPointList ends)
        {
            this.queryExpressionWayCalc(ends);
            this.Opt15(ends);
        }
        /// <summary>
        /// Expects an identifier, then Opt16, then token 45. After that comes
        /// subSelectStatementWayCalc, placed between token 517 before it and token 518 after it, so
        /// the subselect here always has both tokens around it.
        /// </summary>
        public void withClauseItemWayCalc(WayPointList ends)
        {
            this.identifierWayCalc(ends);
            this.Opt16(ends);
            this.Expect(ends, 45);
            this.Expect(ends, 517);
            this.subSelectStatementWayCalc(ends);
            this.Expect(ends, 518);
        }
        /// <summary>
        /// Delegates entirely to Alt7. Both dbColumnWayCalc and withClauseItemWayCalc reach their
        /// identifier through this method.
        /// </summary>
        public void identifierWayCalc(WayPointList ends)
        {
            this.Alt7(ends);
        }
    }
}
