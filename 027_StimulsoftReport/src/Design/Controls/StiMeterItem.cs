/*
 * Holds one display string for a meter list, plus a reference to its owning StiMeterListBox. The
 * neighbour properties find this item's own index in List.Items and step one place either way.
 * Clone is shallow, so a copy shares the same List reference.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public sealed class StiMeterItem : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        public string Text { get; set; }

        /// <summary>
        /// Gets the previous item in the list.
        /// </summary>
        public StiMeterItem PrevItem
        {
            get
            {
                if (this.List == null)
                    return null;
                // IndexOf returning -1 (not found) or 0 (first item) both give null.
                int selIndex = this.List.Items.IndexOf(this);
                if (selIndex < 1)
                    return null;
                return this.List.Items[selIndex - 1] as StiMeterItem;
            }
        }

        /// <summary>
        /// Gets the next item in the list.
        /// </summary>
        public StiMeterItem NextItem
        {
            get
            {
                if (this.List == null)
                    return null;
                int selIndex = this.List.Items.IndexOf(this);
                // Not found, or already the last item, gives null.
                if (selIndex == -1 || selIndex >= (this.List.Items.Count - 1))
                    return null;
                return this.List.Items[selIndex + 1] as StiMeterItem;
            }
        }

        public StiMeterListBox List { get; set; }

        public override string ToString()
        {
            // Returns null when Text is null.
            return this.Text;
        }

        public StiMeterItem(string text)
        {
            this.Text = text;
        }
    }

}
