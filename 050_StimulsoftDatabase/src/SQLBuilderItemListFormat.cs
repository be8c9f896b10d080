using System.ComponentModel;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Describes how to format a list of items (the select list, group by and order by).
    /// </summary>
    public class SQLBuilderItemListFormat : UpdatablePersistent
    {
        private bool fNewLineAfterItem;

        [DefaultValue(false)]
        public bool NewLineAfterItem
        {
            get
            {
                return fNewLineAfterItem;
            }
            set
            {
                if (fNewLineAfterItem != value)
                {
                    fNewLineAfterItem = value;
                    NotifyUpdated();
                }
            }
        }

        public override void Assign(object Source)
        {
            if (Source is SQLBuilderItemListFormat)
                NewLineAfterItem = ((SQLBuilderItemListFormat)Source).NewLineAfterItem;
            else
                base.Assign(Source);
        }

        public SQLBuilderItemListFormat(UpdatablePersistent AParent)
            : base(AParent)
        {
        }
    }
}
