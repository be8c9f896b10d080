/*
 * A syntax-tree node holding an ordered list of child nodes. It has helpers that append or insert
 * token nodes with an optional spacing node in front, and several ways of writing the list out as
 * SQL. The items are reported as children after the fields from GetASTFields, so traversal,
 * provider propagation and statistics all reach them. Assign deep-clones every item, and subquery
 * items can be swapped in place for proxy nodes.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Base class for nodes which contains lists.
    /// </summary>
    public class AstNodeWithList : AstNode
    {
        /// <summary>
        /// Items are not part of GetASTFields, so copying and child reporting for them are handled
        /// by the overrides below.
        /// </summary>
        internal readonly List<AstNode> Items;

        public int Count
        {
            get
            {
                return GetCount();
            }

            set
            {
                SetCount(value);
            }
        }

        public AstNode this[int index]
        {
            get
            {
                return Items[index];
            }
            set
            {
                Items[index] = value;
            }
        }

        public AstNodeWithList(BaseSyntaxProvider sp) : base(sp)
        {
            Items = new List<AstNode>();
        }

        private int GetCount()
        {
            return Items.Count;
        }

        /// <summary>
        /// Shrinking removes items from the end, and growing appends bare AstNode placeholders. For
        /// example, with five items, Value 2 removes items 2 to 4 and Value 7 appends two
        /// placeholders. Exceptions, such as the one RemoveRange raises for a negative Value, are
        /// shown in a message box instead of propagating.
        /// </summary>
        private void SetCount(int Value)
        {
            try
            {
                if (Value < Items.Count)
                    Items.RemoveRange(Value, Count - Value);
                else if (Value > Items.Count)
                {
                    for (int i = 0, n = Value - Count; i < n; ++i)
                        Items.Add(new AstNode(SyntaxProvider));
                }
            }
            catch (Exception e)
            {
               System.Windows.Forms.MessageBox.Show("AstNodeWithList.SetCount() exception.\n" + e.Message);
            }
        }

        #region Methods
        /// <summary>
        /// The base Assign handles the extender and the other fields. Then the current items are
        /// discarded and each source item is cloned, so the two lists share no nodes.
        /// </summary>
        public override void Assign(object Source)
        {
            base.Assign(Source);
            if (Source is AstNodeWithList)
            {
                Clear();
                for (int i = 0; i < ((AstNodeWithList)Source).Count; i++)
                {
                    Add((AstNode)((AstNodeWithList)Source)[i].Clone());
                }
            }
        }

        /// <summary>
        /// Field children come first, then every list item in order.
        /// </summary>
        public override void GetMyChildren(System.Collections.ArrayList AList)
        {
            base.GetMyChildren(AList);
            for (int i = 0; i < Count; ++i)
                AList.Add(Items[i]);
        }

        /// <summary>
        /// Extract followed by Insert at the same index keeps the item order and the count
        /// unchanged during the loop.
        /// </summary>
        public override void MoveSubQueryInProxy(object AParam, Type AClass)
        {
            base.MoveSubQueryInProxy(AParam, AClass);
            
            for (int i = 0; i < Count; ++i)
            {
                AstNode n = (AstNode)Items[i];
                if ((n != null) && (n is SQLSubSelectStatement))
                {
                    Extract(i);
                    Insert(i, (AstNode)Activator.CreateInstance(AClass, SyntaxProvider, AParam, (SQLSubSelectStatement)n));
                }
            }
        }

        /// <summary>
        /// Returns the index of the new item, which is the last one.
        /// </summary>
        public int Add(AstNode AItem)
        {
            Items.Add(AItem);
            return Items.Count - 1;
        }

        /// <summary>
        /// Returns the former index of the item, or -1 if it was not in the list.
        /// </summary>
        public int Remove(AstNode AItem)
        {
            int idx = Items.IndexOf(AItem);
            if (idx != -1) Items.RemoveAt(idx);
            return idx;
        }

        public void Delete(int Index)
        {
            Items.RemoveAt(Index);
        }

        /// <summary>
        /// The item must be in the list; otherwise IndexOf gives -1 and the indexer throws.
        /// </summary>
        public AstNode Extract(AstNode AItem)
        {
            AstNode res = Items[Items.IndexOf(AItem)];
            Items.Remove(AItem);
            return res;
        }

        public AstNode Extract(int i)
        {
            AstNode res = Items[i];
            Items.RemoveAt(i);
            return res;
        }

        public void Clear()
        {
            Items.Clear();
        }

        public void Insert(int Index, AstNode AObject)
        {
            Items.Insert(Index, AObject);
        }

        /// <summary>
        /// Default rendering: a comma symbol and a Space(3) call go between items, with nothing
        /// after the last item, so three items get two separators.
        /// </summary>
        public override void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            for (int i = 0; i < Count; i++)
            {
                Items[i].BuildSQL(Builder, Format);
                if (i < Count - 1)
                {
                    Builder.WriteSymbol(",");
                    Builder.Space(3);
                }
            }
        }

        /// <summary>
        /// Same as BuildSQLDirect, except that after each comma the list format chooses between a
        /// new line and a space.
        /// </summary>
        public void BuildSQLList(SQLBuilder Builder, SQLBuilderSelectFormat Format, SQLBuilderItemListFormat ListFormat)
        {
            for (int i = 0; i < Count; i++)
            {
                Items[i].BuildSQL(Builder, Format);

                if (i < Count - 1)
                {
                    Builder.WriteSymbol(",");
                    Builder.NewLineOrSpace(ListFormat.NewLineAfterItem, 1);
                }
            }
        }

        public void BuildPlainList(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            for (int i = 0; i < Count; i++)
                Items[i].BuildSQL(Builder, Format);
        }

        /// <summary>
        /// A separator that is itself a list is written item by item without commas, since its
        /// default rendering would put commas between its tokens. With a null separator the items
        /// are written back to back.
        /// </summary>
        public void BuildList(SQLBuilder Builder, SQLBuilderSelectFormat Format, AstNode ASeparator)
        {
            for (int i = 0; i < Count; i++)
            {
                Items[i].BuildSQL(Builder, Format);
                if ((ASeparator != null) && (i < Count - 1))
                {
                    if (ASeparator is AstNodeWithList)
                        ((AstNodeWithList)ASeparator).BuildPlainList(Builder, Format);
                    else
                        ASeparator.BuildSQL(Builder, Format);
                }
            }
        }

        public void AddSpace(int ANewLineIndex)
        {
            Add(new AstNodeSpace(SyntaxProvider, ANewLineIndex));
        }

        /// <summary>
        /// The spacing node goes before the added node; ANewLineIndex is used only when SpaceBefore
        /// is true.
        /// </summary>
        public void AddNode(AstNode ANode, bool SpaceBefore, int ANewLineIndex)
        {
            if (SpaceBefore)
                AddSpace(ANewLineIndex);
            Add(ANode);
        }

        public void AddKeyword(string AKeyword, bool SpaceBefore = false, int ANewLineIndex = 0)
        {
            if (SpaceBefore)
                AddSpace(ANewLineIndex);
            Add(new AstTokenKeyword(SyntaxProvider, AKeyword));
        }

        public void AddIdentifier(string AIdentifier, bool SpaceBefore = false, int ANewLineIndex = 0)
        {
            if (SpaceBefore)
                AddSpace(ANewLineIndex);
            Add(new AstTokenIdentifier(SyntaxProvider, AIdentifier));
        }

        public void AddSymbol(string ASymbol, bool SpaceBefore = false, int ANewLineIndex = 0)
        {
            if (SpaceBefore)
                AddSpace(ANewLineIndex);
            Add(new AstTokenSymbol(SyntaxProvider, ASymbol));
        }

        public void AddNumber(string ANumber, bool SpaceBefore, int ANewLineIndex)
        {
            if (SpaceBefore)
                AddSpace(ANewLineIndex);
            Add(new AstTokenNumber(SyntaxProvider, ANumber));
        }

        public void AddString(string AString, bool SpaceBefore, int ANewLineIndex)
        {
            if (SpaceBefore)
                AddSpace(ANewLineIndex);
            Add(new AstTokenString(SyntaxProvider, AString));
        }

        public void InsertSpace(int AIndex, int ANewLineIndex)
        {
            Insert(AIndex, new AstNodeSpace(SyntaxProvider, ANewLineIndex));
        }

        /// <summary>
        /// The node is inserted first and the space at the same index afterwards, which pushes the
        /// node one place right and leaves the space in front of it. For example, InsertKeyword(2,
        /// ...) with SpaceBefore puts the space at index 2 and the keyword at index 3.
        /// </summary>
        public void InsertNode(int AIndex, AstNode ANode, bool SpaceBefore, int ANewLineIndex)
        {
            Insert(AIndex, ANode);
            if (SpaceBefore)
                InsertSpace(AIndex, ANewLineIndex);
        }

        public void InsertKeyword(int AIndex, string AKeyword, bool SpaceBefore = false, int ANewLineIndex = 0)
        {
            Insert(AIndex, new AstTokenKeyword(SyntaxProvider, AKeyword));
            if (SpaceBefore)
                InsertSpace(AIndex, ANewLineIndex);
        }

        public void InsertIdentifier(int AIndex, string AIdentifier, bool SpaceBefore = false, int ANewLineIndex = 0)
        {
            Insert(AIndex, new AstTokenIdentifier(SyntaxProvider, AIdentifier));
            if (SpaceBefore)
                InsertSpace(AIndex, ANewLineIndex);
        }

        public void InsertSymbol(int AIndex, string ASymbol, bool SpaceBefore, int ANewLineIndex)
        {
            Insert(AIndex, new AstTokenSymbol(SyntaxProvider, ASymbol));
            if (SpaceBefore)
                InsertSpace(AIndex, ANewLineIndex);
        }

        public void InsertNumber(int AIndex, string ANumber, bool SpaceBefore, int ANewLineIndex)
        {
            Insert(AIndex, new AstTokenNumber(SyntaxProvider, ANumber));
            if (SpaceBefore)
                InsertSpace(AIndex, ANewLineIndex);
        }

        public void InsertString(int AIndex, string AString, bool SpaceBefore, int ANewLineIndex)
        {
            Insert(AIndex, new AstTokenString(SyntaxProvider, AString));
            if (SpaceBefore)
                InsertSpace(AIndex, ANewLineIndex);
        }

        public void AddNewLine()
        {
            Add(new AstNodeNewLine(SyntaxProvider));
        }
        #endregion
    }
}
