using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Chart.Design
{
    /// <summary>
    /// An item of the chart editor's data column lists: the meter of one data column with its picture.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class StiChartItem : ICloneable
    {
        #region ICloneable
        /// <summary>
        /// The copy keeps the same meter and list until the list that takes it sets its own.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region Properties
        public string Text { get; set; }

        public StiDataColumnMeter Meter { get; set; }

        public StiMeterItemImage? Image { get; set; }

        public ListBox List { get; set; }

        public StiChartItem PrevItem
        {
            get
            {
                if (this.List == null)
                    return null;

                int index = this.List.Items.IndexOf(this);
                if (index < 1)
                    return null;

                return this.List.Items[index - 1] as StiChartItem;
            }
        }

        public StiChartItem NextItem
        {
            get
            {
                if (this.List == null)
                    return null;

                int index = this.List.Items.IndexOf(this);
                if (index < 0 || index >= this.List.Items.Count - 1)
                    return null;

                return this.List.Items[index + 1] as StiChartItem;
            }
        }
        #endregion

        public override string ToString()
        {
            return this.Text;
        }

        public StiChartItem(string text, StiDataColumnMeter meter, StiMeterItemImage? image)
        {
            this.Text = text;
            this.Meter = meter;
            this.Image = image;
        }
    }
}
