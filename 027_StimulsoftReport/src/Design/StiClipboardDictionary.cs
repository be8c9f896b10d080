#region Using

using Stimulsoft.Report.Dictionary;

#endregion Using

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Names the items that the dictionary panel adds beside others (a new or pasted column of a
    /// business object): the given name if no column holds it yet, else the name with the first free number.
    /// </summary>
    public static class StiClipboardDictionary
    {
        #region Methods
        public static string GetNewName(string name, StiDataColumnsCollection columns)
        {
            if (columns == null || !columns.Contains(name))
                return name;

            var index = 1;
            while (columns.Contains(name + index))
                index++;

            return name + index;
        }
        #endregion
    }
}
