namespace Stimulsoft.Report.Win.Parameters
{
    /// <summary>
    /// The types of the list variables that the list input of the parameters panel edits.
    /// </summary>
    public enum StiListType
    {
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
        BoolList = 12,
        DateList = DateTimeList
    }
}
