/*
 * Identifies designer commands and component options by fixed numeric codes, grouped in ranges.
 * Edit commands sit in the 20s, order, layout and table commands start at 30, band and component
 * flags start at 51, text options start at 100, and clearing content is 201.
 */
namespace Stimulsoft.Report.SLDesign
{
    public enum StiCTServicePosition 
    {
        #region Enums
        DesignComponent= 0,
        /// <summary>
        /// The codes are not contiguous: 44, 54 and 65 to 99 have no name, so casting an arbitrary
        /// int can give an unnamed value.
        /// </summary>
        ObjectCut= 21,
        ObjectCopy= 22,
        ObjectPaste= 23,
        ObjectDelete= 24,
        ObjectSelectAll= 25,
        Order= 30,
        Align= 31,
        Size= 32,
        Template= 33,
        Table= 34,
        JoinCell= 35,
        InsertColumnToLeft= 36,
        InsertColumnToRight= 37,
        InsertRowAbove= 38,
        InsertRowBelow= 39,
        DeleteColumn= 40,
        DeleteRow= 41,
        SelectColumn= 42,
        SelectRow= 43,
        Clone = 45,
        PrintIfDetailEmpty= 51,
        PrintIfEmpty= 52,
        PrintOnAllPages= 53,
        StartNewPage= 55,
        KeepHeaderTogether= 56,
        KeepGroupTogether = 57,
        KeepFooterTogether = 58,
        KeepChildTogether = 59,
        CanGrow = 60,
        CanShrink = 61,
        CanBreak = 62,
        GrowToHeight = 63,
        AutoWidth = 64,
        TextFormat= 100,
        Properties = 101,
        WordWrap= 102,
        OnlyText = 103,
        Shift = 104,
        WYSIWYG = 105,
        HideZeros = 106,
        MergeDuplicates = 107,
        Editable = 108,
        ClearContent= 201
        #endregion
    }
}
