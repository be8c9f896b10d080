using System.ComponentModel;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Size settings of a table column: a fixed width and its bounds (zero means not set) and word wrap.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StiTableColumnSize
    {
        #region Properties
        [DefaultValue(0)]
        public int Width { get; set; }

        [DefaultValue(0)]
        public int MinWidth { get; set; }

        [DefaultValue(0)]
        public int MaxWidth { get; set; }

        [DefaultValue(false)]
        public bool WordWrap { get; set; }

        [Browsable(false)]
        public bool IsDefault => Width == 0 && MinWidth == 0 && MaxWidth == 0 && !WordWrap;
        #endregion
    }
}
