/*
 * Holds one named entry of a meter list box and a back-reference to the list that owns it, which
 * it uses to find its neighbours. StiMeterListBox.AddItem sets that owner. ToString returns Text,
 * and that is what the list draws.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Stimulsoft.Report.Design.Controls;

[ToolboxItem(false)]
public sealed class StiMeterItem : ICloneable
{
    #region ICloneable.Clone
    public object Clone()
    {
        return this.MemberwiseClone();
    }
    #endregion

    #region Properties
    public string Text { get; set; }
    #endregion

    #region Methods
    public StiMeterItem PrevItem
    {
        get
        {
            if (List == null)
                return null;

            var index = List.Items.IndexOf(this);
            // Returns null for the first item (index 0) and for an item not in the list (index
            // -1).
            return index < 1 ? null : List.Items[index - 1] as StiMeterItem;
        }
    }

    public StiMeterItem NextItem
    {
        get
        {
            if (List == null)
                return null;

            var index = List.Items.IndexOf(this);
            // With three items, index 2 gives 2 >= 2 and so null, while index 1 gives the item at
            // index 2.
            return index < 0 || index >= List.Items.Count - 1 ? null : List.Items[index + 1] as StiMeterItem;
        }
    }

    public StiMeterListBox List { get; set; }

    public override string ToString()
    {
        return Text;
    }
    #endregion

    #region Constructors
    public StiMeterItem(string text)
    {
        this.Text = text;
    }
    #endregion
}
