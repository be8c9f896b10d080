/*
 * Computes which positions the MySQL grammar can reach after each piece of a table source, alias,
 * join or logical expression, without building a syntax tree. Each method takes a WayPointList of
 * current positions and rewrites it in place to the positions reachable after its construct. Every
 * method returns at once on an empty list. Opt methods merge a skipped branch with a taken branch.
 * Alt methods restart every alternative from the same input and union all that survive, and Iter
 * methods loop a repeated construct while collecting each stopping point. Scratch lists are
 * borrowed from Helpers.WayPointListCache and returned in finally blocks.
 */
namespace Stimulsoft.Database
{
    internal partial class MySQLParser : BaseParser
    {
/// <summary>
/// Optional token 215 followed by an identifier. oworg0 holds a copy of the incoming ways as the
/// skip branch (index 0), and ends carries the take branch (index 1). The caller gets both kinds of
/// way back.
/// </summary>
protected void Opt28(WayPointList ends) {
					// An empty list has nothing to extend, and returning here also avoids
					// borrowing a pooled list for no work.
					if (ends.Count == 0) return;
					
				    // Borrowed from the shared pool; the finally below must put it back even if a
				    // calc call throws, or the pool loses a list.
				    var oworg0 = Helpers.WayPointListCache.Get();
					try {
					oworg0.CopyFrom( ends );
					// The skip branch is labelled before any lookahead test, so it is offered
					// whatever the next token is.
					AddWayNode(oworg0, 0);
			// The test and the identifier calc act on ends only; oworg0 is a separate list, so
			// nothing done to the take branch changes the skip copy.
			if (CheckLAToken(ends, [ 215,])) {
				AddWayNode(ends, 1);
				Expect(ends, 215);
				identifierWayCalc( ends );
			}
			// AddFrom appends rather than replaces, so ends ends up holding the take-branch
			// results followed by the skip-branch copies.
			ends.AddFrom( oworg0 );
					} finally {
			Helpers.WayPointListCache.Put(oworg0);
					}
	}


/// <summary>
/// Three alternatives: token 70 alone, a db object closed by token 71, or an expression with an
/// optional alias. This is not first-match parsing. Every alternative whose lookahead fits is
/// followed from the same start, and res0 collects all their outcomes.
/// </summary>
protected void Alt10(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    // Moving the input into clone0 keeps an untouched starting set from which each
                    // alternative is restarted.
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    // Reset before each alternative; without it a later alternative would start
                    // from where the previous one stopped.
                    ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 70,])) {
	AddWayNode(ends, 0);
	Expect(ends, 70);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

// The db object and expression lookahead sets overlap (both hold token 22, for instance), so one
// input can feed both branches and yield ways from each.
if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179,])) {
	AddWayNode(ends, 1);
	dbObjectWayCalc( ends );
	Expect(ends, 71);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 78, 86, 22, 16, 206, 217, 210, 100, 97, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 96, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181,])) {
	AddWayNode(ends, 2);
	expressionWayCalc( ends );
	// Opt29 returns ways with and without an alias, so this branch can hand res0 more ways than it
	// received.
	Opt29(ends);
	res0.AddFrom( ends );
}

// If no alternative matched, res0 is empty, so ends becomes empty and the methods in this file
// return at once on it.
ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Optional alias after an expression: an optional token 72 (Alt11) then aliasExpression. As in
/// Opt28, the skip branch is always labelled 0 and merged back.
/// </summary>
protected void Opt29(WayPointList ends) {
					if (ends.Count == 0) return;
					
				    var oworg0 = Helpers.WayPointListCache.Get();
					try {
					oworg0.CopyFrom( ends );
					AddWayNode(oworg0, 0);
			if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 72, 7, 20, 12, 179, ])) {
				AddWayNode(ends, 1);
				// Alt11 consumes token 72 or nothing, so the alias is reachable with or without
				// that token.
				Alt11(ends);
				aliasExpressionWayCalc( ends );
				}
			ends.AddFrom( oworg0 );
					} finally {
			Helpers.WayPointListCache.Put(oworg0);
					}
	}


/// <summary>
/// Either consumes token 72 or takes an empty branch. The empty branch is gated on a lookahead set,
/// so it is only taken when one of those tokens comes next.
/// </summary>
protected void Alt11(WayPointList ends)
			{
                if (ends.Count == 0) return;
                
                var clone0 = Helpers.WayPointListCache.Get();
                try {
                clone0.MoveFrom(ends);
                
                var res0 = Helpers.WayPointListCache.Get();
                try {
                ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 72,])) {
	AddWayNode(ends, 0);
	Expect(ends, 72);
	res0.AddFrom( ends );
}
ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 7, 20, 12, 179,])) {
	AddWayNode(ends, 1);
	// Branch 1 consumes nothing; it only records the choice so later consumers can tell the two
	// forms apart.
	res0.AddFrom( ends );
}
ends.MoveFrom( res0 );
}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Optional group of Alt12 followed by token 180. Unlike Opt28, the skip branch is labelled only
/// when its own lookahead test on oworg0 passes. That set lacks 180, which belongs to the take
/// branch. oworg0 is still merged back at the end without condition.
/// </summary>
protected void Opt30(WayPointList ends) {
					if (ends.Count == 0) return;
					
				    var oworg0 = Helpers.WayPointListCache.Get();
					try {
					oworg0.CopyFrom( ends );
			if (CheckLAToken(oworg0, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179, ])) {
				AddWayNode(oworg0, 0);
				}
			if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179, ])) {
				AddWayNode(ends, 1);
				// Alt12 reads an identifier or, when 180 is next, nothing, so the group covers
				// both an identifier before 180 and a bare 180.
				Alt12(ends);
				Expect(ends, 180);
				}
			ends.AddFrom( oworg0 );
					} finally {
			Helpers.WayPointListCache.Put(oworg0);
					}
	}

/// <summary>
/// Optional alias object after an SQL function call in Alt14; the skip branch is always offered as
/// index 0.
/// </summary>
protected void Opt31(WayPointList ends) {
					if (ends.Count == 0) return;
					
				    var oworg0 = Helpers.WayPointListCache.Get();
					try {
					oworg0.CopyFrom( ends );
					AddWayNode(oworg0, 0);
			if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 72, 20, 12, 179, ])) {
				AddWayNode(ends, 1);
				aliasObjectWayCalc( ends );
				}
			ends.AddFrom( oworg0 );
					} finally {
			Helpers.WayPointListCache.Put(oworg0);
					}
	}

/// <summary>
/// Identifier or empty. The identifier set lacks token 180, and the empty branch is gated on 180
/// alone, so for a given next token only one branch can pass.
/// </summary>
protected void Alt12(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179, ])) {
	AddWayNode(ends, 0);
	identifierWayCalc( ends );
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 180,])) {
	AddWayNode(ends, 1);
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}

/// <summary>
/// Identifier or string literal. The two lookahead sets differ only by token 7, which only the
/// string-literal set holds. For any other token in them both alternatives run and both results are
/// kept.
/// </summary>
protected void Alt13(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179, ])) {
	AddWayNode(ends, 0);
	identifierWayCalc( ends );
	res0.AddFrom( ends );
}
ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 7, 20, 12, 179,])) {
	AddWayNode(ends, 1);
	stringLiteralWayCalc( ends );
	res0.AddFrom( ends );
}
ends.MoveFrom( res0 );
}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Zero or more joined tables. itworg0 starts as the input labelled 0, the exit after no
/// repetitions. Each round's results are added to it by ListAddWithWayNode and the loop runs again
/// from them. With one way and two joins ahead, itworg0 ends with exits after zero, one and two
/// joins.
/// </summary>
protected void Iter8(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var itworg0 = Helpers.WayPointListCache.Get();
                    try {
                    itworg0.CopyFrom( ends );
                    AddWayNode(itworg0, 0);
                    do {
                	if (CheckLAToken(ends, [ 28, 79, 76, 75, 78, 74, 77, ])) {
                		AddWayNode(ends, 1);
                		joinedTableWayCalc( ends );
                		ListAddWithWayNode(itworg0, ends, 0);
                	}
                    } while (ends.Count != 0);
                    // The collected exits replace ends; the drained ends adds nothing.
                    ends.MoveFrom( itworg0 );
                    } finally {
                    Helpers.WayPointListCache.Put(itworg0);
                    }
			}
	
/// <summary>
/// A table source: token 33 then Alt15, a function call with optional alias, or a db object with
/// optional alias. The function set equals the db object set plus tokens 78 and 77, so for any
/// shared token both are followed.
/// </summary>
protected void Alt14(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 33,])) {
	AddWayNode(ends, 0);
	Expect(ends, 33);
	Alt15(ends);
	res0.AddFrom( ends );
}
ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 22, 21, 23, 78, 214, 9, 14, 5, 11, 24, 86, 17, 10, 77, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179, ])) {
	AddWayNode(ends, 1);
	SQLfunctionWayCalc( ends );
	Opt31(ends);
	res0.AddFrom( ends );
}
ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179, ])) {
	AddWayNode(ends, 2);
	dbObjectWayCalc( ends );
	Opt32(ends);
	res0.AddFrom( ends );
}
ends.MoveFrom( res0 );
}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// After token 33: a table source closed by token 34, or a subquery closed by 34 and then an alias
/// object. Both lookahead sets contain 33, so input starting with 33 is tried both ways.
/// </summary>
protected void Alt15(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 22, 21, 23, 78, 214, 9, 14, 5, 11, 24, 86, 17, 10, 77, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179, 33, ])) {
	AddWayNode(ends, 0);
	tableSourceWayCalc( ends );
	Expect(ends, 34);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 46, 33,])) {
	AddWayNode(ends, 1);
	subSelectStatementWayCalc( ends );
	Expect(ends, 34);
	aliasObjectWayCalc( ends );
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Same shape and lookahead set as Opt31, applied after a db object instead of a function call.
/// </summary>
protected void Opt32(WayPointList ends) {
					if (ends.Count == 0) return;
					
				    var oworg0 = Helpers.WayPointListCache.Get();
					try {
					oworg0.CopyFrom( ends );
					AddWayNode(oworg0, 0);
			if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 72, 20, 12, 179, ])) {
				AddWayNode(ends, 1);
				aliasObjectWayCalc( ends );
				}
			ends.AddFrom( oworg0 );
					} finally {
			Helpers.WayPointListCache.Put(oworg0);
					}
	}

/// <summary>
/// One joined-table step. It is token 28 then a sub table source, or tokens 74 and 75 then a sub
/// table source. Otherwise it is an optional prefix (Alt17), token 75, a source (Alt20), token 81
/// and a logical condition. Only the third path reads a condition.
/// </summary>
protected void Alt16(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 28,])) {
	AddWayNode(ends, 0);
	Expect(ends, 28);
	subTableSourceWayCalc( ends );
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 74,])) {
	AddWayNode(ends, 1);
	Expect(ends, 74);
	Expect(ends, 75);
	subTableSourceWayCalc( ends );
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 79, 76, 75, 78, 77,])) {
	AddWayNode(ends, 2);
	// Alt17 can consume nothing when 75 is next, which is why 75 is in this branch's lookahead
	// set.
	Alt17(ends);
	Expect(ends, 75);
	Alt20(ends);
	Expect(ends, 81);
	expressionLogicalWayCalc( ends );
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Either the Alt18 prefix or an empty branch gated on token 75, the token Alt16 expects right
/// after.
/// </summary>
protected void Alt17(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 79, 76, 78, 77,])) {
	AddWayNode(ends, 0);
	Alt18(ends);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

// Empty branch: consumes nothing and leaves 75 for the Expect in Alt16.
if (CheckLAToken(ends, [ 75,])) {
	AddWayNode(ends, 1);
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Token 76 alone, or one of 77, 78 or 79 (Alt19) followed by an optional token 80 (Opt33).
/// </summary>
protected void Alt18(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 76,])) {
	AddWayNode(ends, 0);
	Expect(ends, 76);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 79, 78, 77,])) {
	AddWayNode(ends, 1);
	Alt19(ends);
	Opt33(ends);
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Exactly one of tokens 77, 78 or 79; each branch has a single distinct token, so the branches
/// never share a lookahead.
/// </summary>
protected void Alt19(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 77,])) {
	AddWayNode(ends, 0);
	Expect(ends, 77);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 78,])) {
	AddWayNode(ends, 1);
	Expect(ends, 78);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 79,])) {
	AddWayNode(ends, 2);
	Expect(ends, 79);
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}

/// <summary>
/// Optional token 80. The skip branch is labelled only when 75 is next, the token Alt16 expects
/// after this prefix. oworg0 is merged back regardless.
/// </summary>
protected void Opt33(WayPointList ends) {
					if (ends.Count == 0) return;
					
				    var oworg0 = Helpers.WayPointListCache.Get();
					try {
					oworg0.CopyFrom( ends );
			if (CheckLAToken(oworg0, [ 75, ])) {
				AddWayNode(oworg0, 0);
				}
			if (CheckLAToken(ends, [ 80, ])) {
				AddWayNode(ends, 1);
				Expect(ends, 80);
				}
			ends.AddFrom( oworg0 );
					} finally {
			Helpers.WayPointListCache.Put(oworg0);
					}
	}

/// <summary>
/// Sub table source or inner table source. The two lookahead sets hold the same tokens, so each
/// input way goes down both and the results are unioned.
/// </summary>
protected void Alt20(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 22, 21, 23, 78, 214, 9, 14, 5, 11, 24, 86, 17, 10, 77, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179, 33, ])) {
	AddWayNode(ends, 0);
	subTableSourceWayCalc( ends );
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 22, 21, 23, 78, 214, 9, 14, 5, 11, 24, 86, 17, 10, 77, 87, 13, 180, 4, 15, 19, 16, 20, 12, 179, 33,])) {
	AddWayNode(ends, 1);
	tableSourceInnerWayCalc( ends );
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}

/// <summary>
/// Token 72 or an empty branch. It matches Alt11 except that the empty branch's set lacks token 7;
/// it is the same set Alt12 uses before identifierWayCalc.
/// </summary>
protected void Alt21(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 72,])) {
	AddWayNode(ends, 0);
	Expect(ends, 72);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 5, 11, 24, 86, 17, 10, 87, 13, 4, 15, 19, 16, 20, 12, 179,])) {
	AddWayNode(ends, 1);
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Same loop as Iter8: zero or more joined tables, with each round's results added to the exits
/// labelled 0, ending only when ends is drained.
/// </summary>
protected void Iter9(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var itworg0 = Helpers.WayPointListCache.Get();
                    try {
                    itworg0.CopyFrom( ends );
                    AddWayNode(itworg0, 0);
                    do {
                	if (CheckLAToken(ends, [ 28, 79, 76, 75, 78, 74, 77, ])) {
                		AddWayNode(ends, 1);
                		joinedTableWayCalc( ends );
                		ListAddWithWayNode(itworg0, ends, 0);
                	}
                    } while (ends.Count != 0);
                    ends.MoveFrom( itworg0 );
                    } finally {
                    Helpers.WayPointListCache.Put(itworg0);
                    }
			}
	
/// <summary>
/// Token 4, token 5, or a keyword used as an identifier. The third set excludes 4 and 5, so those
/// two tokens each reach only their own branch.
/// </summary>
protected void Alt22(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 4,])) {
	AddWayNode(ends, 0);
	Expect(ends, 4);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 5,])) {
	AddWayNode(ends, 1);
	Expect(ends, 5);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 22, 21, 23, 214, 9, 14, 11, 24, 86, 17, 10, 87, 13, 15, 19, 16, 20, 12, 179, ])) {
	AddWayNode(ends, 2);
	keywordAsIdentifierWayCalc( ends );
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Zero or more repeats of token 28 followed by an expression. Exits are gathered as in Iter8,
/// including the exit with no repeats.
/// </summary>
protected void Iter10(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var itworg0 = Helpers.WayPointListCache.Get();
                    try {
                    itworg0.CopyFrom( ends );
                    AddWayNode(itworg0, 0);
                    do {
                	if (CheckLAToken(ends, [ 28, ])) {
                		AddWayNode(ends, 1);
                		Expect(ends, 28);
                		expressionWayCalc( ends );
                		ListAddWithWayNode(itworg0, ends, 0);
                	}
                    } while (ends.Count != 0);
                    ends.MoveFrom( itworg0 );
                    } finally {
                    Helpers.WayPointListCache.Put(itworg0);
                    }
			}
/// <summary>
/// Zero or more repeats of token 83 followed by expressionNot, with exits gathered as in Iter8.
/// </summary>
protected void Iter11(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var itworg0 = Helpers.WayPointListCache.Get();
                    try {
                    itworg0.CopyFrom( ends );
                    AddWayNode(itworg0, 0);
                    do {
                	if (CheckLAToken(ends, [ 83, ])) {
                		AddWayNode(ends, 1);
                		Expect(ends, 83);
                		expressionNotWayCalc( ends );
                		ListAddWithWayNode(itworg0, ends, 0);
                	}
                    } while (ends.Count != 0);
                    ends.MoveFrom( itworg0 );
                    } finally {
                    Helpers.WayPointListCache.Put(itworg0);
                    }
			}
	
/// <summary>
/// Token 84 before another expressionNot, or a logical term. The term set also holds 84, so a
/// leading 84 is followed both ways and both results kept.
/// </summary>
protected void Alt23(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 84,])) {
	AddWayNode(ends, 0);
	Expect(ends, 84);
	expressionNotWayCalc( ends );
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 179, 216, 182, 210, 189, 90, 197, 102, 100, 204, 211, 184, 16, 5, 13, 22, 191, 186, 20, 226, 4, 93, 222, 3, 213, 96, 192, 199, 87, 33, 78, 97, 9, 101, 180, 124, 223, 1, 196, 40, 89, 220, 11, 200, 92, 198, 225, 88, 17, 21, 206, 85, 185, 214, 127, 202, 86, 217, 195, 194, 14, 77, 18, 207, 224, 193, 7, 181, 208, 103, 23, 203, 201, 6, 24, 187, 209, 12, 221, 190, 19, 205, 212, 15, 188, 84, 2, 218, 10, 183, 219,])) {
	AddWayNode(ends, 1);
	expressionLogicalTermWayCalc( ends );
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// A logical expression between tokens 33 and 34, a left side (Alt25) with a tail (Alt26), or token
/// 93 with a subquery between 33 and 34. The second set also has 33, so a leading 33 is tried as
/// both the first and second forms. It lacks 93, keeping the third form apart.
/// </summary>
protected void Alt24(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 33,])) {
	AddWayNode(ends, 0);
	Expect(ends, 33);
	expressionLogicalWayCalc( ends );
	Expect(ends, 34);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 179, 216, 182, 210, 189, 90, 197, 102, 100, 204, 211, 184, 16, 5, 13, 22, 191, 186, 20, 226, 4, 222, 3, 213, 96, 192, 199, 87, 33, 78, 97, 9, 101, 180, 124, 223, 1, 196, 40, 89, 220, 11, 200, 92, 198, 225, 88, 17, 21, 206, 85, 185, 214, 127, 202, 86, 217, 195, 194, 14, 77, 18, 207, 224, 193, 7, 181, 208, 103, 23, 203, 201, 6, 24, 187, 209, 12, 221, 190, 19, 205, 212, 15, 188, 84, 2, 218, 10, 183, 219,])) {
	AddWayNode(ends, 1);
	Alt25(ends);
	Alt26(ends);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 93,])) {
	AddWayNode(ends, 2);
	Expect(ends, 93);
	Expect(ends, 33);
	subSelectStatementWayCalc( ends );
	Expect(ends, 34);
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}
/// <summary>
/// Left side of a comparison. With fStrictLogicalExpressions false, branch 0 consumes nothing when
/// the next token is in the tail set, so the left operand may be absent. With the flag set only
/// branch 1, a full expression, remains.
/// </summary>
protected void Alt25(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );

// The flag is tested first, so in strict mode CheckLAToken is not called for this branch at all.
if (!fStrictLogicalExpressions && CheckLAToken(ends, [ 226, 220, 225, 218, 221, 224, 84, 88, 223, 90, 92, 222, 40, 219, 85,])) {
	AddWayNode(ends, 0);
	res0.AddFrom( ends );
}
ends.CopyFrom( clone0 );
if (CheckLAToken(ends, [ 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 78, 86, 22, 16, 206, 217, 210, 100, 97, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 96, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181,])) {
	AddWayNode(ends, 1);
	expressionWayCalc( ends );
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Tail of a comparison, with six alternatives. Branches 3 to 5 start with an optional part (Opt35,
/// Opt37, Opt38) that may come before their own keyword. For that reason token 84 sits in their
/// lookahead sets beside the keyword.
/// </summary>
protected void Alt26(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );
// Lenient-only branch; token 85 is also in branch 1's operator set, so in lenient mode both paths
// are tried for it.
if (!fStrictLogicalExpressions && CheckLAToken(ends, [ 85,])) {
	AddWayNode(ends, 0);
	Expect(ends, 85);
	Alt27(ends);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 226, 220, 225, 218, 221, 224, 223, 222, 219, 85,])) {
	AddWayNode(ends, 1);
	comparisonOperatorWayCalc( ends );
	Alt28(ends);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 88,])) {
	AddWayNode(ends, 2);
	Expect(ends, 88);
	Opt34(ends);
	Expect(ends, 89);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 90, 84,])) {
	AddWayNode(ends, 3);
	Opt35(ends);
	Expect(ends, 90);
	expressionWayCalc( ends );
	Opt36(ends);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 92, 84,])) {
	AddWayNode(ends, 4);
	Opt37(ends);
	Expect(ends, 92);
	expressionWayCalc( ends );
	// The two expressions of this branch are separated by token 83.
	Expect(ends, 83);
	expressionWayCalc( ends );
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 40, 84,])) {
	AddWayNode(ends, 5);
	Opt38(ends);
	Expect(ends, 40);
	Expect(ends, 33);
	// Alt29 supplies the content between tokens 33 and 34 for this branch.
	Alt29(ends);
	Expect(ends, 34);
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}


/// <summary>
/// Exactly one of tokens 86 or 87, read after token 85 in Alt26's lenient branch.
/// </summary>
protected void Alt27(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 86,])) {
	AddWayNode(ends, 0);
	Expect(ends, 86);
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 87,])) {
	AddWayNode(ends, 1);
	Expect(ends, 87);
	res0.AddFrom( ends );
}

ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}

/// <summary>
/// Right side after a comparison operator: a plain expression, or a set comparison led by token 94,
/// 95 or 32. The expression set holds none of those three, so the branches do not overlap.
/// </summary>
protected void Alt28(WayPointList ends) {
                    if (ends.Count == 0) return;
                    
                    var clone0 = Helpers.WayPointListCache.Get();
                    try {
                    clone0.MoveFrom(ends);
                    
                    var res0 = Helpers.WayPointListCache.Get();
                    try {
                    ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 183, 15, 33, 192, 190, 207, 10, 208, 7, 124, 180, 103, 193, 196, 211, 205, 3, 78, 86, 22, 16, 206, 217, 210, 100, 97, 2, 195, 19, 1, 101, 188, 189, 11, 216, 18, 203, 214, 201, 17, 212, 96, 200, 6, 184, 197, 12, 77, 185, 191, 14, 21, 4, 5, 89, 102, 194, 23, 187, 9, 204, 20, 209, 13, 198, 87, 182, 213, 127, 24, 202, 179, 199, 186, 181,])) {
	AddWayNode(ends, 0);
	expressionWayCalc( ends );
	res0.AddFrom( ends );
}

ends.CopyFrom( clone0 );

if (CheckLAToken(ends, [ 94, 95, 32,])) {
	AddWayNode(ends, 1);
	expressionCompWithSetWayCalc( ends );
	res0.AddFrom( ends );
}

// If neither branch matched, ends becomes empty and the caller's way through Alt26 branch 1 ends
// here.
ends.MoveFrom( res0 );

}
finally {
Helpers.WayPointListCache.Put(res0);
}
}
finally {
Helpers.WayPointListCache.Put(clone0);
}
}
    }
}
