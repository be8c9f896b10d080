using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Controls
{
    /// <summary>
    /// An item of the element editors' meter lists: one meter of the element (a column, a measure, a key)
    /// with its label and picture, and the list that holds it.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class StiMeterItem : ICloneable
    {
        #region ICloneable
        /// <summary>
        /// The copy keeps the same meter and list until the list that takes it sets its own.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region Properties
        public string Text { get; set; }

        public StiMeter Meter { get; set; }

        public StiMeterItemImage? Image { get; set; }

        public ListBox List { get; set; }

        public StiMeterItem PrevItem
        {
            get
            {
                var index = List == null ? -1 : List.Items.IndexOf(this);
                return index < 1 ? null : List.Items[index - 1] as StiMeterItem;
            }
        }

        public StiMeterItem NextItem
        {
            get
            {
                var index = List == null ? -1 : List.Items.IndexOf(this);
                return index < 0 || index >= List.Items.Count - 1 ? null : List.Items[index + 1] as StiMeterItem;
            }
        }
        #endregion

        public override string ToString()
        {
            return Text;
        }

        public StiMeterItem(string text, StiMeter meter, StiMeterItemImage? image)
        {
            Text = text;
            Meter = meter;
            Image = image;
        }
    }
}
