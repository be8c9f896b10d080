/*
 * Holds two enums. StiCTServiceID lists seven service groups with implicit values, while
 * StiCTServicePosition assigns explicit numbers in bands marked by the cell comments. The position
 * values have gaps, for example 1–20, 26–29, 33, 44, 46–50 and 54, so stepping through consecutive
 * integers reaches undefined values.
 */
namespace ObtaFen {
    /// <summary>
    /// Members take the implicit values 0 through 6 in declaration order, so reordering them
    /// changes their numbers.
    /// </summary>
    public enum StiCTServiceID
    {
        Page,
        Layout,
        Tools,
        Design,
        Object,
        SelectAll,
        Properties
    }

    public enum StiCTServicePosition
    {
        #region enum CtServiceItdPosition
        //Cell design component
        DesignComponent = 0,

        //Cell Service
        ObjectCut = 21,
        ObjectCopy = 22,
        ObjectPaste = 23,
        ObjectDelete = 24,
        ObjectSelectAll = 25,

        //Cell layout
        Order = 30,
        Align = 31,
        Size = 32,

        //Cell table
        Table = 34,
        JoinCell = 35,
        InsertColumnToLeft = 36,
        InsertColumnToRight = 37,
        InsertRowAbove = 38,
        InsertRowBelow = 39,
        DeleteColumn = 40,
        DeleteRow = 41,
        SelectColumn = 42,
        SelectRow = 43,

        //Cell groups
        Clone = 45,
        PrintIfDetailEmpty = 51,
        PrintIfEmpty = 52,
        PrintOnAllPages = 53,
        StartNewPage = 55,
        KeepHeaderTogether = 56,
        KeepGroupTogether = 57,
        KeepFooterTogether = 58,
        KeepChildTogether = 59,
        CanGrow = 60,
        CanShrink = 61,
        CanBreak = 62,
        GrowToHeight = 63,
        AutoWidth = 64,

        //Cell text
        TextFormat = 100,
        Properties = 101,
        WordWrap = 102,
        OnlyText = 103,
        Shift = 104,
        WYSIWYG = 105,
        HideZeros = 106,
        MergeDuplicates = 107,
        Editable = 108,

        /// <summary>
        /// ClearContent stands apart at 201, far above the text band that ends at 108.
        /// </summary>
        ClearContent = 201
        #endregion
    }
}
