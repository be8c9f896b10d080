/*
 * A data-filter list entry holding display text, an optional filter rule and an optional image. It
 * keeps a reference to its owning list box, which it uses to find the entries next to it by
 * position.
 */
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Chart.Design;
using System;

namespace Stimulsoft.Dashboard.Design.Controls
{
    public sealed class StiDataFilterItem : ICloneable
    {
        #region ICloneable

        public object Clone()
        {
            // The copy is shallow, so the clone shares the same Filter rule and List owner as the
            // original.
            return MemberwiseClone();
        }

        #endregion       
        
        public string Text { get; set; }

        public StiDataFilterRule Filter { get; set; }

        public StiDataFilterItemImage? Image { get; set; }

        public StiDataFilterItem PrevItem
        {
            get
            {
                if (List == null) return null;
                var index = List.Items.IndexOf(this);
                // IndexOf gives -1 for an entry that is not in the list, so both that case and the
                // first entry give null.
                if (index < 1) return null;
                return List.Items[index - 1] as StiDataFilterItem;
            }
        }

        public StiDataFilterItem NextItem
        {
            get
            {
                if (List == null) return null;
                var index = List.Items.IndexOf(this);
                // The last entry, and any entry that is not in the list, has no next item.
                if (index < 0 || index >= List.Items.Count - 1) return null;
                return List.Items[index + 1] as StiDataFilterItem;
            }
        }

        /// <summary>
        /// Set by the owner; while it is null, PrevItem and NextItem return null.
        /// </summary>
        public StiDataFilterListBox List { get; set; }

        public StiDataFilterItem()
            : this("")
        {
        }

        /// <summary>
        /// Passing null for the image explicitly stores null rather than None.
        /// </summary>
        public StiDataFilterItem(string text, StiDataFilterItemImage? image = StiDataFilterItemImage.None)
            : this(text, null, image)
        {
        }

        public StiDataFilterItem(string text, StiDataFilterRule filter, StiDataFilterItemImage? image = StiDataFilterItemImage.None)
        {
            this.Image = image;
            this.Filter = filter;
            this.Text = text;
        }


        #region Methods.Override

        public override string ToString()
        {
            return this.Text;
        }

        #endregion
    }
}
