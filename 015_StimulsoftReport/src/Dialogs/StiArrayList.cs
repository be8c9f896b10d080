using System.Collections;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// The items of a list or combo box of the dialogs of another version: a list of objects, which the property grids
    /// of the designers edit as lines of text.
    /// </summary>
    public class StiArrayList : ArrayList
    {
        public void AddCore(object value)
        {
            base.Add(value);
        }

        public void AddRangeCore(ICollection values)
        {
            base.AddRange(values);
        }

        public void ClearCore()
        {
            base.Clear();
        }

        public StiArrayList()
        {
        }

        public StiArrayList(ICollection items) : base(items)
        {
        }
    }
}
