/*
 * Defines the expression nodes of a SQL syntax tree: operations on a left operand, brackets, type
 * casts, field selection, prefix, postfix and binary operators, IS, IN, BETWEEN, EXISTS,
 * quantified comparisons and OVERLAPS. Each node lists its child fields for the tree in
 * GetASTFields by looking up FieldInfo through reflection, always calling the base first so
 * ancestor fields come before the node's own. Each node writes SQL text in BuildSQLDirect, usually
 * by calling the base first so the left operand is written before the node's keywords and
 * right-hand parts. PrepareAndFixup on binary operators and BETWEEN hands a comparison operator
 * name and a column to parameter operands through LoadParameterProps. RemoveLExpression,
 * RestoreLExpression and FindExpressionItem detach, reattach and report the left operand, and
 * brackets forward these calls to the expression they wrap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Stimulsoft.Database
{
    #region Operation
    /// <summary>
    /// Base for every node here that carries a left operand. Its BuildSQLDirect writes the
    /// SQLExpressionItem base output and then LExpression, so a subclass that calls
    /// base.BuildSQLDirect gets the left operand written at that point in its own output.
    /// </summary>
    public class SQLExpressionExpressionItem : SQLExpressionItem
    {
        /// <summary>
        /// Left operand. The constructor that takes only the syntax provider leaves it null, which
        /// is why several overrides below test it for null before using it.
        /// </summary>
        public SQLExpressionItem LExpression;

        public SQLExpressionExpressionItem(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionExpressionItem(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp)
        {
            LExpression = ALExpression;
        }

        /// <summary>
        /// The field is found by its name string, and Type.GetField returns null when no field has
        /// that name, so the string must be changed together with the field's name.
        /// </summary>
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionExpressionItem).GetField("LExpression", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        /// <summary>
        /// Writes whatever the SQLExpressionItem base writes and then the left operand, in that
        /// order.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            this.BuildASTField(LExpression, Builder, Format, false);
        }

        /// <summary>
        /// Writes only the left operand and skips the base output that BuildSQLDirect writes first.
        /// SQLExpressionCastOperator uses it to write the operand directly in front of "::".
        /// </summary>
        public void BuildSQLExpression(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildASTField(LExpression, Builder, Format, false);
        }
    }

    /// <summary>
    /// Adds detaching, reattaching and reporting of the left operand to the plain left-operand
    /// node, so a caller can take the operand out of an operation and later put an equal one back.
    /// </summary>
    public class SQLExpressionOperation : SQLExpressionExpressionItem
    {
        public SQLExpressionOperation(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionOperation(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        /// <summary>
        /// Clears LExpression only when Helpers.IsExpressionsEqual reports it equal to e. In every
        /// other case the node keeps its left operand unchanged.
        /// </summary>
        public override void RemoveLExpression(SQLExpressionItem e)
        {
            if (Helpers.IsExpressionsEqual(this.LExpression, e)) this.LExpression = null;
        }

        /// <summary>
        /// Acts only when the left operand is currently null, and stores e.Clone() instead of e
        /// itself. An operand that is already set is kept and e is ignored. Because e.Clone() is
        /// called, e must not be null whenever LExpression is null.
        /// </summary>
        public override void RestoreLExpression(SQLExpressionItem e)
        {
            if (this.LExpression == null)
                this.LExpression = (SQLExpressionItem)e.Clone();
        }

        /// <summary>
        /// Reports the left operand through ei and returns the node itself. SQLExpressionBrackets
        /// assigns this return value back to its child, so returning this leaves the tree
        /// unchanged.
        /// </summary>
        public override SQLExpressionItem FindExpressionItem(out SQLExpressionItem ei)
        {
            ei = this.LExpression;
            return this;
        }
    }

    /// <summary>
    /// Operation that reports itself as logical whatever its operand or operator is. The IS and IN
    /// nodes below inherit from it.
    /// </summary>
    public class SQLExpressionLogicalOperation : SQLExpressionOperation
    {
        public SQLExpressionLogicalOperation(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionLogicalOperation(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        public override bool IsLogical()
        {
            return true;
        }
    }

    /// <summary>
    /// Adds a right operand to an operation. GetASTFields registers RExpression after LExpression,
    /// so the tree lists the two operands in reading order.
    /// </summary>
    public class SQLExpressionOperationExpression : SQLExpressionOperation
    {
        public SQLExpressionItem RExpression;

        public SQLExpressionOperationExpression(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionOperationExpression(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }
        public SQLExpressionOperationExpression(BaseSyntaxProvider sp, SQLExpressionItem ALExpression, SQLExpressionItem ARExpression)
            : base(sp, ALExpression)
        {
            RExpression = ARExpression;
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionOperationExpression).GetField("RExpression", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }
    }
    #endregion

    #region Brackets
    /// <summary>
    /// Parenthesised expression. Instead of acting on its own LExpression, it forwards the remove,
    /// restore and find calls to the expression it wraps, so these calls reach through any depth of
    /// brackets to the operation inside.
    /// </summary>
    public class SQLExpressionBrackets : SQLExpressionExpressionItem
    {
        public SQLExpressionBrackets(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionBrackets(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        /// <summary>
        /// The base call writes the SQLExpressionItem output and the wrapped expression, so both
        /// end up between the two symbols.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteSymbol("(");
            base.BuildSQLDirect(Builder, Format);
            Builder.WriteSymbol(")");
        }

        /// <summary>
        /// Never clears its own child. For "(a = 1)", the removal is tried on the comparison
        /// inside, which compares its own left operand "a" with e.
        /// </summary>
        public override void RemoveLExpression(SQLExpressionItem e)
        {
            if (LExpression != null)
            {
                LExpression.RemoveLExpression(e);
            }
        }
        /// <summary>
        /// Like removal, restoring is passed to the wrapped expression, so the operand goes back
        /// into the same inner operation it was taken from.
        /// </summary>
        public override void RestoreLExpression(SQLExpressionItem e)
        {
            if (LExpression != null)
            {
                LExpression.RestoreLExpression(e);
            }
        }

        /// <summary>
        /// Replaces the child with the value that the child's FindExpressionItem returns. For a
        /// SQLExpressionOperation child that value is the child itself, so the tree stays the same
        /// and ei receives the child's left operand. An empty bracket node sets ei to null.
        /// </summary>
        public override SQLExpressionItem FindExpressionItem(out SQLExpressionItem ei)
        {
            if (LExpression != null)
            {
                LExpression = LExpression.FindExpressionItem(out ei);
            }
            else
            {
                ei = null;
            }
            return this;
        }

        /// <summary>
        /// Formatted output of the bracket. The inner expression is built at Level + 1, so each
        /// bracket layer raises the level by one. AddIndent and EndIndent run under the same test,
        /// which keeps them paired: with IndentNestedConditions 2, AddIndent(2) runs before the
        /// inner expression and EndIndent runs after it. With 0, neither runs.
        /// </summary>
        public override void BuildSQLCosmetic(SQLBuilder Builder, SQLBuilderSelectFormat SelectFormat, SQLBuilderConditionFormat Format, int Level)
        {
            Builder.WriteSymbol("(");
            if (Format.IndentNestedConditions > 0)
            {
                Builder.AddIndent(Format.IndentNestedConditions);
            }
            if (LExpression != null)
            {
                LExpression.BuildSQLCosmetic(Builder, SelectFormat, Format, Level + 1);
            }
            if (Format.IndentNestedConditions > 0)
            {
                Builder.EndIndent();
            }
            Builder.WriteSymbol(")");
        }
    }
    #endregion

    #region TypeCast
    /// <summary>
    /// Base for casts. CastToType holds the target type and is registered after the left operand,
    /// so the tree lists the operand first and then the type.
    /// </summary>
    public class SQLExpressionTypeCast : SQLExpressionOperation
    {
        public SQLType CastToType;

        public SQLExpressionTypeCast(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionTypeCast).GetField("CastToType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }
    }

    public class SQLExpressionCast : SQLExpressionTypeCast
    {
        public SQLExpressionCast(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        /// <summary>
        /// Produces Cast(operand As type). The base call writes the SQLExpressionItem output and
        /// the left operand between "(" and the spaced "As".
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Cast");
            Builder.WriteSymbol("(");
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("As");
            Builder.Space(SpaceType.SpaceBetweenItems);
            this.BuildASTField(CastToType, Builder, Format, false);
            Builder.WriteSymbol(")");
        }
    }

    public class SQLExpressionCastOperator : SQLExpressionTypeCast
    {
        public SQLExpressionCastOperator(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        /// <summary>
        /// Writes the operand through BuildSQLExpression, then "::", then the type, with no spacing
        /// calls, so the result reads like operand::type.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            BuildSQLExpression(Builder, Format);
            Builder.WriteSymbol("::");
            this.BuildASTField(CastToType, Builder, Format, false);
        }
    }

    /// <summary>
    /// Writes the target type before the operand, the reverse of SQLExpressionCast:
    /// Convert(type,operand) or Convert(type,operand,style).
    /// </summary>
    public class SQLExpressionConvert : SQLExpressionTypeCast
    {
        /// <summary>
        /// Optional third argument. When it is null, no comma and no style are written.
        /// </summary>
        public AstTokenNumber Style;

        public SQLExpressionConvert(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionConvert).GetField("Style", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Convert");
            Builder.WriteSymbol("(");
            this.BuildASTField(CastToType, Builder, Format, false);
            Builder.WriteSymbol(",");
            // The base call writes the SQLExpressionItem output and the left operand, and together
            // they form the second argument.
            base.BuildSQLDirect(Builder, Format);
            if (Style != null)
            {
                Builder.WriteSymbol(",");
                this.Style.BuildSQL(Builder, Format);
            }
            Builder.WriteSymbol(")");
        }
    }
    #endregion

    #region OtherOperations
    /// <summary>
    /// Selects a field from the left operand. With FieldName "a" on operand "t", the output is t.a.
    /// When FieldName is null, ".*" is written instead, giving t.*.
    /// </summary>
    public class SQLExpressionFieldSelection : SQLExpressionExpressionItem
    {
        public AstToken FieldName;

        public SQLExpressionFieldSelection(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionFieldSelection).GetField("FieldName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            if (FieldName != null)
            {
                Builder.WriteSymbol(".");
                this.FieldName.BuildSQL(Builder, Format);
            }
            else
            {
                Builder.WriteSymbol(".*");
            }
        }
    }
    #endregion

    #region OperatorOperations
    /// <summary>
    /// Operation whose operator is held in a SQLOperator object. Each constructor that takes an
    /// operator name creates a new SQLOperator for the same syntax provider and sets its
    /// OperatorName.
    /// </summary>
    public class SQLExpressionOperator : SQLExpressionOperation
    {
        public SQLOperator OperatorObj;

        public SQLExpressionOperator(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        /// <summary>
        /// Assigns the left operand directly and does not chain to base(sp, ALExpression).
        /// OperatorObj stays null.
        /// </summary>
        public SQLExpressionOperator(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp)
        {
            LExpression = ALExpression;
        }
        /// <summary>
        /// LExpression stays null here, so the left operand must be set later before the node is
        /// written or fixed up.
        /// </summary>
        public SQLExpressionOperator(BaseSyntaxProvider sp, String AOperatorName)
            : base(sp)
        {
            OperatorObj = new SQLOperator(sp);
            OperatorObj.OperatorName = AOperatorName;
        }
        public SQLExpressionOperator(BaseSyntaxProvider sp, SQLExpressionItem ALExpression, String AOperatorName)
            : base(sp)
        {
            LExpression = ALExpression;
            OperatorObj = new SQLOperator(sp);
            OperatorObj.OperatorName = AOperatorName;
        }
        /// <summary>
        /// Stores the passed operator object itself rather than creating a new SQLOperator from a
        /// name.
        /// </summary>
        public SQLExpressionOperator(BaseSyntaxProvider sp, SQLExpressionItem ALExpression, SQLOperator AOperatorObj)
            : base(sp)
        {
            LExpression = ALExpression;
            OperatorObj = AOperatorObj;
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionOperator).GetField("OperatorObj", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
        }
    }

    /// <summary>
    /// Writes a space and the operator before the operand. The space comes before the operator, not
    /// between the operator and the operand. When OperatorObj is null, only the base output and the
    /// operand are written.
    /// </summary>
    public class SQLExpressionOperatorPrefix : SQLExpressionOperator
    {
        public SQLExpressionOperatorPrefix(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionOperatorPrefix(BaseSyntaxProvider sp, String AOperatorName)
            : base(sp, AOperatorName)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (OperatorObj != null)
            {
                Builder.Space(SpaceType.SpaceBetweenItems);
                OperatorObj.BuildSQL(Builder, Format);
            }
            base.BuildSQLDirect(Builder, Format);
        }
    }

    /// <summary>
    /// Writes the operand first and the operator directly after it, with no spacing call between
    /// them. A null OperatorObj leaves only the operand.
    /// </summary>
    public class SQLExpressionOperatorPostfix : SQLExpressionOperator
    {
        public SQLExpressionOperatorPostfix(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            if (OperatorObj != null)
                OperatorObj.BuildSQL(Builder, Format);
        }
    }

    /// <summary>
    /// Infix operator with a right operand. The right operand is registered after the fields of the
    /// base classes, so the tree order is left operand, operator, right operand.
    /// </summary>
    public class SQLExpressionOperatorBinary : SQLExpressionOperator
    {
        public SQLExpressionItem RExpression;

        public SQLExpressionOperatorBinary(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionOperatorBinary(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }
        public SQLExpressionOperatorBinary(BaseSyntaxProvider sp, String AOperatorName)
            : base(sp, AOperatorName)
        {
        }
        public SQLExpressionOperatorBinary(BaseSyntaxProvider sp, SQLExpressionItem ALExpression, String AOperatorName)
            : base(sp, ALExpression, AOperatorName)
        {
        }
        public SQLExpressionOperatorBinary(BaseSyntaxProvider sp, SQLExpressionItem ALExpression, SQLOperator AOperatorObj)
            : base(sp, ALExpression, AOperatorObj)
        {
        }
        public SQLExpressionOperatorBinary(BaseSyntaxProvider sp, SQLExpressionItem ALExpression, SQLOperator AOperatorObj, SQLExpressionItem ARExpression)
            : base(sp, ALExpression, AOperatorObj)
        {
            RExpression = ARExpression;
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionOperatorBinary).GetField("RExpression", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        /// <summary>
        /// For LExpression "a", OperatorObj "=" and RExpression "1", this writes "a", a
        /// SpaceBetweenItems space, "=", a SpaceAfterOperator space and "1". The two spacing kinds
        /// let a format space the two sides of an operator differently.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            this.BuildASTField(OperatorObj, Builder, Format, false);
            Builder.Space(SpaceType.SpaceAfterOperator);
            this.BuildASTField(RExpression, Builder, Format, false);
        }

        /// <summary>
        /// After the base fixup, and only for comparison operators as decided by IsLogical, both
        /// operands are passed through Helpers.ExpressionRemoveBrackets. When one side is a
        /// parameter and the other a column, the parameter receives the operator name and the
        /// column. The operator name is passed as it stands whichever side the parameter is on: for
        /// ":p &lt; col" and for "col &lt; :p" alike, the parameter gets "&lt;".
        /// </summary>
        public override void PrepareAndFixup(ArrayList ACTEList, ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            base.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
            if (this.IsLogical())
            {
                var le = Helpers.ExpressionRemoveBrackets(LExpression);
                var re = Helpers.ExpressionRemoveBrackets(RExpression);

                if ((le != null) && (re != null))
                {
                    if (((le is SQLExpressionParameter) && (re is SQLExpressionColumn)) ||
                        ((re is SQLExpressionParameter) && (le is SQLExpressionColumn)))
                    {
                        SQLExpressionParameter sep;
                        SQLExpressionColumn sec;
                        // Sorts the two operands into the parameter and the column; the enclosing
                        // test has already ensured exactly one of each.
                        if (le is SQLExpressionParameter)
                        {
                            sep = (SQLExpressionParameter)le;
                            sec = (SQLExpressionColumn)re;
                        }
                        else
                        {
                            sep = (SQLExpressionParameter)re;
                            sec = (SQLExpressionColumn)le;
                        }
                        if (OperatorObj != null)
                            sep.LoadParameterProps(OperatorObj.OperatorName, sec.Column);
                        else sep.LoadParameterProps("", sec.Column);
                    }
                }
            }
        }

        /// <summary>
        /// An operator counts as logical only if its name is in the syntax provider's comparison
        /// operator list. List&lt;string&gt;.IndexOf uses exact ordinal string equality, so the
        /// name must match the provider's spelling and case. A node without an operator object is
        /// not logical.
        /// </summary>
        public override bool IsLogical()
        {
            List<string> l = new List<string>();
            SyntaxProvider.GetComparisonOperators(l);
            return this.OperatorObj != null && l.IndexOf(this.OperatorObj.OperatorName) != -1;
        }
    }
    #endregion

    #region Is
    /// <summary>
    /// Writes the operand, then "Is", then "Not" when HaveNot is set. The subclasses below append
    /// the value keyword, so an IsNull node with HaveNot set produces "x Is Not Null".
    /// </summary>
    public class SQLExpressionIs : SQLExpressionLogicalOperation
    {
        /// <summary>
        /// Negation flag for the IS test. It is not registered as a tree field; Assign copies it
        /// explicitly.
        /// </summary>
        public Boolean HaveNot;

        public SQLExpressionIs(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionIs(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        /// <summary>
        /// base.Assign runs first, and HaveNot is copied only when Source is a SQLExpressionIs or a
        /// subclass of it. From any other source the flag keeps its current value.
        /// </summary>
        public override void Assign(Object Source)
        {
            base.Assign(Source);
            if (Source is SQLExpressionIs)
                HaveNot = ((SQLExpressionIs)Source).HaveNot;
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("Is");
            if (HaveNot)
            {
                Builder.Space(SpaceType.SpaceBetweenItems);
                Builder.WriteKeyword("Not");
            }
        }
    }

    /// <summary>
    /// Appends "Null" after the output of SQLExpressionIs.
    /// </summary>
    public class SQLExpressionIsNull : SQLExpressionIs
    {
        public SQLExpressionIsNull(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionIsNull(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("Null");
        }
    }

    /// <summary>
    /// Appends "True" after the output of SQLExpressionIs.
    /// </summary>
    public class SQLExpressionIsTrue : SQLExpressionIs
    {
        public SQLExpressionIsTrue(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionIsTrue(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("True");
        }
    }

    /// <summary>
    /// Appends "False" after the output of SQLExpressionIs.
    /// </summary>
    public class SQLExpressionIsFalse : SQLExpressionIs
    {
        public SQLExpressionIsFalse(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionIsFalse(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("False");
        }
    }

    /// <summary>
    /// Appends "Unknown" after the output of SQLExpressionIs.
    /// </summary>
    public class SQLExpressionIsUnknown : SQLExpressionIs
    {
        public SQLExpressionIsUnknown(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionIsUnknown(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("Unknown");
        }
    }

    /// <summary>
    /// Writes the operand followed by the single keyword "IsNull". It derives from
    /// SQLExpressionOperation, not from SQLExpressionLogicalOperation, so it does not get the
    /// IsLogical override that returns true.
    /// </summary>
    public class SQLExpressionIsNullOp : SQLExpressionOperation
    {
        public SQLExpressionIsNullOp(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("IsNull");
        }
    }

    /// <summary>
    /// Writes the operand followed by the single keyword "NotNull". Like SQLExpressionIsNullOp, it
    /// is a plain operation rather than a logical one.
    /// </summary>
    public class SQLExpressionNotNull : SQLExpressionOperation
    {
        public SQLExpressionNotNull(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("NotNull");
        }
    }
    #endregion

    #region In
    /// <summary>
    /// Writes the operand, then "Not" when HaveNot is set, then "In". The set or subquery is
    /// appended by the subclasses, for example "x Not In (1, 2)".
    /// </summary>
    public class SQLExpressionIn : SQLExpressionLogicalOperation
    {
        public Boolean HaveNot;

        public SQLExpressionIn(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionIn(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        /// <summary>
        /// HaveNot is copied only from another SQLExpressionIn. Every other part of the copy is
        /// left to base.Assign.
        /// </summary>
        public override void Assign(Object Source)
        {
            base.Assign(Source);
            if (Source is SQLExpressionIn)
            {
                HaveNot = ((SQLExpressionIn)Source).HaveNot;
            }
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            if (HaveNot)
            {
                Builder.Space(SpaceType.SpaceBetweenItems);
                Builder.WriteKeyword("Not");
            }
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("In");
        }
    }

    /// <summary>
    /// Appends a space and the set items between parentheses, after the "In" written by the base.
    /// </summary>
    public class SQLExpressionInSet : SQLExpressionIn
    {
        public SQLExpressionList SetItems;

        public SQLExpressionInSet(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionInSet(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionInSet).GetField("SetItems", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteSymbol("(");
            this.BuildASTField(SetItems, Builder, Format, false);
            Builder.WriteSymbol(")");
        }
    }

    /// <summary>
    /// The subquery is written with Builder.ExpressionsSubQueryFormat instead of the Format passed
    /// in, so a nested select follows the builder's subquery formatting rather than that of the
    /// outer statement.
    /// </summary>
    public class SQLExpressionInSubQuery : SQLExpressionIn
    {
        public SQLSubSelectStatement SubQuery;

        public SQLExpressionInSubQuery(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionInSubQuery(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionInSubQuery).GetField("SubQuery", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteSymbol("(");
            this.BuildASTField(this.SubQuery, Builder, Builder.ExpressionsSubQueryFormat, false);
            Builder.WriteSymbol(")");
        }
    }
    #endregion

    #region SubQueryOps
    /// <summary>
    /// Base for predicates over a subquery. It has no left operand because it derives from
    /// SQLExpressionItem directly, and it reports itself as logical.
    /// </summary>
    public class SQLExpressionSubQueryOperation : SQLExpressionItem
    {
        public SQLSubSelectStatement SubQuery;

        public SQLExpressionSubQueryOperation(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionSubQueryOperation).GetField("SubQuery", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        public override bool IsLogical()
        {
            return true;
        }
    }

    /// <summary>
    /// Writes "Exists" and the subquery in parentheses. As with the IN subquery, the subquery uses
    /// Builder.ExpressionsSubQueryFormat.
    /// </summary>
    public class SQLExpressionExists : SQLExpressionSubQueryOperation
    {
        public SQLExpressionExists(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Exists");
            Builder.WriteSymbol("(");
            this.BuildASTField(this.SubQuery, Builder, Builder.ExpressionsSubQueryFormat, false);
            Builder.WriteSymbol(")");
        }
    }

    /// <summary>
    /// Same shape as SQLExpressionExists, with the keyword "Singular".
    /// </summary>
    public class SQLExpressionSingular : SQLExpressionSubQueryOperation
    {
        public SQLExpressionSingular(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Singular");
            Builder.WriteSymbol("(");
            this.BuildASTField(this.SubQuery, Builder, Builder.ExpressionsSubQueryFormat, false);
            Builder.WriteSymbol(")");
        }
    }
    #endregion

    #region CompWithSet
    /// <summary>
    /// Quantified comparison. The base chain writes the SQLExpressionItem output and the left
    /// operand, then this class writes the operator and the quantifier, and the subclasses append
    /// the parenthesised set, for example "x &gt; All(...)".
    /// </summary>
    public class SQLExpressionCompWithSet : SQLExpressionOperator
    {
        /// <summary>
        /// Chooses which quantifier keyword BuildSQLDirect writes. It is not registered as a tree
        /// field and is copied by Assign.
        /// </summary>
        public SQLCompareWithSet CompareType;

        public SQLExpressionCompWithSet(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionCompWithSet(BaseSyntaxProvider sp, SQLExpressionItem ALExpression, SQLOperator AOperatorObj)
            : base(sp, ALExpression, AOperatorObj)
        {
        }

        /// <summary>
        /// CompareType is copied only when Source is a SQLExpressionCompWithSet. Other state is
        /// left to base.Assign.
        /// </summary>
        public override void Assign(Object Source)
        {
            base.Assign(Source);
            if (Source is SQLExpressionCompWithSet)
                this.CompareType = ((SQLExpressionCompWithSet)Source).CompareType;
        }

        /// <summary>
        /// After the base output, the operator and the set quantifier are written. An unlisted
        /// CompareType value writes no keyword.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(SpaceType.SpaceBetweenItems);
            this.BuildASTField(OperatorObj, Builder, Format, false);
            Builder.Space(SpaceType.SpaceAfterOperator);
            switch (CompareType)
            {
                case SQLCompareWithSet.All: Builder.WriteKeyword("All"); break;
                case SQLCompareWithSet.Some: Builder.WriteKeyword("Some"); break;
                case SQLCompareWithSet.Any: Builder.WriteKeyword("Any"); break;
            }
        }
    }

    /// <summary>
    /// Appends the subquery in parentheses directly after the quantifier, written with
    /// Builder.ExpressionsSubQueryFormat.
    /// </summary>
    public class SQLExpressionCompWithSubQuery : SQLExpressionCompWithSet
    {
        public SQLSubSelectStatement SubQuery;

        public SQLExpressionCompWithSubQuery(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionCompWithSubQuery(BaseSyntaxProvider sp, SQLExpressionItem ALExpression, SQLOperator AOperatorObj)
            : base(sp, ALExpression, AOperatorObj)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionCompWithSubQuery).GetField("SubQuery", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.WriteSymbol("(");
            this.BuildASTField(this.SubQuery, Builder, Builder.ExpressionsSubQueryFormat, false);
            Builder.WriteSymbol(")");
        }
    }
    #endregion

    #region CompWithSetExpression
    /// <summary>
    /// Appends RExpression in parentheses directly after the quantifier, built with the Format
    /// passed in rather than the subquery format.
    /// </summary>
    public class SQLExpressionCompWithSetExpression : SQLExpressionCompWithSet
    {
        public SQLExpressionItem RExpression;

        public SQLExpressionCompWithSetExpression(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionCompWithSetExpression(BaseSyntaxProvider sp, SQLExpressionItem ALExpression, SQLOperator AOperatorObj)
            : base(sp, ALExpression, AOperatorObj)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionCompWithSetExpression).GetField("RExpression", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            Builder.WriteSymbol("(");
            this.BuildASTField(RExpression, Builder, Format, false);
            Builder.WriteSymbol(")");
        }
    }
    #endregion

    #region Between
    /// <summary>
    /// Range test: operand, an optional "Not", "Between", Min, "And", Max, with SpaceBetweenItems
    /// spaces between the parts.
    /// </summary>
    public class SQLExpressionBetween : SQLExpressionOperation
    {
        public Boolean HaveNot;
        /// <summary>
        /// Lower bound. Min and Max are registered in that order after the left operand.
        /// </summary>
        public SQLExpressionItem Min;
        public SQLExpressionItem Max;

        public SQLExpressionBetween(BaseSyntaxProvider sp)
            : base(sp)
        {
        }
        public SQLExpressionBetween(BaseSyntaxProvider sp, SQLExpressionItem ALExpression)
            : base(sp, ALExpression)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionBetween).GetField("Min", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
            l.Add(typeof(SQLExpressionBetween).GetField("Max", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        /// <summary>
        /// base.Assign runs first, and HaveNot is copied only from another SQLExpressionBetween.
        /// </summary>
        public override void Assign(Object Source)
        {
            base.Assign(Source);
            if (Source is SQLExpressionBetween)
                this.HaveNot = ((SQLExpressionBetween)Source).HaveNot;
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            base.BuildSQLDirect(Builder, Format);
            if (HaveNot)
            {
                Builder.Space(SpaceType.SpaceBetweenItems);
                Builder.WriteKeyword("Not");
            }
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("Between");
            Builder.Space(SpaceType.SpaceBetweenItems);
            this.BuildASTField(Min, Builder, Format, false);
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("And");
            Builder.Space(SpaceType.SpaceBetweenItems);
            this.BuildASTField(Max, Builder, Format, false);
        }

        /// <summary>
        /// Runs only when the operand, after Helpers.ExpressionRemoveBrackets, is a column. Each
        /// bound that is a parameter receives an equivalent comparison operator. Plain BETWEEN
        /// gives Min "&gt;=" and Max "&lt;=". NOT BETWEEN gives Min "&lt;" and Max "&gt;". For "col
        /// Not Between :a And 10", only :a is set up, with "&lt;". Each bound is checked on its
        /// own, so a literal bound does not stop the other bound from being set up.
        /// </summary>
        public override void PrepareAndFixup(ArrayList ACTEList, ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            base.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
            SQLExpressionItem le = Helpers.ExpressionRemoveBrackets(LExpression);
            if ((le != null) && (le is SQLExpressionColumn))
            {
                SQLExpressionColumn ls = (SQLExpressionColumn)le;
                SQLExpressionItem e = Helpers.ExpressionRemoveBrackets(Min);
                if ((e != null) && (e is SQLExpressionParameter))
                {
                    var operationMin = (SQLExpressionParameter)e;
                    if (HaveNot)
                    {
                        operationMin.LoadParameterProps("<", ls.Column);
                    }
                    else
                    {
                        operationMin.LoadParameterProps(">=", ls.Column);
                    }
                }
                e = Helpers.ExpressionRemoveBrackets(Max);
                if ((e != null) && (e is SQLExpressionParameter))
                {
                    var operationMax = (SQLExpressionParameter)e;
                    if (HaveNot)
                    {
                        operationMax.LoadParameterProps(">", ls.Column);
                    }
                    else
                    {
                        operationMax.LoadParameterProps("<=", ls.Column);
                    }
                }
            }
        }
    }
    #endregion

    #region Overlaps
    /// <summary>
    /// Writes two bracketed pairs around the keyword: (LeftBegin,LeftEnd) Overlaps
    /// (RightBegin,RightEnd). It has no LExpression, and the four parts are registered in that
    /// order. IsLogical always returns true.
    /// </summary>
    public class SQLExpressionOverlaps : SQLExpressionItem
    {
        public SQLExpressionItem LeftBegin;
        public SQLExpressionItem LeftEnd;
        public SQLExpressionItem RightBegin;
        public SQLExpressionItem RightEnd;

        public SQLExpressionOverlaps(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionOverlaps).GetField("LeftBegin", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
            l.Add(typeof(SQLExpressionOverlaps).GetField("LeftEnd", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
            l.Add(typeof(SQLExpressionOverlaps).GetField("RightBegin", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
            l.Add(typeof(SQLExpressionOverlaps).GetField("RightEnd", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteSymbol("(");
            this.BuildASTField(LeftBegin, Builder, Format, false);
            Builder.WriteSymbol(",");
            this.BuildASTField(LeftEnd, Builder, Format, false);
            Builder.WriteSymbol(")");
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteKeyword("Overlaps");
            Builder.Space(SpaceType.SpaceBetweenItems);
            Builder.WriteSymbol("(");
            this.BuildASTField(RightBegin, Builder, Format, false);
            Builder.WriteSymbol(",");
            this.BuildASTField(RightEnd, Builder, Format, false);
            Builder.WriteSymbol(")");
        }

        public override bool IsLogical()
        {
            return true;
        }
    }
    #endregion
}
