/*
 * Represents one entry of a sort list box as display text plus a sort rule, with PrevItem and
 * NextItem found by looking the item up in its owning List on every call, so both stay null until
 * List is set.
 */
using System;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Design.Controls;

#region StiDataSortItem
public sealed class StiDataSortItem : ICloneable
{
    #region Methods
    public object Clone()
	{
		return this.MemberwiseClone();
    }
    #endregion

    #region Properties
    public string Text { get; set; }

    public StiDataSortRule Sort { get; set; }

    public StiDataSortItem PrevItem
    {
        get
        {
            if (this.List == null) return null;
            int index = this.List.Items.IndexOf(this);
            // IndexOf gives -1 when the item is not in Items and 0 when it is first; both mean no
            // previous item.
            if (index < 1) return null;
            // The as cast gives null if the neighbour is not a StiDataSortItem.
            return this.List.Items[index - 1] as StiDataSortItem;
        }
    }

    public StiDataSortItem NextItem
    {
        get
        {
            if (this.List == null) return null;
            int index = this.List.Items.IndexOf(this);
            // With three items, index 2 is the last, so 2 >= 3 - 1 and the result is null.
            if (index < 0 || index >= this.List.Items.Count - 1) return null;
            return this.List.Items[index + 1] as StiDataSortItem;
        }
    }

    public StiDataSortListBox List { get; set; }
    #endregion

    #region Override Methods
    public override string ToString()
    {
        return this.Text;
    }
    #endregion

    #region Constructors
    public StiDataSortItem() : this("")
    {

    }

    public StiDataSortItem(string text) : this(text, null)
    {

    }

    public StiDataSortItem(string text, StiDataSortRule sort)
    {
        this.Sort = sort;
        this.Text = text;
    }
    #endregion
}
#endregion
