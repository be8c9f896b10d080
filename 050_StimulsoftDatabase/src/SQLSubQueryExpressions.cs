/*
 * An ordered list of sub-query expressions that renders as a chain joined by set operators. Each
 * item after the first writes its own operator through BuildUnionOperator. Nested lists are
 * wrapped in parentheses. Reads go through the virtual GetItem and GetCount, so a subclass can
 * replace what the list appears to contain without touching fExpressions. Assign replaces the
 * contents with deep clones, and GetMyChildren reports the items to the recursive tree passes.
 */
using System;
using System.Collections;

namespace Stimulsoft.Database
{

    #region SQLSubQueryExpressions类

	public class SQLSubQueryExpressions : SQLSubQueryExpression {

		/// <summary>
		/// Untyped storage. Add accepts only SQLSubQueryExpression, and GetItem casts back to it.
		/// </summary>
		private ArrayList fExpressions;

		public SQLSubQueryExpressions(BaseSyntaxProvider sp) : base(sp) {
            fExpressions = new ArrayList();
        }

        protected virtual SQLSubQueryExpression GetItem(int i) {
            return (SQLSubQueryExpression)fExpressions[i];
        }

        protected virtual int GetCount() {
            return fExpressions.Count;
        }

        public override void Assign(object Source) {
            base.Assign(Source);
            if (Source is SQLSubQueryExpressions) {
                // Clearing first makes Assign replace rather than append. Cloning each item means
                // the source and the target share no nodes.
                Clear();
                for (int i = 0; i < ((SQLSubQueryExpressions)Source).Count; i++)
                    Add((SQLSubQueryExpression)((SQLSubQueryExpressions)Source)[i].Clone());
            }
        }

        public override void GetMyChildren(ArrayList l) {
            // The items follow the base children in list order.
            base.GetMyChildren(l);
            for (int i = 0; i < Count; i++)
                l.Add(this[i]);
        }

        /// <summary>
        /// Only nested lists get parentheses, so a grouping such as (A union B) union C survives
        /// when it is written back out.
        /// </summary>
        private void BuildItemSQL(ref SQLBuilder Builder, ref SQLBuilderSelectFormat Format, SQLSubQueryExpression AItem) {
            if (AItem is SQLSubQueryExpressions)
                Builder.WriteSymbol("(");

            AItem.BuildSQL(Builder, Format);

            if (AItem is SQLSubQueryExpressions)
                Builder.WriteSymbol(")");
        }

        /// <summary>
        /// For items A, B and C this writes A, then B's operator and B, then C's operator and C.
        /// The first item's operator is never written, and an empty list writes nothing.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format) {
            if (Count > 0)
                BuildItemSQL(ref Builder, ref Format, this[0]);

            for (int i = 1; i < Count; i++) {
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
                this[i].BuildUnionOperator(Builder, Format);
                Builder.NewLineOrSpace(Format.MainPartsFromNewLine, 1);
                BuildItemSQL(ref Builder, ref Format, this[i]);
            }
        }

        public int Count {
            get { 
                return GetCount();
            }
        }

        public virtual int Add(SQLSubQueryExpression ASubExpression) {
            return fExpressions.Add(ASubExpression);
        }

        /// <summary>
        /// Returns the removed index, or -1 when the item is absent and nothing changes.
        /// </summary>
        public virtual int Remove(AstNode AItem) {
            int i = fExpressions.IndexOf(AItem);
            if (i != -1)
                fExpressions.RemoveAt(i);

            return i;
        }

        public virtual void Delete(int Index) {
            fExpressions.RemoveAt(Index);
        }

        public virtual SQLSubQueryExpression Extract(SQLSubQueryExpression AItem) {
            // For an item not in the list, IndexOf gives -1 and the indexer throws before anything
            // is removed.
            SQLSubQueryExpression r = (SQLSubQueryExpression) fExpressions[fExpressions.IndexOf(AItem)];
            fExpressions.Remove(AItem);
            return r;
        }

        public virtual SQLSubQueryExpression Extract(int i) {
            SQLSubQueryExpression r = (SQLSubQueryExpression) fExpressions[i];
            fExpressions.RemoveAt(i);
            return r;            
        }

        public virtual void Clear() {
            fExpressions.Clear();
        }

        public SQLSubQueryExpression this[int index] { 
            get {
                return GetItem(index); 
            }
        }
    }

    #endregion

}
