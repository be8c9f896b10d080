/*
 * Builds syntax-tree nodes for the expression, data type and keyword rules of a DB2 SQL grammar by
 * recursive descent, and offers override pairs that start parsing at a select statement, object
 * name, expression, select item, logical condition, from source or identifier. Each rule chooses
 * its branch from GetWayNode().Data rather than from the token text, calls Get() to step past each
 * token that branch expects, and reads t.val for the text of the token just taken. Expressions
 * nest from predicates through two levels of left-associative binary operators and unary prefixes
 * down to primary terms, and each rule hands its finished node back through an out parameter.
 * Nested and looping reads only make sense if every GetWayNode() call yields the next choice, so
 * rules must request choices in exactly the order they appear.
 */
using System;
using Stimulsoft.Database.Types;

namespace Stimulsoft.Database
{
    internal partial class DB2Parser : BaseParser
    {
		/// <summary>
		/// Parses a single predicate in one of three forms: a bracketed logical condition, an
		/// optional left expression followed by one of six suffixes (boolean test, comparison, IS
		/// NULL, LIKE, BETWEEN, IN), or an EXISTS subquery.
		/// </summary>
		public void expressionLogicalTerm(out SQLExpressionItem ei) {
			switch (GetWayNode().Data)
			{
				// Steps over the opening token, parses a full logical condition, steps over the
				// closing token, and wraps the result in SQLExpressionBrackets so the grouping
				// survives in the tree.
				case 0:
					Get();
					expressionLogical(out ei);
					Get();
					ei = new SQLExpressionBrackets(sp, ei);
					break;
				case 1:
					switch (GetWayNode().Data)
					{ 
						// Choice 0 parses no left operand, so whichever suffix follows is built
						// with a null left side.
						case 0:
							ei = null;
							break;
						case 1:
							expression(out ei);
							break;
						default:
							// Any choice outside the listed cases throws a plain Exception with
							// this message; every switch in these rules ends the same way.
							throw new System.Exception("Inadmissible value.");
					}
					
					// Shared by the IS NULL and IN suffixes, which read an optional negation
					// before building their node and apply it afterwards.
					bool IsHave_Not = false;
					switch (GetWayNode().Data)
					{
						// The boolean test is stored as an equality: the left operand, a new "="
						// operator and a constant holding the keyword True or False, so later code
						// sees an ordinary binary comparison.
						case 0:
							Get();
							SQLOperator opeq = new SQLOperator(sp, "=");
							SQLExpressionConstant ecc = new SQLExpressionConstant(sp); 
							switch (GetWayNode().Data)
							{
								case 0:
									Get();
									ecc.AddKeyword("True", false, 2);
									break;
								case 1:
									Get();
									ecc.AddKeyword("False", false, 2);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							ei = new SQLExpressionOperatorBinary(sp, ei, opeq, ecc);
							break;
						case 1:
							SQLOperator o;
							comparisonOperator(out o);
							switch (GetWayNode().Data)
							{
								case 0:
									// The binary node is created before its right side is parsed
									// so that expression() can write straight into its RExpression
									// field.
									ei = new SQLExpressionOperatorBinary(sp, ei, o);
									expression(out ((SQLExpressionOperatorBinary)ei).RExpression);
									break;
								case 1:
									// ei serves as both the left operand and the out target; its
									// value is copied into the parameter before the callee assigns
									// ei, so the new node wraps the old left expression.
									expressionCompWithSet(ei, o, out ei);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							break;
						// Steps over one token, optionally a negation token, then a final token,
						// and records the negation on the IS NULL node through its SQLExpressionIs
						// base.
						case 2:
							Get();
							if (GetWayNode().Data == 1)
							{
								Get();
								IsHave_Not = true;
							}
							Get();
							ei = new SQLExpressionIsNull(sp, ei);
							((SQLExpressionIs)ei).HaveNot = IsHave_Not;
							break;
						case 3:
							// The LIKE node wraps the left operand first and receives its negation
							// flag, fixed operator text, pattern and optional escape expression
							// while tokens are consumed.
							SQLExpressionLikeTemplate ec = new SQLExpressionLikeTemplate(sp, ei);
							ei = ec;
							if (GetWayNode().Data == 1)
							{
								Get();
								ec.HaveNot = true;
							}
							Get();
							ec.LikeOperator = "Like";
							expression(out ec.Like);
							if (GetWayNode().Data == 1)
							{
								Get();
								expression(out ec.Escape);
							}
							break;
						case 4:
							// The left operand goes both to the constructor and to LExpression
							// explicitly; the bounds are parsed as min, one separator token, then
							// max.
							SQLExpressionBetween eb = new SQLExpressionBetween(sp, ei);
							eb.LExpression = ei;
							ei = eb;
							if (GetWayNode().Data == 1)
							{
								Get();
								eb.HaveNot = true;
							}
							Get();
							expression(out eb.Min);
							Get();
							expression(out eb.Max);
							break;
						// Reads an optional negation, steps over two tokens, then parses either a
						// subquery or an expression list, applies the negation to whichever node
						// was built, and consumes the closing token.
						case 5:
							if (GetWayNode().Data == 1)
							{
								Get();
								IsHave_Not = true;
							}
							Get();
							Get();
							SQLExpressionIn ein = null;
							switch (GetWayNode().Data)
							{
								case 0:
									ein = new SQLExpressionInSubQuery(sp, ei);
									subSelectStatement(out ((SQLExpressionInSubQuery)ein).SubQuery);
									break;
								case 1:
									ein = new SQLExpressionInSet(sp, ei);
									expressionsList(out ((SQLExpressionInSet)ein).SetItems);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							ein.HaveNot = IsHave_Not;
							ei = ein;
							Get();
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					break;
				case 2:
					// Steps over two tokens, parses the subquery directly into the EXISTS node,
					// and consumes one closing token.
					Get();
					Get();
					ei = new SQLExpressionExists(sp);
					subSelectStatement(out ((SQLExpressionExists)ei).SubQuery);
					Get();
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// All nine branches only consume one token; the branch index is discarded and the operator
		/// keeps the token's own text from t.val, so its spelling comes from the source.
		/// </summary>
		public void comparisonOperator(out SQLOperator o) {
			switch (GetWayNode().Data)
			{
				case 0:
					Get();
					break;
				case 1:
					Get();
					break;
				case 2:
					Get();
					break;
				case 3:
					Get();
					break;
				case 4:
					Get();
					break;
				case 5:
					Get();
					break;
				case 6:
					Get();
					break;
				case 7:
					Get();
					break;
				case 8:
					Get();
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
			o = new SQLOperator(sp, t.val);
		}
		/// <summary>
		/// Reads the quantifier, steps over one token, parses the subquery, steps over a closing
		/// token, and only then sets CompareType through the SQLExpressionCompWithSet view of the
		/// node.
		/// </summary>
		public void expressionCompWithSet(SQLExpressionItem e, SQLOperator o, out SQLExpressionItem ei) {
			// This initial value is always overwritten, because each listed branch assigns a
			// quantifier and any other choice throws.
			SQLCompareWithSet type = SQLCompareWithSet.All;
			switch (GetWayNode().Data)
			{
				case 0:
					Get();
					type = SQLCompareWithSet.All;
					break;
				case 1:
					Get();
					type = SQLCompareWithSet.Some;
					break;
				case 2:
					Get();
					type = SQLCompareWithSet.Any;
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
			Get();
			ei = new SQLExpressionCompWithSubQuery(sp, e, o);
			subSelectStatement(out ((SQLExpressionCompWithSubQuery)ei).SubQuery);
			Get();
			((SQLExpressionCompWithSet)ei).CompareType = type;
		}
		/// <summary>
		/// Builds a left-associative chain: for three operands joined by two operators, the first
		/// pass produces (a op b) and the second wraps it as ((a op b) op c), each right operand
		/// coming from expressionFactor.
		/// </summary>
		public void expressionAdd(out SQLExpressionItem ei) {
			expressionFactor(out ei);
			// The loop keeps going while the next choice is 1, and the switch then reads a further
			// choice to decide which operator token is consumed.
			while (GetWayNode().Data == 1)
			{
				switch (GetWayNode().Data)
				{
					case 0:
						Get();
						break;
					case 1:
						Get();
						break;
					case 2:
						Get();
						break;
					default:
						throw new System.Exception("Inadmissible value.");
				}
				// The operator text comes from t.val, so the three branches differ only in which
				// token they consume.
				SQLOperator o = new SQLOperator(sp, t.val);
				ei = new SQLExpressionOperatorBinary(sp, ei, o);
				expressionFactor(out ((SQLExpressionOperatorBinary)ei).RExpression);
			}
		}
		/// <summary>
		/// Same left-associative loop as expressionAdd, but its operands come from expressionUnary;
		/// since expressionAdd builds on this rule, these operators bind more tightly.
		/// </summary>
		public void expressionFactor(out SQLExpressionItem ei) {
			expressionUnary(out ei);
			while (GetWayNode().Data == 1)
			{
				switch (GetWayNode().Data)
				{
					case 0:
						Get();
						break;
					case 1:
						Get();
						break;
					case 2:
						Get();
						break;
					default:
						throw new System.Exception("Inadmissible value.");
				}
				SQLOperator o = new SQLOperator(sp, t.val);
				ei = new SQLExpressionOperatorBinary(sp, ei, o);
				expressionUnary(out ((SQLExpressionOperatorBinary)ei).RExpression);
			}
		}
		/// <summary>
		/// A prefix operator recurses into this same rule, so two prefixes in a row produce a
		/// prefix node whose LExpression is another prefix node around the eventual term.
		/// </summary>
		public void expressionUnary(out SQLExpressionItem ei) {
			int x = GetWayNode().Data;
			switch (x)
			{
				case 0:
					switch (GetWayNode().Data)
					{
						case 0:
							Get();
							break;
						case 1:
							Get();
							break;
						case 2:
							Get();
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					// The prefix node keeps the consumed token's text, whichever of the three
					// branches matched.
					ei = new SQLExpressionOperatorPrefix(sp, t.val);
					expressionUnary(out ((SQLExpressionExpressionItem)ei).LExpression);
					break;
				case 1:
					expressionTerm(out ei);
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// Parses a primary term: bracketed expression, constant, column, aggregate, function call,
		/// scalar subquery, CASE, CAST, or a parameter marker.
		/// </summary>
		public void expressionTerm(out SQLExpressionItem ei) {
			switch (GetWayNode().Data)
			{
				case 0:
					Get();
					expression(out ei);
					Get();
					// Brackets are kept as a node of their own, so the tree records the grouping
					// exactly as written.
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
					// The scalar subquery sits between one token before and one after; the node
					// exists first so the subquery can be written into its SubQuery field.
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
				case 8:
					// A "?" parameter may be followed by a number token, stored as its name;
					// without one the name is left unset.
					Get();
					ei = new SQLExpressionParameter(sp);
					((SQLExpressionParameter)ei).Symbol = new AstTokenSymbol(sp, "?");
					if (GetWayNode().Data == 1)
					{
						Get();
						((SQLExpressionParameter)ei).Name = new AstTokenNumber(sp, t.val);
					}
					break;
				case 9:
					// A ":" parameter must be followed by either an identifier or a number token,
					// which becomes its name.
					Get();
					ei = new SQLExpressionParameter(sp);
					((SQLExpressionParameter)ei).Symbol = new AstTokenSymbol(sp, ":");
					AstTokenIdentifier tid;
					switch (GetWayNode().Data)
					{
						case 0:
							identifier(out tid);
							((SQLExpressionParameter)ei).Name = tid;
							break;
						case 1:
							Get();
							((SQLExpressionParameter)ei).Name = new AstTokenNumber(sp, t.val);
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// The constant node is created before the switch, so each branch only appends content;
		/// numeric branches copy the token text via AddNumber, and keyword branches write fixed
		/// text regardless of how the source spelled it.
		/// </summary>
		public void constant(out SQLExpressionItem ei) {
			ei = new SQLExpressionConstant(sp);
			switch (GetWayNode().Data)
			{
				case 0:
					Get();
					((SQLExpressionConstant)ei).AddNumber(t.val, false, 2);
					break;
				case 1:
					Get();
					((SQLExpressionConstant)ei).AddNumber(t.val, false, 2);
					break;
				case 2:
					Get();
					((SQLExpressionConstant)ei).AddKeyword("Null", false, 2);
					break;
				case 3:
					AstTokenString tstr;
					stringLiteral(out tstr);
					((SQLExpressionConstant)ei).Add(tstr);
					break;
				case 4:
					Get();
					((SQLExpressionConstant)ei).AddNumber(t.val, false, 2);
					break;
				case 5:
					// The token text is added as a string as-is, unlike the string-literal branch,
					// which goes through stringLiteral to build an AstTokenString.
					Get();
					((SQLExpressionConstant)ei).AddString(t.val, false, 2);
					break;
				case 6:
					Get();
					((SQLExpressionConstant)ei).AddKeyword("Current_TimeStamp", false, 2);
					break;
				case 7:
					Get();
					((SQLExpressionConstant)ei).AddKeyword("Current_User", false, 2);
					break;
				case 8:
					Get();
					((SQLExpressionConstant)ei).AddKeyword("Session_User", false, 2);
					break;
				case 9:
					Get();
					((SQLExpressionConstant)ei).AddKeyword("System_User", false, 2);
					break;
				case 10:
					// Two-word constants consume two tokens and emit two keywords joined by an
					// explicit space, yielding for instance Current then Date.
					Get();
					Get();
					((SQLExpressionConstant)ei).AddKeyword("Current", false, 2);
					((SQLExpressionConstant)ei).AddSpace(2);
					((SQLExpressionConstant)ei).AddKeyword("Date", false, 2);
					break;
				case 11:
					Get();
					Get();
					((SQLExpressionConstant)ei).AddKeyword("Current", false, 2);
					((SQLExpressionConstant)ei).AddSpace(2);
					((SQLExpressionConstant)ei).AddKeyword("Server", false, 2);
					break;
				case 12:
					Get();
					Get();
					((SQLExpressionConstant)ei).AddKeyword("Current", false, 2);
					((SQLExpressionConstant)ei).AddSpace(2);
					((SQLExpressionConstant)ei).AddKeyword("User", false, 2);
					break;
				case 13:
					Get();
					Get();
					((SQLExpressionConstant)ei).AddKeyword("Current", false, 2);
					((SQLExpressionConstant)ei).AddSpace(2);
					((SQLExpressionConstant)ei).AddKeyword("Time", false, 2);
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// Parses an aggregate call in one of two forms, both taking the function name from the
		/// token text as a single-part qualified name.
		/// </summary>
		public void SQLAggregateFunction(out SQLExpressionItem ei) {
			SQLExpressionAggregate efunc;
			SQLQualifiedName qn;
			switch (GetWayNode().Data)
			{
				case 0:
					// Any of four name tokens may start this form, which always takes one
					// parameter with an optional prefix.
					switch (GetWayNode().Data)
					{
						case 0:
							Get();
							break;
						case 1:
							Get();
							break;
						case 2:
							Get();
							break;
						case 3:
							Get();
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					qn = new SQLQualifiedName(sp);
					qn.Add(new AstTokenIdentifier(sp, t.val, false));
					efunc = new SQLExpressionAggregate1ParamWPrefix(sp);
					ei = efunc;
					efunc.FuncName = qn;
					Get();
					// Prefix choice: 0 reads nothing, 1 consumes a token but leaves Prefix at its
					// default, 2 consumes a token and sets Distinct.
					switch (GetWayNode().Data)
					{
						case 0:
							break;
						case 1:
							Get();
							break;
						case 2:
							Get();
							((SQLExpressionAggregate1ParamWPrefix)efunc).Prefix = SQLAggregateParamPrefixes.Distinct;
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					expression(out ((SQLExpressionAggregate1ParamWPrefix)efunc).Param);
					Get();
					break;
				case 1:
					Get();
					qn = new SQLQualifiedName(sp);
					qn.Add(new AstTokenIdentifier(sp, t.val, false));
					// Steps over the token after the name; then either one more token gives a
					// parameterless SQLExpressionAggregate, or a prefixed single-parameter call
					// follows.
					Get();
					switch (GetWayNode().Data)
					{
						case 0:
							Get();
							efunc = new SQLExpressionAggregate(sp);
							ei = efunc;
							efunc.FuncName = qn;
							break;
						case 1:
							efunc = new SQLExpressionAggregate1ParamWPrefix(sp);
							ei = efunc;
							efunc.FuncName = qn;
							switch (GetWayNode().Data)
							{
								case 0:
									break;
								case 1:
									Get();
									break;
								case 2:
									Get();
									((SQLExpressionAggregate1ParamWPrefix)efunc).Prefix = SQLAggregateParamPrefixes.Distinct;
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							expression(out ((SQLExpressionAggregate1ParamWPrefix)efunc).Param);
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					// The closing token is consumed once here for both inner branches.
					Get();
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// Builds a CASE node in either simple form, comparing a Value expression to each test
		/// expression, or searched form, where each test is a logical condition.
		/// </summary>
		public void caseFunction(out SQLExpressionItem ei) {
			SQLExpressionCaseFunction ecase = new SQLExpressionCaseFunction(sp);
			// Each item is added to the CASE node before its Test and Result are parsed, which
			// works because the fields are filled afterwards through the same item reference.
			ei = ecase;
			Get();
			SQLCaseFunctionItem cfitem;
			switch (GetWayNode().Data)
			{
				// At least one test and result pair is parsed before the loop, so a CASE always
				// holds one item or more.
				case 0:
					expression(out ecase.Value);
					cfitem = new SQLCaseFunctionItem(sp);
					ecase.Add(cfitem);
					Get();
					expression(out cfitem.Test);
					Get();
					expression(out cfitem.Result);
					while (GetWayNode().Data == 1)
					{
						cfitem = new SQLCaseFunctionItem(sp);
						ecase.Add(cfitem);
						Get();
						expression(out cfitem.Test);
						Get();
						expression(out cfitem.Result);
					}
					break;
				case 1:
					cfitem = new SQLCaseFunctionItem(sp);
					ecase.Add(cfitem);
					Get();
					expressionLogical(out cfitem.Test);
					Get();
					expression(out cfitem.Result);
					while (GetWayNode().Data == 1)
					{
						cfitem = new SQLCaseFunctionItem(sp);
						ecase.Add(cfitem);
						Get();
						expressionLogical(out cfitem.Test);
						Get();
						expression(out cfitem.Result);
					}
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
			// An optional ELSE expression follows the items, and the final token is consumed in
			// both cases.
			if (GetWayNode().Data == 1)
			{
				Get();
				expression(out ecase.ElseExpression);
			}
			Get();
		}
		/// <summary>
		/// Consumes two tokens, the operand expression, one token, the target type, and a closing
		/// token, in that order.
		/// </summary>
		public void castFunction(out SQLExpressionItem ei) {
			SQLExpressionCast ecast = new SQLExpressionCast(sp);
			ei = ecast;
			Get();
			Get();
			expression(out ecast.LExpression);
			Get();
			SQLType(out ecast.CastToType);
			Get();
		}
		/// <summary>
		/// A user-defined type is just a qualified name parsed into TypeName.
		/// </summary>
		public void SQLTypeUser(out SQLType t) {
			t = new SQLTypeUser(sp);
			qualifiedName(out ((SQLTypeUser)t).TypeName);
		}
		/// <summary>
		/// Each part is inserted at index 0, so the parts end up in reverse of source order: for
		/// a.b.c the list grows as [a], then [b, a], then [c, b, a].
		/// </summary>
		public void qualifiedName(out SQLQualifiedName qn) {
			qn = new SQLQualifiedName(sp);
			AstTokenIdentifier tid;
			// While the choice is 1 an identifier and its separator token are consumed; the final
			// identifier has no separator after it.
			while (GetWayNode().Data == 1)
			{
				identifier(out tid);
				Get();
				qn.Insert(0, tid);
			}
			identifier(out tid);
			qn.Insert(0, tid);
		}
		/// <summary>
		/// Choice 0 gives a user-defined type; choice 1 builds a SQLTypeStandard by appending
		/// keywords, symbols and numbers that together spell the type.
		/// </summary>
		public void SQLType(out SQLType st) {
			switch (GetWayNode().Data)
			{
				case 0:
					SQLTypeUser(out st);
					break;
				case 1:
					SQLTypeStandard type = new SQLTypeStandard(sp);
					st = type;
					switch (GetWayNode().Data)
					{
						case 0:
							switch (GetWayNode().Data)
							{
								case 0:
									Get();
									type.AddKeyword("Int", false, 2);
									break;
								case 1:
									Get();
									type.AddKeyword("Integer", false, 2);
									break;
								case 2:
									Get();
									type.AddKeyword("SmallInt", false, 2);
									break;
								case 3:
									Get();
									type.AddKeyword("Real", false, 2);
									break;
								case 4:
									Get();
									Get();
									// This branch consumes two tokens and writes both words,
									// Double and Precision.
									type.AddKeyword("Double", false, 2); type.AddKeyword("Precision", true, 2);
									break;
								case 5:
									Get();
									type.AddKeyword("Date", false, 2);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							break;
						case 1:
							switch (GetWayNode().Data)
							{
								case 0:
									// An optional National keyword comes before Char or Character,
									// followed by an explicit space.
									if (GetWayNode().Data == 1)
									{
										Get();
										type.AddKeyword("National", false, 2); type.AddSpace(2);
									}
									switch (GetWayNode().Data)
									{
										case 0:
											Get();
											type.AddKeyword("Char", false, 2);
											break;
										case 1:
											Get();
											type.AddKeyword("Character", false, 2);
											break;
										default:
											throw new System.Exception("Inadmissible value.");
									}
									if (GetWayNode().Data == 1)
									{
										Get();
										type.AddKeyword("Varying", true, 2);
									}
									break;
								case 1:
									Get();
									type.AddKeyword("VarChar", false, 2);
									break;
								case 2:
									Get();
									type.AddKeyword("NChar", false, 2);
									if (GetWayNode().Data == 1)
									{
										Get();
										type.AddKeyword("Varying", true, 2);
									}
									break;
								case 3:
									Get();
									type.AddKeyword("Bit", false, 2);
									if (GetWayNode().Data == 1)
									{
										Get();
										type.AddKeyword("Varying", true, 2);
									}
									break;
								case 4:
									Get();
									type.AddKeyword("Bit", false, 2);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							// Optional length suffix shared by all character and bit branches: two
							// tokens are consumed, t.val then holds the number, and for a length
							// of 10 the type gains "(", 10 and ")".
							if (GetWayNode().Data == 1)
							{
								Get();
								Get();
								type.AddSymbol("(", false, 2); type.AddNumber(t.val, false, 2); type.AddSymbol(")", false, 2);
								Get();
							}
							break;
						case 2:
						{
							switch (GetWayNode().Data)
							{
								case 0:
									Get();
									type.AddKeyword("Decimal", false, 2);
									break;
								case 1:
									Get();
									type.AddKeyword("Dec", false, 2);
									break;
								case 2:
									Get();
									type.AddKeyword("Numeric", false, 2);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							// Optional precision and scale: DECIMAL with 10 and 2 produces "(",
							// 10, ",", 2, ")"; the scale is read only when a further choice is 1.
							if (GetWayNode().Data == 1)
							{
								Get();
								Get();
								type.AddSymbol("(", false, 2); type.AddNumber(t.val, false, 2);
								if (GetWayNode().Data == 1)
								{
									Get();
									Get();
									type.AddSymbol(",", false, 2); type.AddNumber(t.val, false, 2);
								}
								type.AddSymbol(")", false, 2);
								Get();
							}
							break;
						}
						case 3:
						{
							switch (GetWayNode().Data)
							{
								case 0:
									Get();
									type.AddKeyword("Time", false, 2);
									break;
								case 1:
									Get();
									type.AddKeyword("TimeStamp", false, 2);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							// An optional "(n)" precision comes first, then an optional
							// three-token suffix written as With Time Zone.
							if (GetWayNode().Data == 1)
							{
								Get();
								Get();
								type.AddSymbol("(", false, 2); type.AddNumber(t.val, false, 2); type.AddSymbol(")", false, 2);
								Get();
							}
							if (GetWayNode().Data == 1)
							{
								Get();
								Get();
								Get();
								type.AddKeyword("With", true, 2); type.AddKeyword("Time", true, 2); type.AddKeyword("Zone", true, 2);
							}
							break;
						}
						// An interval either names a start field, a To separator and an end field,
						// or a single field.
						case 4:
							Get();
							type.AddKeyword("Interval", false, 2);
							type.AddSpace(2);
							switch (GetWayNode().Data)
							{
								case 0:
									startField(type);
									Get();
									type.AddSpace(2); type.AddKeyword("To", true, 2); type.AddSpace(2);
									endField(type);
									break;
								case 1:
									singleDatetimeField(type);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// A start field is a non-second unit with an optional "(n)" precision.
		/// </summary>
		public void startField(SQLTypeStandard tb) {
			nonSecondDatetimeField(tb);
			if (GetWayNode().Data == 1)
			{
				Get();
				Get();
				tb.AddSymbol("(", false, 2); tb.AddNumber(t.val, false, 2); tb.AddSymbol(")", false, 2);
				Get();
			}
		}
		/// <summary>
		/// An end field may also be Second, with its own optional "(n)".
		/// </summary>
		public void endField(SQLTypeStandard tb) {
			switch (GetWayNode().Data)
			{
				case 0:
					nonSecondDatetimeField(tb);
					break;
				case 1:
					Get();
					tb.AddKeyword("Second", false, 2);
					if (GetWayNode().Data == 1)
					{
						Get();
						Get();
						tb.AddSymbol("(", false, 2); tb.AddNumber(t.val, false, 2); tb.AddSymbol(")", false, 2);
						Get();
					}
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// A single field adds one more option: Second may take "(n)" or "(n, m)", the second
		/// number read only when a further choice is 1.
		/// </summary>
		public void singleDatetimeField(SQLTypeStandard tb) {
			switch (GetWayNode().Data)
			{
				case 0:
					nonSecondDatetimeField(tb);
					if (GetWayNode().Data == 1)
					{
						Get();
						Get();
						tb.AddSymbol("(", false, 2); tb.AddNumber(t.val, false, 2); tb.AddSymbol(")", false, 2);
						Get();
					}
					break;
				case 1:
					Get();
					tb.AddKeyword("Second", false, 2);
					if (GetWayNode().Data == 1)
					{
						Get();
						Get();
						tb.AddSymbol("(", false, 2); tb.AddNumber(t.val, false, 2);
						if (GetWayNode().Data == 1)
						{
							Get();
							Get();
							tb.AddSymbol(",", false, 2); tb.AddNumber(t.val, false, 2);
						}
						tb.AddSymbol(")", false, 2);
						Get();
					}
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// Writes one of five unit keywords; Second is handled by the callers, never here.
		/// </summary>
		public void nonSecondDatetimeField(SQLTypeStandard tb) {
			switch (GetWayNode().Data)
			{
				case 0:
					Get();
					tb.AddKeyword("Year", false, 2);
					break;
				case 1:
					Get();
					tb.AddKeyword("Month", false, 2);
					break;
				case 2:
					Get();
					tb.AddKeyword("Day", false, 2);
					break;
				case 3:
					Get();
					tb.AddKeyword("Hour", false, 2);
					break;
				case 4:
					Get();
					tb.AddKeyword("Minute", false, 2);
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// All 140 branches (0 through 139) consume exactly one token and build nothing, so callers
		/// needing the word must read t.val after the call.
		/// </summary>
		public void keywordAsIdentifier() {
			switch (GetWayNode().Data)
			{
				case 0:
					Get();
					break;
				case 1:
					Get();
					break;
				case 2:
					Get();
					break;
				case 3:
					Get();
					break;
				case 4:
					Get();
					break;
				case 5:
					Get();
					break;
				case 6:
					Get();
					break;
				case 7:
					Get();
					break;
				case 8:
					Get();
					break;
				case 9:
					Get();
					break;
				case 10:
					Get();
					break;
				case 11:
					Get();
					break;
				case 12:
					Get();
					break;
				case 13:
					Get();
					break;
				case 14:
					Get();
					break;
				case 15:
					Get();
					break;
				case 16:
					Get();
					break;
				case 17:
					Get();
					break;
				case 18:
					Get();
					break;
				case 19:
					Get();
					break;
				case 20:
					Get();
					break;
				case 21:
					Get();
					break;
				case 22:
					Get();
					break;
				case 23:
					Get();
					break;
				case 24:
					Get();
					break;
				case 25:
					Get();
					break;
				case 26:
					Get();
					break;
				case 27:
					Get();
					break;
				case 28:
					Get();
					break;
				case 29:
					Get();
					break;
				case 30:
					Get();
					break;
				case 31:
					Get();
					break;
				case 32:
					Get();
					break;
				case 33:
					Get();
					break;
				case 34:
					Get();
					break;
				case 35:
					Get();
					break;
				case 36:
					Get();
					break;
				case 37:
					Get();
					break;
				case 38:
					Get();
					break;
				case 39:
					Get();
					break;
				case 40:
					Get();
					break;
				case 41:
					Get();
					break;
				case 42:
					Get();
					break;
				case 43:
					Get();
					break;
				case 44:
					Get();
					break;
				case 45:
					Get();
					break;
				case 46:
					Get();
					break;
				case 47:
					Get();
					break;
				case 48:
					Get();
					break;
				case 49:
					Get();
					break;
				case 50:
					Get();
					break;
				case 51:
					Get();
					break;
				case 52:
					Get();
					break;
				case 53:
					Get();
					break;
				case 54:
					Get();
					break;
				case 55:
					Get();
					break;
				case 56:
					Get();
					break;
				case 57:
					Get();
					break;
				case 58:
					Get();
					break;
				case 59:
					Get();
					break;
				case 60:
					Get();
					break;
				case 61:
					Get();
					break;
				case 62:
					Get();
					break;
				case 63:
					Get();
					break;
				case 64:
					Get();
					break;
				case 65:
					Get();
					break;
				case 66:
					Get();
					break;
				case 67:
					Get();
					break;
				case 68:
					Get();
					break;
				case 69:
					Get();
					break;
				case 70:
					Get();
					break;
				case 71:
					Get();
					break;
				case 72:
					Get();
					break;
				case 73:
					Get();
					break;
				case 74:
					Get();
					break;
				case 75:
					Get();
					break;
				case 76:
					Get();
					break;
				case 77:
					Get();
					break;
				case 78:
					Get();
					break;
				case 79:
					Get();
					break;
				case 80:
					Get();
					break;
				case 81:
					Get();
					break;
				case 82:
					Get();
					break;
				case 83:
					Get();
					break;
				case 84:
					Get();
					break;
				case 85:
					Get();
					break;
				case 86:
					Get();
					break;
				case 87:
					Get();
					break;
				case 88:
					Get();
					break;
				case 89:
					Get();
					break;
				case 90:
					Get();
					break;
				case 91:
					Get();
					break;
				case 92:
					Get();
					break;
				case 93:
					Get();
					break;
				case 94:
					Get();
					break;
				case 95:
					Get();
					break;
				case 96:
					Get();
					break;
				case 97:
					Get();
					break;
				case 98:
					Get();
					break;
				case 99:
					Get();
					break;
				case 100:
					Get();
					break;
				case 101:
					Get();
					break;
				case 102:
					Get();
					break;
				case 103:
					Get();
					break;
				case 104:
					Get();
					break;
				case 105:
					Get();
					break;
				case 106:
					Get();
					break;
				case 107:
					Get();
					break;
				case 108:
					Get();
					break;
				case 109:
					Get();
					break;
				case 110:
					Get();
					break;
				case 111:
					Get();
					break;
				case 112:
					Get();
					break;
				case 113:
					Get();
					break;
				case 114:
					Get();
					break;
				case 115:
					Get();
					break;
				case 116:
					Get();
					break;
				case 117:
					Get();
					break;
				case 118:
					Get();
					break;
				case 119:
					Get();
					break;
				case 120:
					Get();
					break;
				case 121:
					Get();
					break;
				case 122:
					Get();
					break;
				case 123:
					Get();
					break;
				case 124:
					Get();
					break;
				case 125:
					Get();
					break;
				case 126:
					Get();
					break;
				case 127:
					Get();
					break;
				case 128:
					Get();
					break;
				case 129:
					Get();
					break;
				case 130:
					Get();
					break;
				case 131:
					Get();
					break;
				case 132:
					Get();
					break;
				case 133:
					Get();
					break;
				case 134:
					Get();
					break;
				case 135:
					Get();
					break;
				case 136:
					Get();
					break;
				case 137:
					Get();
					break;
				case 138:
					Get();
					break;
				case 139:
					Get();
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		/// <summary>
		/// The public overrides come in pairs: each WayCalc method passes a WayPointList to the
		/// matching rule's WayCalc counterpart, and each Parse method runs the rule itself and
		/// returns its out result.
		/// </summary>
		public override void ParseSelectWayCalc(WayPointList ways) {
			selectStatementWayCalc(ways);
		}

		public override SQLSelectStatement ParseSelect() {
			SQLSelectStatement stmt;
			selectStatement(out stmt);
			return stmt;
		}

		public override void ParseObjectNameWayCalc(WayPointList ways) {
			dbObjectWayCalc(ways);
		}

		public override SQLDatabaseObject ParseObjectName() {
			SQLDatabaseObject dbo;
			dbObject(out dbo);
			return dbo;
		}

		public override void ParseExpressionWayCalc(WayPointList ways) {
			expressionWayCalc(ways);
		}

		public override SQLExpressionItem ParseExpression() {
			SQLExpressionItem ei;
			expression(out ei);
			return ei;
		}

		public override void ParseSelectItemWayCalc(WayPointList ways) {
			selectItemWayCalc(ways);
		}

		public override SQLSelectItem ParseSelectItem() {
			SQLSelectItem item;
			selectItem(out item);
			return item;
		}

		public override void ParseLogicalExpressionWayCalc(WayPointList ways) {
			expressionLogicalWayCalc(ways);
		}

		public override SQLExpressionItem ParseLogicalExpression() {
			SQLExpressionItem expression;
			expressionLogical(out expression);
			return expression;
		}

		public override void ParseFromSourceWayCalc(WayPointList ways) {
			subTableSourceWayCalc(ways);
		}

		public override SQLFromSource ParseFromSource() {
			SQLFromSource fromSource;
			subTableSource(out fromSource);
			return fromSource;
		}

		public override void ParseIdentifierWayCalc(WayPointList ways) {
			identifierWayCalc(ways);
		}

		public override AstTokenIdentifier ParseIdentifier() {
			AstTokenIdentifier tid;
			identifier(out tid);
			return tid;
		}
    }
}
