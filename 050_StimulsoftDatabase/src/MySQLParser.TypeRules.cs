/*
 * Parses MySQL column type names into SQL syntax nodes, and exposes the grammar's entry rules as
 * BaseParser overrides. Every choice is steered by GetWayNode().Data, an integer that the rule
 * reads before each branch or loop, and each Get() call takes one token. SQLType either builds a
 * user type from a qualified name, or appends keywords, symbols, numbers and string nodes to a
 * SQLTypeStandard, so the node records the type text piece by piece. Each ParseX override pairs
 * with a ParseXWayCalc that hands a WayPointList to the matching way-calculation rule, while
 * ParseX runs the rule and returns what it builds. A Data value outside a switch's cases throws an
 * Exception with the message Inadmissible value.
 */
using System;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Represents a class for parsing and interpreting MySQL raw code to corresponding SQL components.
    /// </summary>
    internal partial class MySQLParser : BaseParser
	{
		#region Statements

		/// <summary>
		/// Builds a user-defined type node from the parser's sp and fills its TypeName through
		/// qualifiedName. The cast is needed because the out parameter is typed as the SQLType
		/// base.
		/// </summary>
		public void SQLTypeUser(out SQLType t)
		{
			t = new SQLTypeUser(this.sp);
			qualifiedName(out ((SQLTypeUser)t).TypeName);
		}

		public void qualifiedName(out SQLQualifiedName qn)
		{
			// Each part is inserted at index 0, so the list ends up in reverse reading order: for
			// parts read as a, b, c it goes [a], then [b, a], then [c, b, a].
			qn = new SQLQualifiedName(this.sp);
			AstTokenIdentifier i;
			// A Data value of 1 means another part follows, so the loop reads an identifier and
			// then takes one more token with Get before it checks again. The last part is read
			// after the loop, so a one-part name skips the loop entirely.
			while (GetWayNode().Data == 1)
			{
				identifier(out i);
				Get();
				qn.Insert(0, i);
			}
			identifier(out i);
			qn.Insert(0, i);
		}

		public void SQLType(out SQLType st)
		{
			SQLTypeStandard sts;
			AstTokenString s;
			// Data 0 picks a user type. Data 1 picks a built-in type, which then chooses one of
			// four groups by a second Data value.
			switch (GetWayNode().Data)
			{
				case 0:
					SQLTypeUser(out st);
					break;
				case 1:
					{
						sts = new SQLTypeStandard(this.sp);
						st = sts;
						switch (GetWayNode().Data)
						{
							// This group holds keyword-only types with no suffix. Get takes the
							// keyword token, and AddKeyword records its spelling with false and 2,
							// the arguments used for every leading keyword in this method.
							case 0:
								{
									switch (GetWayNode().Data)
									{
										case 0:
											Get();
											sts.AddKeyword("Bool", false, 2);
											break;
										case 1:
											Get();
											sts.AddKeyword("Boolean", false, 2);
											break;
										case 2:
											Get();
											sts.AddKeyword("Date", false, 2);
											break;
										case 3:
											Get();
											sts.AddKeyword("DateTime", false, 2);
											break;
										case 4:
											Get();
											sts.AddKeyword("Time", false, 2);
											break;
										case 5:
											Get();
											sts.AddKeyword("TinyBLOb", false, 2);
											break;
										case 6:
											Get();
											sts.AddKeyword("TinyText", false, 2);
											break;
										case 7:
											Get();
											sts.AddKeyword("MediumBLOb", false, 2);
											break;
										case 8:
											Get();
											sts.AddKeyword("MediumText", false, 2);
											break;
										case 9:
											Get();
											sts.AddKeyword("LongBLOb", false, 2);
											break;
										case 10:
											Get();
											sts.AddKeyword("LongText", false, 2);
											break;
										case 11:
											Get();
											sts.AddKeyword("Geometry", false, 2);
											break;
										case 12:
											Get();
											sts.AddKeyword("Point", false, 2);
											break;
										case 13:
											Get();
											sts.AddKeyword("LineString", false, 2);
											break;
										case 14:
											Get();
											sts.AddKeyword("Polygon", false, 2);
											break;
										case 15:
											Get();
											sts.AddKeyword("MultiGeometry", false, 2);
											break;
										case 16:
											Get();
											sts.AddKeyword("MultiPoint", false, 2);
											break;
										case 17:
											Get();
											sts.AddKeyword("MultiLineString", false, 2);
											break;
										case 18:
											Get();
											sts.AddKeyword("MultiPolygon", false, 2);
											break;
										default:
											throw new Exception("Inadmissible value.");
									}
								}
								break;
							// This group holds types that may take one number in parentheses after
							// the keyword, handled after the switch.
							case 1:
								{
									switch (GetWayNode().Data)
									{
										case 0:
											Get();
											sts.AddKeyword("Bit", false, 2);
											break;
										case 1:
											Get();
											sts.AddKeyword("TinyInt", false, 2);
											break;
										case 2:
											Get();
											sts.AddKeyword("SmallInt", false, 2);
											break;
										case 3:
											Get();
											sts.AddKeyword("MediumInt", false, 2);
											break;
										case 4:
											Get();
											sts.AddKeyword("Int", false, 2);
											break;
										case 5:
											Get();
											sts.AddKeyword("Integer", false, 2);
											break;
										case 6:
											Get();
											sts.AddKeyword("BigInt", false, 2);
											break;
										case 7:
											Get();
											sts.AddKeyword("TimeStamp", false, 2);
											break;
										case 8:
											Get();
											sts.AddKeyword("Year", false, 2);
											break;
										case 9:
											Get();
											sts.AddKeyword("NChar", false, 2);
											break;
										case 10:
											Get();
											sts.AddKeyword("NVarChar", false, 2);
											break;
										case 11:
											Get();
											sts.AddKeyword("VarChar", false, 2);
											break;
										case 12:
											{
												// Here National is an optional prefix, and
												// AddSpace(2) keeps a gap between it and the Char or
												// Character keyword that follows.
												if (GetWayNode().Data == 1)
												{
													Get();
													sts.AddKeyword("National", false, 2);
													sts.AddSpace(2);
												}
												switch (GetWayNode().Data)
												{
													case 0:
														Get();
														sts.AddKeyword("Char", false, 2);
														break;
													case 1:
														Get();
														sts.AddKeyword("Character", false, 2);
														break;
													default:
														throw new Exception("Inadmissible value.");
												}
												// The trailing Varying is added with true as its
												// second argument, as Precision is below. The
												// leading keywords pass false instead.
												if (GetWayNode().Data == 1)
												{
													Get();
													sts.AddKeyword("Varying", true, 2);
												}
											}
											break;
										case 13:
											Get();
											sts.AddKeyword("Binary", false, 2);
											break;
										case 14:
											Get();
											sts.AddKeyword("VarBinary", false, 2);
											break;
										case 15:
											Get();
											sts.AddKeyword("BLOb", false, 2);
											break;
										case 16:
											Get();
											sts.AddKeyword("Text", false, 2);
											break;
										default:
											throw new Exception("Inadmissible value.");
									}
									// A Data value of 1 adds a parenthesized number. Two Get calls
									// take tokens up to the number, so t.val at that point is the
									// number's text: VarChar(255) records VarChar, (, 255, ). The
									// last Get takes the closing token after ) is added, which
									// does not change the recorded order.
									if (GetWayNode().Data == 1)
									{
										Get();
										Get();
										sts.AddSymbol("(", false, 2);
										sts.AddNumber(t.val, false, 2);
										sts.AddSymbol(")", false, 2);
										Get();
									}
								}
								break;
							case 2:
								{
									// Numeric types in this group may take a precision and an
									// optional scale in parentheses.
									switch (GetWayNode().Data)
									{
										case 0:
											Get();
											sts.AddKeyword("Float", false, 2);
											break;
										case 1:
											Get();
											sts.AddKeyword("Double", false, 2);
											if (GetWayNode().Data == 1)
											{
												Get();
												sts.AddKeyword("Precision", true, 2);
											}
											break;
										case 2:
											Get();
											sts.AddKeyword("Decimal", false, 2);
											break;
										case 3:
											Get();
											sts.AddKeyword("Dec", false, 2);
											break;
										case 4:
											Get();
											sts.AddKeyword("Numeric", false, 2);
											break;
										case 5:
											Get();
											sts.AddKeyword("Fixed", false, 2);
											break;
										default:
											throw new Exception("Inadmissible value.");
									}
									// This follows the same pattern as the length suffix, with an
									// optional second pair of Get calls for a scale: Decimal(10,2)
									// records Decimal, (, 10, ,, 2, ). Here the closing token is
									// taken before ) is added.
									if (GetWayNode().Data == 1)
									{
										Get();
										Get();
										sts.AddSymbol("(", false, 2);
										sts.AddNumber(t.val, false, 2);
										if (GetWayNode().Data == 1)
										{
											Get();
											Get();
											sts.AddSymbol(",", false, 2);
											sts.AddNumber(t.val, false, 2);
										}
										Get();
										sts.AddSymbol(")", false, 2);
									}
								}
								break;
							case 3:
								{
									// Enum and Set need a parenthesized list of string literals
									// holding at least one entry.
									switch (GetWayNode().Data)
									{
										case 0:
											Get();
											sts.AddKeyword("Enum", false, 2);
											break;
										case 1:
											Get();
											sts.AddKeyword("Set", false, 2);
											break;
										default:
											throw new Exception("Inadmissible value.");
									}
									// This Get takes the opening token without a Data check, and
									// the first literal is then required.
									Get();
									sts.AddSymbol("(", false, 2);
									stringLiteral(out s);
									sts.AddNode(s, false, 2);
									// Each extra literal is parsed before its comma symbol is
									// added, but AddNode runs after AddSymbol, so ('a','b')
									// records (, 'a', ,, 'b', ).
									while (GetWayNode().Data == 1)
									{
										Get();
										stringLiteral(out s);
										sts.AddSymbol(",", false, 2);
										sts.AddNode(s, false, 2);
									}
									// The closing symbol is recorded before its token is taken,
									// and the list has no length limit.
									sts.AddSymbol(")", false, 2);
									Get();
								}
								break;
							default:
								throw new Exception("Inadmissible value.");
						}
					}
					break;
				default:
					throw new Exception("Inadmissible value.");
			}
		}

		/// <summary>
		/// Takes exactly one token when Data is 0 through 32, and builds no node. Every case does
		/// the same thing, so the switch only rejects other values with an exception.
		/// </summary>
		public void systemVariable()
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
				default:
					throw new Exception("Inadmissible value.");
			}
		}

		/// <summary>
		/// Takes exactly one token when Data is 0 through 18, and returns nothing. All cases behave
		/// the same, so a value outside that range is the only way this method can throw.
		/// </summary>
		public void keywordAsIdentifier()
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
				default:
					throw new Exception("Inadmissible value.");
			}
		}

		#endregion

		#region ParseItem

		/// <summary>
		/// Each WayCalc override forwards the list to the way-calculation form of one grammar rule.
		/// The matching Parse override below runs that rule itself and returns its out value.
		/// </summary>
		public override void ParseSelectWayCalc(WayPointList ways)
		{
			selectStatementWayCalc(ways);
		}

		/// <summary>
		/// Runs selectStatement and returns the statement it builds.
		/// </summary>
		public override SQLSelectStatement ParseSelect()
		{
			SQLSelectStatement ss;
			selectStatement(out ss);
			return ss;
		}

		public override void ParseObjectNameWayCalc(WayPointList ways)
		{
			dbObjectWayCalc(ways);
		}

		/// <summary>
		/// Runs the dbObject rule and returns the resulting database object.
		/// </summary>
		public override SQLDatabaseObject ParseObjectName()
		{
			SQLDatabaseObject o;
			dbObject(out o);
			return o;
		}

		public override void ParseExpressionWayCalc(WayPointList ways)
		{
			expressionWayCalc(ways);
		}

		/// <summary>
		/// Uses the general expression rule, while ParseLogicalExpression below uses
		/// expressionLogical instead. Both return SQLExpressionItem.
		/// </summary>
		public override SQLExpressionItem ParseExpression()
		{
			SQLExpressionItem ei;
			expression(out ei);
			return ei;
		}

		public override void ParseSelectItemWayCalc(WayPointList ways)
		{
			selectItemWayCalc(ways);
		}

		public override SQLSelectItem ParseSelectItem()
		{
			SQLSelectItem i;
			selectItem(out i);
			return i;
		}

		public override void ParseLogicalExpressionWayCalc(WayPointList ways)
		{
			expressionLogicalWayCalc(ways);
		}

		public override SQLExpressionItem ParseLogicalExpression()
		{
			SQLExpressionItem ei;
			expressionLogical(out ei);
			return ei;
		}

		/// <summary>
		/// A from source goes through the subTableSource rule for both the path list and the parse.
		/// </summary>
		public override void ParseFromSourceWayCalc(WayPointList ways)
		{
			subTableSourceWayCalc(ways);
		}

		public override SQLFromSource ParseFromSource()
		{
			SQLFromSource fs;
			subTableSource(out fs);
			return fs;
		}

		public override void ParseIdentifierWayCalc(WayPointList ways)
		{
			identifierWayCalc(ways);
		}

		/// <summary>
		/// Returns the token built by the identifier rule. qualifiedName also uses this rule for
		/// each part of a dotted name.
		/// </summary>
		public override AstTokenIdentifier ParseIdentifier()
		{
			AstTokenIdentifier i;
			identifier(out i);
			return i;
		}

		#endregion
	}
}
