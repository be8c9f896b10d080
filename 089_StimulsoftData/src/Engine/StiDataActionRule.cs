using System.ComponentModel;
using Stimulsoft.Data.Design;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// A data transformation action applied to the column of the meter whose key is Key.
    /// </summary>
    [TypeConverter(typeof(StiDataActionConverter))]
    public class StiDataActionRule
    {
        #region Properties
        public string Key { get; set; }

        public StiDataActionType Type { get; set; }
        #endregion
    }
}
