#region Using directives


#endregion

namespace Stimulsoft.Report.Win.RequestFromUser
{
    /// <summary>
    /// Describes types of list.
    /// </summary>
    public enum StiListType
    {
        /// <summary>
        /// The numeric values are explicit, so reordering members does not change stored values.
        /// </summary>
        DateTimeList = 0,
        TimeSpanList = 1,
        CharList = 2,
        ByteList = 3,
        FloatList = 4,
        DoubleList = 5,
        DecimalList = 6,
        GuidList = 7,
        StringList = 8,
        ShortList = 9,
        IntList = 10,
        LongList = 11,
        BoolList = 12
    }

    /// <summary>
    /// Describes a method that will handle the events arising in connection with RequestFromInfoValueEvent .
    /// </summary>
    public delegate void StiRequestFromUserInfoValueEventHandlers(object sender, StiRequestFromUserInfoValueEventArgs e);
}
