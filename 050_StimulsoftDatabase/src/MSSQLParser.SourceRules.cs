/*
 * Parses T-SQL fragments into AST nodes: analytic, CASE, CAST and CONVERT expressions, data types,
 * select items, dotted object names, and FROM sources with joins and table hints. Every rule picks
 * its branch from GetWayNode().Data and moves on with Get(). Nested switches call GetWayNode()
 * again for each sub-choice, so the calls must stay in step with the grammar, or every later
 * branch shifts. Tokens the tree has no field for are consumed by bare Get() calls; nodes built as
 * AstNodeWithList add them back as keyword, symbol and space entries. The overrides at the end
 * pair each public Parse method with a WayCalc method that passes a WayPointList to the rule's
 * WayCalc counterpart.
 */
#pragma warning disable 1591

namespace Stimulsoft.Database
{
	internal partial class MSSQLParser : BaseParser
	{
		/// <summary>
		/// Builds a node list that rebuilds the call as text. For a function f with Partition By a,
		/// b and Order By c, the entries are f, space, Over, space, (, Partition, space, By, space,
		/// a, comma, space, b, space, Order, By, space, the ordering clause and ).
		/// </summary>
		public void analyticExpression(out SQLExpressionItem ei) {
			ei = new SQLExpressionNodeList(sp);
			AstNodeWithList anl = new AstNodeWithList(sp);
			((SQLExpressionNodeList)ei).Items = anl;

			SQLExpressionItem ee;
			switch (GetWayNode().Data) {
				case 0: SQLAggregateFunction(out ee); break;
				case 1:
					ee = new SQLExpressionFunction(sp);
					SQLfunction(out ((SQLExpressionFunction)ee).SQLFunction);
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
			anl.Add(ee); anl.AddSpace(2);
			// These two Get() calls consume the tokens behind the Over and opening parenthesis
			// entries; neither token object is kept.
			Get(); anl.AddKeyword("Over", false, 2); anl.AddSpace(2);
			Get(); anl.AddSymbol("(", false, 2);
			SQLOrderByClause o;
			bool ss = false;
			if (GetWayNode().Data == 1) {
				// ss records that a Partition By list was emitted, so the Order By part gets a
				// separating space only when something comes before it.
				Get(); ss = true; anl.AddKeyword("Partition", false, 2); anl.AddSpace(2);
				Get(); anl.AddKeyword("By", false, 2); anl.AddSpace(2);
				expression(out ee); anl.Add(ee);
				while (GetWayNode().Data == 1) {
					// Get() consumes the separator before the next expression is parsed, but the
					// comma entry is appended after parsing, just ahead of that expression, so the
					// entries still read in source order.
					Get(); expression(out ee); anl.AddSymbol(",", false, 2); anl.AddSpace(2); anl.Add(ee);
				}
			}
			if (GetWayNode().Data == 1) {
				if (ss) anl.AddSpace(2);
				// No Get() runs here for Order and By, so orderByClause consumes them; the two
				// keyword entries exist only to rebuild the text.
				orderByClause(out o);
				anl.AddKeyword("Order", false, 2); anl.AddKeyword("By", true, 2); anl.AddSpace(2); anl.Add(o);
			}
			Get(); anl.AddSymbol(")", false, 2);
		}

		/// <summary>
		/// Branch 0 is the simple form: Value is compared against each test expression. Branch 1 is
		/// the searched form: its tests are logical expressions and Value stays unset. Both forms
		/// need at least one test/result pair, because the first item is built before the loop.
		/// Else is optional, and the last Get() consumes the closing token.
		/// </summary>
		public void caseFunction(out SQLExpressionItem ei) {
			SQLExpressionCaseFunction n = new SQLExpressionCaseFunction(sp);
			ei = n;
			SQLCaseFunctionItem f;
			Get();
			switch (GetWayNode().Data) {
				case 0:
					expression(out n.Value);
					// The item is added to n before its fields are filled; the out arguments then
					// write straight into that same item.
					f = new SQLCaseFunctionItem(sp); n.Add(f);
					Get(); expression(out f.Test);
					Get(); expression(out f.Result);
					while (GetWayNode().Data == 1) {
						f = new SQLCaseFunctionItem(sp); n.Add(f);
						Get(); expression(out f.Test);
						Get(); expression(out f.Result);
					}
					break;
				case 1:
					f = new SQLCaseFunctionItem(sp); n.Add(f);
					Get(); expressionLogical(out f.Test);
					Get(); expression(out f.Result);
					while (GetWayNode().Data == 1) {
						f = new SQLCaseFunctionItem(sp); n.Add(f);
						Get(); expressionLogical(out f.Test);
						Get(); expression(out f.Result);
					}
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
			if (GetWayNode().Data == 1) {
				Get();
				expression(out n.ElseExpression);
			}
			Get();
		}

		/// <summary>
		/// Four Get() calls frame the cast: two before the operand, one between the operand and the
		/// target type, and one after the type. None of these tokens is stored.
		/// </summary>
		public void castFunction(out SQLExpressionItem ei) {
			SQLExpressionCast n = new SQLExpressionCast(sp);
			ei = n;
			Get(); Get(); expression(out n.LExpression);
			Get(); this.SQLType(out n.CastToType);
			Get();
		}

		/// <summary>
		/// Reads the target type before the operand, the reverse of castFunction, into the same
		/// field names. An optional third part, after two more Get() calls, keeps t.val as Style.
		/// </summary>
		public void convertFunction(out SQLExpressionItem ei) {
			SQLExpressionConvert n = new SQLExpressionConvert(sp);
			ei = n;
			Get(); Get(); this.SQLType(out n.CastToType); Get(); expression(out n.LExpression);
			if (GetWayNode().Data == 1) {
				Get(); Get(); n.Style = new AstTokenNumber(sp, t.val);
			}
			Get();
		}

		/// <summary>
		/// The first Get() skips the token before the collation name; only the name is stored.
		/// </summary>
		public void collate(out MSSQLCollate c) {
			MSSQLCollate m = new MSSQLCollate(sp);
			c = m;
			Get(); identifier(out m.Collation);
		}

		public void SQLTypeUser(out SQLType t) {
			SQLTypeUser n = new SQLTypeUser(sp);
			t = n;
			qualifiedName(out n.TypeName);
		}

		/// <summary>
		/// Each loop turn reads one part and its trailing separator and inserts the part at index
		/// 0, so the list ends up reversed. For a.b.c the list goes [a], then [b, a], then [c, b,
		/// a]; index 0 holds the rightmost part.
		/// </summary>
		public void qualifiedName(out SQLQualifiedName qn) {
			AstTokenIdentifier tmp;
			SQLQualifiedName l = new SQLQualifiedName(sp);
			qn = l;
			while (GetWayNode().Data == 1) {
				identifier(out tmp);
				Get();
				l.Insert(0, tmp);
			}
			identifier(out tmp); l.Insert(0, tmp);
		}

		/// <summary>
		/// Branch 0 is a user type read as a qualified name. Branch 1 is a built-in type in three
		/// groups: types with no size, types with an optional single size, and decimal types with
		/// optional precision and scale. Keyword entries use fixed spellings, so the input's casing
		/// is not kept.
		/// </summary>
		public void SQLType(out SQLType st) {
			SQLTypeStandard n;
			switch (GetWayNode().Data) {
				case 0:
					this.SQLTypeUser(out st);
					break;
				case 1:
					n = new SQLTypeStandard(sp);
					st = n;
					switch (GetWayNode().Data) {
						case 0:
							switch (GetWayNode().Data) {
								case 0:
									Get(); n.AddKeyword("BigInt", false, 2);
									break;
								case 1:
									Get(); n.AddKeyword("Int", false, 2);
									break;
								case 2:
									Get(); n.AddKeyword("Integer", false, 2);
									break;
								case 3:
									Get(); n.AddKeyword("SmallInt", false, 2);
									break;
								case 4:
									Get(); n.AddKeyword("TinyInt", false, 2);
									break;
								case 5:
									Get(); n.AddKeyword("Bit", false, 2);
									break;
								case 6:
									Get(); n.AddKeyword("Real", false, 2);
									break;
								case 7:
									Get(); n.AddKeyword("Money", false, 2);
									break;
								case 8:
									Get(); n.AddKeyword("SmallMoney", false, 2);
									break;
								case 9:
									Get(); n.AddKeyword("DateTime", false, 2);
									break;
								case 10:
									Get(); n.AddKeyword("SmallDateTime", false, 2);
									break;
								case 11:
									Get(); n.AddKeyword("Text", false, 2);
									break;
								case 12:
									Get(); n.AddKeyword("NText", false, 2);
									break;
								case 13:
									// Two-word types need one Get() per word, and the second
									// keyword entry passes true.
									Get(); Get(); n.AddKeyword("National", false, 2); n.AddKeyword("Text", true, 2);
									break;
								case 14:
									Get(); n.AddKeyword("Image", false, 2);
									break;
								case 15:
									Get(); n.AddKeyword("Cursor", false, 2);
									break;
								case 16:
									Get(); Get(); n.AddKeyword("Double", false, 2); n.AddKeyword("Precision", true, 2);
									break;
								case 17:
									Get(); n.AddKeyword("SQL_Variant", false, 2);
									break;
								case 18:
									Get(); n.AddKeyword("Table", false, 2);
									break;
								case 19:
									Get(); n.AddKeyword("TimeStamp", false, 2);
									break;
								case 20:
									Get(); n.AddKeyword("RowVersion", false, 2);
									break;
								case 21:
									Get(); n.AddKeyword("UniqueIdentifier", false, 2);
									break;
								case 22:
									Get(); n.AddKeyword("XML", false, 2);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							break;
						case 1:
							switch (GetWayNode().Data) {
								case 0:
									Get(); n.AddKeyword("Float", false, 2);
									break;
								case 1:
									Get(); n.AddKeyword("NChar", false, 2);
									break;
								case 2:
									Get(); n.AddKeyword("NVarChar", false, 2);
									break;
								case 3:
									Get(); n.AddKeyword("VarChar", false, 2);
									break;
								case 4:
									// Handles Char or Character with an optional leading National
									// and an optional trailing Varying. National Character Varying
									// therefore takes three tokens and yields three keywords plus
									// a space entry.
									if (GetWayNode().Data == 1) {
										Get(); n.AddKeyword("National", false, 2); n.AddSpace(2);
									}
									switch (GetWayNode().Data) {
										case 0:
											Get(); n.AddKeyword("Char", false, 2);
											break;
										case 1:
											Get(); n.AddKeyword("Character", false, 2);
											break;
										default:
											throw new System.Exception("Inadmissible value.");
									}
									if (GetWayNode().Data == 1) {
										Get(); n.AddKeyword("Varying", true, 2);
									}
									break;
								case 5:
									Get(); n.AddKeyword("Binary", false, 2);
									break;
								case 6:
									Get(); n.AddKeyword("VarBinary", false, 2);
									break;
								case 7:
									Get(); Get(); n.AddKeyword("Binary", false, 2); n.AddKeyword("Varying", true, 2);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							// Optional size: two Get() calls consume the tokens before and
							// including the number, the entries (, number and ) are appended, and
							// a third Get() consumes the closing token.
							if (GetWayNode().Data == 1) {
								Get(); Get(); n.AddSymbol("(", false, 2); n.AddNumber(t.val, false, 2); n.AddSymbol(")", false, 2);
								Get();
							}
							break;
						case 2:
							switch (GetWayNode().Data) {
								case 0:
									Get(); n.AddKeyword("Decimal", false, 2);
									break;
								case 1:
									Get(); n.AddKeyword("Dec", false, 2);
									break;
								case 2:
									Get(); n.AddKeyword("Numeric", false, 2);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							// Decimal(10, 2) yields the entries Decimal, (, 10, comma, 2 and );
							// the scale part is read only when a further choice of 1 comes. No
							// space entry follows the comma here.
							if (GetWayNode().Data == 1) {
								Get(); Get(); n.AddSymbol("(", false, 2); n.AddNumber(t.val, false, 2);
								if (GetWayNode().Data == 1) {
									Get(); Get(); n.AddSymbol(",", false, 2); n.AddNumber(t.val, false, 2);
								}
								n.AddSymbol(")", false, 2);
								Get();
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
		/// si starts null, but every branch either assigns it or throws. In branch 1 the alias is
		/// read before the expression, and one token between them is consumed.
		/// </summary>
		public void selectItem(out SQLSelectItem si) {
			si = null;
			SQLAliasExpression ae;
			switch (GetWayNode().Data) {
				case 0:
					Get();
					si = new SQLSelectItemAllColumns(sp);
					break;
				case 1:
					ae = new SQLAliasEqualsExpression(sp);
					aliasExpression(ae);
					Get();
					si = new SQLSelectItemExpression(sp);
					expression(out ((SQLSelectItemExpression)si).Expression); ((SQLSelectItemExpression)si).Alias = ae;
					break;
				case 2:
					si = new SQLSelectItemAllTableColumns(sp);
					dbObject(out ((SQLSelectItemAllTableColumns)si).DatabaseObject);
					Get();
					break;
				case 3:
					si = new SQLSelectItemExpression(sp);
					expression(out ((SQLSelectItemExpression)si).Expression);
					// Two choices in a row: whether an alias follows, then whether it is the AS
					// form, which consumes one extra token, or a bare alias.
					if (GetWayNode().Data == 1) {
						ae = null;
						switch (GetWayNode().Data) {
							case 0:
								Get();
								ae = new SQLAliasExpressionAsAlias(sp);
								break;
							case 1:
								ae = new SQLAliasExpressionAlias(sp);
								break;
							default:
								throw new System.Exception("Inadmissible value.");
						}
						aliasExpression(ae);
						((SQLSelectItemExpression)si).Alias = ae;
					}
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}

		/// <summary>
		/// Fills the alias of a node passed in rather than creating one, so the caller chooses the
		/// alias subtype. The alias may be an identifier or a string literal.
		/// </summary>
		public void aliasExpression(SQLAliasExpression a) {
			AstTokenIdentifier i;
			AstTokenString s;
			switch (GetWayNode().Data) {
				case 0:
					identifier(out i);
					a.Alias = i;
					break;
				case 1:
					stringLiteral(out s);
					a.Alias = s;
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}

		/// <summary>
		/// Reads one to four dotted parts, and each nested choice of 1 adds one more leading part.
		/// Parts are inserted at index 0, so w.x.y.z ends as [z, y, x, w]. At a leading position,
		/// branch 1 stores an empty identifier instead of reading a name, but the separator after
		/// it is still consumed.
		/// </summary>
		public void dbObject(out SQLDatabaseObject o) {
			AstTokenIdentifier name;
			SQLDatabaseObject l = new SQLDatabaseObject(sp);
			o = l;
			if (GetWayNode().Data == 1) {
				if (GetWayNode().Data == 1) {
					if (GetWayNode().Data == 1) {
						switch (GetWayNode().Data) {
							case 0:
								identifier(out name); l.Insert(0, name);
								break;
							case 1:
								l.InsertIdentifier(0, "", false, 2);
								break;
							default:
								throw new System.Exception("Inadmissible value.");
						}
						Get();
					}
					switch (GetWayNode().Data) {
						case 0:
							identifier(out name); l.Insert(0, name);
							break;
						case 1:
							l.InsertIdentifier(0, "", false, 2);
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					Get();
				}
				switch (GetWayNode().Data) {
					case 0:
						identifier(out name); l.Insert(0, name);
						break;
					case 1:
						l.InsertIdentifier(0, "", false, 2);
						break;
					default:
						throw new System.Exception("Inadmissible value.");
				}
				Get();
			}
			// The last part is always read and has no separator after it.
			identifier(out name); l.Insert(0, name);
		}

		/// <summary>
		/// Adds the first source, then one more source for each time the choice is 1, keeping
		/// source order.
		/// </summary>
		public void tableSource(SQLFromItem fi) {
			SQLFromSource f;
			subTableSource(out f);
			if (f != null) {
				fi.Add(f);
			}
			while (GetWayNode().Data == 1) {
				joinedTable(out f);
				if (f != null) {
					fi.Add(f);
				}
			}
		}

		/// <summary>
		/// Branch 0 is a parenthesised source: either a nested source list with joins, or a
		/// subquery whose alias is required. Branch 1 is a function with an optional alias. Branch
		/// 2 is an object with an optional alias and hints. Branch 3 is a full-text table query.
		/// Branch 4 is a built-in function that follows one consumed token.
		/// </summary>
		public void subTableSource(out SQLFromSource fs) {
			AstTokenString fr;
			switch (GetWayNode().Data) {
				case 0:
					Get();
					switch (GetWayNode().Data) {
						case 0:
							fs = new SQLFromItem(sp);
							tableSource((SQLFromItem)fs); Get();
							break;
						case 1:
							fs = new SQLFromQuery(sp);
							subSelectStatement(out ((SQLFromQuery)fs).SubQuery); Get(); aliasObject(out fs.Alias);
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					break;
				case 1:
					fs = new SQLFromFunction(sp);
					SQLfunction(out ((SQLFromFunction)fs).FromFunc);
					if (GetWayNode().Data == 1) {
						aliasObject(out fs.Alias);
					}
					break;
				case 2:
					fs = new SQLFromObject(sp);
					// The extender is fetched before parsing so the hint can be written into its
					// ObjectJoinHint. The direct cast throws InvalidCastException if Extender
					// holds an unrelated type.
					MSSQLFromSourceExtender mssqlFromSourceExtender = (MSSQLFromSourceExtender)fs.Extender;
					dbObject(out ((SQLFromObject)fs).FromObj);
					if (GetWayNode().Data == 1) {
						aliasObject(out fs.Alias);
					}
					if (GetWayNode().Data == 1) {
						joinObjectHint(out mssqlFromSourceExtender.ObjectJoinHint);
					}
					break;
				case 3:
					MSSQLFromFullTextQuery m = new MSSQLFromFullTextQuery(sp);
					fs = m;
					switch (GetWayNode().Data) {
						case 0:
							// The function keyword gets a fixed spelling chosen by the branch, not
							// the input token's text.
							Get(); m.FuncName = new AstTokenKeyword(sp, "ContainsTable");
							break;
						case 1:
							Get(); m.FuncName = new AstTokenKeyword(sp, "FreeTextTable");
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					// Consumes a token, the object and a separator. Next comes either a column or
					// a single token with nothing stored, then another token and the search
					// string.
					Get(); dbObject(out ((SQLFromObject)fs).FromObj); Get();
					switch (GetWayNode().Data) {
						case 0:
							dbColumn(out m.FromCol);
							break;
						case 1:
							Get();
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					Get(); stringLiteral(out fr); m.What = fr;
					if (GetWayNode().Data == 1) {
						// The optional count consumes two tokens and keeps t.val as Count; the
						// Get() after it closes the argument list.
						Get(); Get(); m.Count = new AstTokenNumber(sp, t.val);
					}
					Get();
					if (GetWayNode().Data == 1) {
						aliasObject(out fs.Alias);
					}
					break;
				case 4:
					Get();
					fs = new SQLFromBuiltInFunction(sp);
					SQLfunction(out ((SQLFromFunction)fs).FromFunc);
					if (GetWayNode().Data == 1) {
						aliasObject(out fs.Alias);
					}
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}			

		/// <summary>
		/// Branch 0 consumes one token and leaves JoinKind null. Branch 1 consumes two tokens and
		/// marks a cross join. Branch 2 reads an explicit or implied kind, then the right-hand
		/// source, then the join condition.
		/// </summary>
		public void joinedTable(out SQLFromSource js) {
			SQLJoinKind k;
			switch (GetWayNode().Data) {
				case 0:
					Get();
					subTableSource(out js);
					js.JoinKind = null;
					break;
				case 1:
					Get(); Get();
					subTableSource(out js);
					js.JoinKind = new SQLJoinKindCross(sp);
					break;
				case 2:
					k = null;
					switch (GetWayNode().Data) {
						case 0:
							switch (GetWayNode().Data) {
								case 0:
									Get(); k = new SQLJoinKindInner(sp);
									break;
								case 1:
									switch (GetWayNode().Data) {
										case 0:
											Get(); k = new SQLJoinKindLeft(sp);
											break;
										case 1:
											Get(); k = new SQLJoinKindRight(sp);
											break;
										case 2:
											Get(); k = new SQLJoinKindFull(sp);
											break;
										default:
											throw new System.Exception("Inadmissible value.");
									}
									if (GetWayNode().Data == 1) {
										// The cast requires Left, Right and Full kinds to be
										// SQLJoinKindOuter, so that the optional extra token can
										// set Outer.
										Get(); ((SQLJoinKindOuter)k).Outer = true;
									}
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							if (GetWayNode().Data == 1) {
								// The hint is consumed, but nothing from it reaches the tree.
								joinTypeHint();
							}
							break;
						case 1:
							// With no kind keyword, the join defaults to inner.
							k = new SQLJoinKindInner(sp);
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					Get();
					switch (GetWayNode().Data) {
						case 0:
							subTableSource(out js);
							break;
						case 1:
							js = new SQLFromItem(sp);
							// The right side here is a source plus at least one join, wrapped in
							// an SQLFromItem.
							tableSourceInner((SQLFromItem)js);
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					// JoinKind is set only after the source is parsed, replacing whatever the
					// nested parse left there. The Get() then consumes the token before the join
					// condition.
					js.JoinKind = k; Get(); expressionLogical(out js.JoinOn);
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}

		/// <summary>
		/// Unlike aliasExpression, an object alias must be an identifier; branch 0 is the AS form
		/// and consumes one extra token.
		/// </summary>
		public void aliasObject(out SQLAliasObjectAlias a) {
			switch (GetWayNode().Data) {
				case 0:
					Get();
					a = new SQLAliasObjectAsAlias(sp);
					break;
				case 1:
					a = new SQLAliasObjectAlias(sp);
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
			identifier(out a.Alias);
		}

		public void joinObjectHint(out AstNodeWithList nl) {
			nl = new AstNodeWithList(sp);
			AstNode t;
			// The two Get() calls consume the tokens behind the With and ( entries. Hints are then
			// joined by comma and space entries.
			Get(); Get(); nl.AddKeyword("With", false, 2);
			nl.AddSymbol("(", false, 2); tableHint(out t); nl.Add(t);
			while (GetWayNode().Data == 1) {
				Get(); tableHint(out t); nl.AddSymbol(",", false, 2); nl.AddSpace(2); nl.Add(t);
			}
			Get(); nl.AddSymbol(")", false, 2);
		}

		/// <summary>
		/// At least one join must follow the first source, because the first joinedTable call runs
		/// unconditionally; the loop adds any further joins.
		/// </summary>
		public void tableSourceInner(SQLFromItem fi) {
			SQLFromSource f;
			subTableSource(out f); fi.Add(f);
			joinedTable(out f); fi.Add(f);
			while (GetWayNode().Data == 1) {
				joinedTable(out f); fi.Add(f);
			}
		}

		/// <summary>
		/// Each branch consumes one token and builds nothing; the branch number only validates, and
		/// any value outside 0 to 3 throws.
		/// </summary>
		public void joinTypeHint() {
			switch (GetWayNode().Data) {
				case 0: Get(); break;
				case 1: Get(); break;
				case 2: Get(); break;
				case 3: Get(); break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}

		/// <summary>
		/// Branch 0 keeps the hint name from t.val and adds either a parenthesised list of one or
		/// two identifiers or numbers, or = followed by an identifier. Every other branch yields
		/// one fixed-spelling keyword.
		/// </summary>
		public void tableHint(out AstNode th) {
			AstNodeWithList n;
			AstTokenIdentifier id;
			switch (GetWayNode().Data) {
				case 0:
					Get();
					n = new AstNodeWithList(sp);
					th = n;
					n.AddKeyword(t.val, false, 2);
					switch (GetWayNode().Data) {
						case 0:
							Get(); n.AddSymbol("(", false, 2);
							switch (GetWayNode().Data) {
								case 0:
									identifier(out id); n.Add(id);
									break;
								case 1:
									Get(); n.AddNumber(t.val, false, 2);
									break;
								default:
									throw new System.Exception("Inadmissible value.");
							}
							if (GetWayNode().Data == 1) {
								Get(); n.AddSymbol(",", false, 2); n.AddSpace(2);
								switch (GetWayNode().Data) {
									case 0:
										identifier(out id); n.Add(id);
										break;
									case 1:
										Get(); n.AddNumber(t.val, false, 2);
										break;
									default:
										throw new System.Exception("Inadmissible value.");
								}
							}
							Get(); n.AddSymbol(")", false, 2);
							break;
						case 1:
							Get(); identifier(out id); n.AddSymbol("=", false, 2); n.Add(id);
							break;
						default:
							throw new System.Exception("Inadmissible value.");
					}
					break;
				case 1:
					Get(); th = new AstTokenKeyword(sp, "FastFirstRow");
					break;
				case 2:
					Get(); th = new AstTokenKeyword(sp, "HoldLock");
					break;
				case 3:
					Get(); th = new AstTokenKeyword(sp, "NoLock");
					break;
				case 4:
					Get(); th = new AstTokenKeyword(sp, "PagLock");
					break;
				case 5:
					Get(); th = new AstTokenKeyword(sp, "ReadCommitted");
					break;
				case 6:
					Get(); th = new AstTokenKeyword(sp, "ReadPast");
					break;
				case 7:
					Get(); th = new AstTokenKeyword(sp, "ReadUncommitted");
					break;
				case 8:
					Get(); th = new AstTokenKeyword(sp, "RepeatableRead");
					break;
				case 9:
					Get(); th = new AstTokenKeyword(sp, "RowLock");
					break;
				case 10:
					Get(); th = new AstTokenKeyword(sp, "Serializable");
					break;
				case 11:
					Get(); th = new AstTokenKeyword(sp, "TabLock");
					break;
				case 12:
					Get(); th = new AstTokenKeyword(sp, "TabLockX");
					break;
				case 13:
					Get(); th = new AstTokenKeyword(sp, "UpdLock");
					break;
				case 14:
					Get(); th = new AstTokenKeyword(sp, "XLock");
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}

		/// <summary>
		/// Accepts only All or Distinct, stored as the single keyword entry of a new
		/// SQLDatabaseObject.
		/// </summary>
		public void builtInFunctionName(out SQLDatabaseObject qn) {
			SQLDatabaseObject l = new SQLDatabaseObject(sp);
			qn = l;
			switch (GetWayNode().Data) {
				case 0:
					Get(); l.AddKeyword("All", false, 2);
					break;
				case 1:
					Get(); l.AddKeyword("Distinct", false, 2);
					break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}

		/// <summary>
		/// Consumes one token for any of 33 alternatives and stores nothing; a value outside 0 to
		/// 32 throws.
		/// </summary>
		public void systemVariable() {
			switch (GetWayNode().Data) {
				case 0: Get(); break;
				case 1: Get(); break;
				case 2: Get(); break;
				case 3: Get(); break;
				case 4: Get(); break;
				case 5: Get(); break;
				case 6: Get(); break;
				case 7: Get(); break;
				case 8: Get(); break;
				case 9: Get(); break;
				case 10: Get(); break;
				case 11: Get(); break;
				case 12: Get(); break;
				case 13: Get(); break;
				case 14: Get(); break;
				case 15: Get(); break;
				case 16: Get(); break;
				case 17: Get(); break;
				case 18: Get(); break;
				case 19: Get(); break;
				case 20: Get(); break;
				case 21: Get(); break;
				case 22: Get(); break;
				case 23: Get(); break;
				case 24: Get(); break;
				case 25: Get(); break;
				case 26: Get(); break;
				case 27: Get(); break;
				case 28: Get(); break;
				case 29: Get(); break;
				case 30: Get(); break;
				case 31: Get(); break;
				case 32: Get(); break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}

		/// <summary>
		/// Same pattern over 56 alternatives, 0 to 55: one token consumed, nothing kept.
		/// </summary>
		public void keywordAsIdentifier() {
			switch (GetWayNode().Data) {
				case 0: Get(); break;
				case 1: Get(); break;
				case 2: Get(); break;
				case 3: Get(); break;
				case 4: Get(); break;
				case 5: Get(); break;
				case 6: Get(); break;
				case 7: Get(); break;
				case 8: Get(); break;
				case 9: Get(); break;
				case 10: Get(); break;
				case 11: Get(); break;
				case 12: Get(); break;
				case 13: Get(); break;
				case 14: Get(); break;
				case 15: Get(); break;
				case 16: Get(); break;
				case 17: Get(); break;
				case 18: Get(); break;
				case 19: Get(); break;
				case 20: Get(); break;
				case 21: Get(); break;
				case 22: Get(); break;
				case 23: Get(); break;
				case 24: Get(); break;
				case 25: Get(); break;
				case 26: Get(); break;
				case 27: Get(); break;
				case 28: Get(); break;
				case 29: Get(); break;
				case 30: Get(); break;
				case 31: Get(); break;
				case 32: Get(); break;
				case 33: Get(); break;
				case 34: Get(); break;
				case 35: Get(); break;
				case 36: Get(); break;
				case 37: Get(); break;
				case 38: Get(); break;
				case 39: Get(); break;
				case 40: Get(); break;
				case 41: Get(); break;
				case 42: Get(); break;
				case 43: Get(); break;
				case 44: Get(); break;
				case 45: Get(); break;
				case 46: Get(); break;
				case 47: Get(); break;
				case 48: Get(); break;
				case 49: Get(); break;
				case 50: Get(); break;
				case 51: Get(); break;
				case 52: Get(); break;
				case 53: Get(); break;
				case 54: Get(); break;
				case 55: Get(); break;
				default:
					throw new System.Exception("Inadmissible value.");
			}
		}
		
		public override void ParseSelectWayCalc(WayPointList ways) {
			selectStatementWayCalc(ways);
		}

		public override SQLSelectStatement ParseSelect() {
			SQLSelectStatement st;
			selectStatement(out st);
			return st;
		}

		public override void ParseObjectNameWayCalc(WayPointList ways) {
			dbObjectWayCalc(ways);
		}

		/// <summary>
		/// Uses the dbObject rule, so the returned parts are stored rightmost first.
		/// </summary>
		public override SQLDatabaseObject ParseObjectName() {
			SQLDatabaseObject st;
			dbObject(out st);
			return st;
		}

		public override void ParseExpressionWayCalc(WayPointList ways) {
			expressionWayCalc(ways);
		}

		public override SQLExpressionItem ParseExpression() {
			SQLExpressionItem r;
			expression(out r);
			return r;
		}

		public override void ParseSelectItemWayCalc(WayPointList ways) {
			selectItemWayCalc(ways);
		}

		public override SQLSelectItem ParseSelectItem() {
			SQLSelectItem r;
			selectItem(out r);
			return r;
		}

		public override void ParseLogicalExpressionWayCalc(WayPointList ways) {
			expressionLogicalWayCalc(ways);
		}

		public override SQLExpressionItem ParseLogicalExpression() {
			SQLExpressionItem r;
			expressionLogical(out r);
			return r;
		}

		public override void ParseFromSourceWayCalc(WayPointList ways) {
			subTableSourceWayCalc(ways);
		}

		/// <summary>
		/// Reads a single source through subTableSource; joins after it are not parsed by this
		/// entry point.
		/// </summary>
		public override SQLFromSource ParseFromSource() {
			SQLFromSource r;
			subTableSource(out r);
			return r;
		}

		public override void ParseIdentifierWayCalc(WayPointList ways) {
			identifierWayCalc(ways);
		}

		public override AstTokenIdentifier ParseIdentifier() {
			AstTokenIdentifier r;
			identifier(out r);
			return r;
		}
	}
}
#pragma warning restore 1591
