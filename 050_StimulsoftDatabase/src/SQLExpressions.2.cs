/*
 * Defines the AST nodes for LIKE tests, NOT, and AND/OR chains inside a parsed SQL condition, and
 * each of them writes itself back as SQL text through an SQLBuilder. BuildSQLDirect produces the
 * plain form. The And and Or collections also provide BuildSQLCosmetic, which passes a nesting
 * Level down to their children so that line breaks can be limited to the topmost logical operator.
 * RemoveLExpression, RestoreLExpression and FindExpressionItem recurse into child expressions: the
 * collections walk every item, and Not forwards to its single operand. During PrepareAndFixup, a
 * LIKE between a column and a parameter passes its operator and column to that parameter.
 */
using System;
using System.Linq;

namespace Stimulsoft.Database
{
    /// <summary>
    /// A LIKE-style test. The left operand is the inherited LExpression, Like holds the pattern,
    /// and there is an optional NOT prefix and an optional ESCAPE expression.
    /// </summary>
    public class SQLExpressionLikeTemplate : SQLExpressionLogicalOperation
    {
        #region Fields
        /// <summary>
        /// The operator keyword, written exactly as stored and also passed to a parameter in
        /// PrepareAndFixup. Neither constructor sets it.
        /// </summary>
        public string LikeOperator;
        public bool HaveNot;

        /// <summary>
        /// Like and Escape are child nodes registered in GetASTFields, while LikeOperator and
        /// HaveNot are plain values that Assign copies.
        /// </summary>
        public SQLExpressionItem Like;
        public SQLExpressionItem Escape;
        #endregion

        public SQLExpressionLikeTemplate(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public SQLExpressionLikeTemplate(BaseSyntaxProvider sp, SQLExpressionItem ALExpression) : base(sp, ALExpression)
        {
        }

        /// <summary>
        /// The fields are found by name through reflection, so renaming Like or Escape without
        /// changing these strings makes GetField return null.
        /// </summary>
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(SQLExpressionLikeTemplate).GetField("Like", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
            l.Add(typeof(SQLExpressionLikeTemplate).GetField("Escape", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance));
        }

        /// <summary>
        /// Only the two scalar values are copied here. If Source is of another type, they keep
        /// their current values after base.Assign.
        /// </summary>
        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is SQLExpressionLikeTemplate)
            {
                LikeOperator = ((SQLExpressionLikeTemplate) Source).LikeOperator;
                HaveNot = ((SQLExpressionLikeTemplate) Source).HaveNot;
            }
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            // The base class writes the left operand first. With HaveNot true, LikeOperator "Like"
            // and Escape set, the output reads: left, Not, Like, pattern, Escape, escape
            // expression.
            base.BuildSQLDirect(Builder, Format);
            Builder.Space(3);
            if (HaveNot)
            {
                Builder.WriteKeyword("Not");
                Builder.Space(3);
            }
            Builder.WriteKeyword(LikeOperator);
            Builder.Space(3);
            BuildASTField(Like, Builder, Format, false);
            // The ESCAPE clause is written only when an Escape expression exists.
            if (Escape != null)
            {
                Builder.Space(3);
                Builder.WriteKeyword("Escape");
                Builder.Space(3);
                Escape.BuildSQL(Builder, Format);
            }
        }

        public override void PrepareAndFixup(System.Collections.ArrayList ACTEList, System.Collections.ArrayList AFromSourceList, MetadataContainer AMetadataContainer)
        {
            base.PrepareAndFixup(ACTEList, AFromSourceList, AMetadataContainer);
            // Brackets are stripped first, so a bracketed column compared with a bracketed
            // parameter still takes the column/parameter path below.
            SQLExpressionItem vLExpression = Helpers.ExpressionRemoveBrackets(LExpression);
            SQLExpressionItem vLikeExpression = Helpers.ExpressionRemoveBrackets(Like);
            if ((vLExpression != null) && (vLikeExpression != null) && ((vLExpression is SQLExpressionColumn) && (vLikeExpression is SQLExpressionParameter)))
            {
                SQLExpressionParameter p;
                SQLExpressionColumn e = (SQLExpressionColumn) vLExpression;
                p = (SQLExpressionParameter) vLikeExpression;
                // The parameter receives the negated operator text when NOT is present, for
                // example "Not " + "Like" gives "Not Like".
                if (HaveNot)
                    p.LoadParameterProps("Not " + LikeOperator, e.Column);
                else
                    p.LoadParameterProps(LikeOperator, e.Column);
            }
        }
    }

    /// <summary>
    /// A logical NOT around a single operand held in LExpression. The operand's SQL is written by
    /// the base class after the keyword.
    /// </summary>
    public class SQLExpressionNot : SQLExpressionExpressionItem
    {
        public SQLExpressionNot(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public SQLExpressionNot(BaseSyntaxProvider sp, SQLExpressionItem ALExpression) : base(sp, ALExpression)
        {
        }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            Builder.WriteKeyword("Not");
            Builder.Space(4);
            base.BuildSQLDirect(Builder, Format);
        }

        /// <summary>
        /// Removal and restoration are forwarded to the single operand, and nothing happens when
        /// there is none.
        /// </summary>
        public override void RemoveLExpression(SQLExpressionItem e)
        {
            if (LExpression != null)
            {
                LExpression.RemoveLExpression(e);
            }
        }

        public override void RestoreLExpression(SQLExpressionItem e)
        {
            if (LExpression != null)
            {
                LExpression.RestoreLExpression(e);
            }
        }

        public override bool IsLogical()
        {
            return true;
        }

        /// <summary>
        /// The operand is replaced by whatever its own search returns, and the Not returns itself,
        /// so it keeps its place in the parent. When there is no operand, ei is null.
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
    }

    /// <summary>
    /// The shared base for And and Or: an ordered list of logical child items, with calls forwarded
    /// to each item in turn.
    /// </summary>
    public class SQLExpressionLogicalCollection : SQLExpressionItemWithExpressionList
    {
        public SQLExpressionLogicalCollection(BaseSyntaxProvider sp) : base(sp)
        {
        }

        public override void RemoveLExpression(SQLExpressionItem e)
        {
            for (var i = 0; i < Count; i++)
            {
                this[i].RemoveLExpression(e);
            }
        }

        public override void RestoreLExpression(SQLExpressionItem e)
        {
            for (var i = 0; i < Count; i++)
            {
                this[i].RestoreLExpression(e);
            }
        }

        /// <summary>
        /// Moves every item out of Source by repeatedly extracting index 0, so the original order
        /// is kept, the items are appended after the existing ones, and Source ends empty. With
        /// AddNot, each item is wrapped in a new Not. Extender is copied only when both sides have
        /// one.
        /// </summary>
        public void TakeItemsFrom(SQLExpressionLogicalCollection Source, bool AddNot)
        {
            if (Extender != null && Source.Extender != null)
                Extender.Assign(Source.Extender);

            while (Source.Count > 0)
            {
                if (AddNot)
                    Add(new SQLExpressionNot(SyntaxProvider, Source.Extract(0)));
                else
                    Add(Source.Extract(0));
            }
        }

        public override bool IsLogical()
        {
            return true;
        }

        /// <summary>
        /// Only the first item is searched. It is taken out, processed, and the returned node is
        /// inserted back at index 0, so a child that replaces itself keeps the first position. An
        /// empty list sets ei to null.
        /// </summary>
        public override SQLExpressionItem FindExpressionItem(out SQLExpressionItem ei)
        {
            if (Count > 0)
            {
                SQLExpressionItem item = Extract(0);
                item = item.FindExpressionItem(out ei);
                Insert(0, item);
            }
            else
            {
                ei = null;
            }
        
            return this;
        }
    }

    public class SQLExpressionAnd : SQLExpressionLogicalCollection
    {
        public SQLExpressionAnd(BaseSyntaxProvider sp) : base(sp)
        {
        }

        /// <summary>
        /// Joins the items as "a And b And c". An empty list writes nothing, and a single item is
        /// written without any keyword.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (Count > 0)
            {
                this[0].BuildSQL(Builder, Format);
            }

            for (var i = 1; i < Count; i++)
            {
                Builder.Space(1);
                Builder.WriteKeyword("And");
                Builder.Space(1);
                this[i].BuildSQL(Builder, Format);
            }
        }

        public override void BuildSQLCosmetic(SQLBuilder Builder, SQLBuilderSelectFormat SelectFormat, SQLBuilderConditionFormat Format, int Level)
        {
            // Children are built one Level deeper, so only the outermost chain sees Level 0.
            if (Count > 0)
            {
                this[0].BuildSQLCosmetic(Builder, SelectFormat, Format, Level + 1);
            }

            for (var i = 1; i < Count; i++)
            {
                Builder.Space(1);
                Builder.WriteKeyword("And");
                // Example: with TopmostLogical, a top-level And at Level 0 breaks the line after
                // each And, while an And nested at Level 1 uses a space instead.
                if ((Format.NewLineAfter == SQLBuilderConditionFormatNL.AllLogical) || (Format.NewLineAfter == SQLBuilderConditionFormatNL.TopmostLogical && Level == 0))
                {
                    Builder.NewLine();
                }
                else
                {
                    Builder.Space(1);
                }
                this[i].BuildSQLCosmetic(Builder, SelectFormat, Format, Level + 1);
            }
        }
    }

    public class SQLExpressionOr : SQLExpressionLogicalCollection
    {
        public SQLExpressionOr(BaseSyntaxProvider sp) : base(sp)
        { }

        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (Count > 0)
            {
                this[0].BuildSQL(Builder, Format);
            }

            for (var i = 1; i < Count; i++)
            {
                Builder.Space(0);
                Builder.WriteKeyword("Or");
                Builder.Space(0);
                this[i].BuildSQL(Builder, Format);
            }
        }

        public override void BuildSQLCosmetic(SQLBuilder Builder, SQLBuilderSelectFormat SelectFormat, SQLBuilderConditionFormat Format, int Level)
        {
            if (Count > 0)
            {
                this[0].BuildSQLCosmetic(Builder, SelectFormat, Format, Level + 1);
            }

            for (var i = 1; i < Count; i++)
            {
                Builder.Space(1);
                Builder.WriteKeyword("Or");
                // Or breaks lines for AllLogical, or at Level 0 for either TopmostOr or
                // TopmostLogical. And does not respond to TopmostOr.
                if ((Format.NewLineAfter == SQLBuilderConditionFormatNL.AllLogical) ||
                    (new[] { SQLBuilderConditionFormatNL.TopmostOr,
                             SQLBuilderConditionFormatNL.TopmostLogical }.Contains(Format.NewLineAfter)
                        && Level == 0))
                {
                    Builder.NewLine();
                }
                else
                {
                    Builder.Space(1);
                }
                this[i].BuildSQLCosmetic(Builder, SelectFormat, Format, Level + 1);
            }
        }
    }
}
