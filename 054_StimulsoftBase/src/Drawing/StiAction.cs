namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the action performed with an object.
    /// </summary>
    public enum StiAction
    {
        /// <summary>
        /// No action.
        /// </summary>
        None = 0,

        /// <summary>
        /// Moving.
        /// </summary>
        Move = 1,

        /// <summary>
        /// Selection.
        /// </summary>
        Select = 2,

        /// <summary>
        /// Resizing by the left side.
        /// </summary>
        SizeLeft = 3,

        /// <summary>
        /// Resizing by the right side.
        /// </summary>
        SizeRight = 4,

        /// <summary>
        /// Resizing by the top side.
        /// </summary>
        SizeTop = 5,

        /// <summary>
        /// Resizing by the bottom side.
        /// </summary>
        SizeBottom = 6,

        /// <summary>
        /// Resizing by the left top corner.
        /// </summary>
        SizeLeftTop = 7,

        /// <summary>
        /// Resizing by the left bottom corner.
        /// </summary>
        SizeLeftBottom = 8,

        /// <summary>
        /// Resizing by the right top corner.
        /// </summary>
        SizeRightTop = 9,

        /// <summary>
        /// Resizing by the right bottom corner.
        /// </summary>
        SizeRightBottom = 10,

        /// <summary>
        /// Resizing of columns.
        /// </summary>
        ResizeColumns = 11,

        /// <summary>
        /// Resizing of rows.
        /// </summary>
        ResizeRows = 12,

        /// <summary>
        /// Selection of a column.
        /// </summary>
        SelectColumn = 13,

        /// <summary>
        /// Selection of a row.
        /// </summary>
        SelectRow = 14,

        MoveResize = 15,

        CreateRectangle = 16,

        /// <summary>
        /// A click on the square which grows a band.
        /// </summary>
        ClickOnGrowBandSquare = 17,

        /// <summary>
        /// A click on the square which grows a cross band.
        /// </summary>
        ClickOnGrowCrossBandSquare = 18,

        /// <summary>
        /// A click on the square of a page footer band docked to the bottom of the page.
        /// </summary>
        ClickOnPageFooterBandSquare = 19,

        /// <summary>
        /// The V2 designer's actions: moving the selection, changing it, resizing by a side or a corner,
        /// changing the height of a table row or the width of a table column. The resize actions are the
        /// size actions under the names of the V2 select tool (the designers answer the size actions).
        /// </summary>
        MoveSelection = 20,
        ChangeSelection = 21,
        ResizeLeft = SizeLeft,
        ResizeRight = SizeRight,
        ResizeTop = SizeTop,
        ResizeBottom = SizeBottom,
        ResizeTopLeft = SizeLeftTop,
        ResizeTopRight = SizeRightTop,
        ResizeBottomLeft = SizeLeftBottom,
        ResizeBottomRight = SizeRightBottom,
        ChangeRowHeight = 30,
        ChangeColumnWidth = 31,
    }
}
