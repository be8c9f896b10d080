/*
 * Image cell that paints no image content when its value is null or DBNull. The borders,
 * background and selection are still left to the base painting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls;

public class StiExcelImageCell : DataGridViewImageCell
{
    protected override void Paint(
        Graphics graphics,
        Rectangle clipBounds,
        Rectangle cellBounds,
        int rowIndex,
        DataGridViewElementStates elementState,
        object? value,
        object? formattedValue,
        string? errorText,
        DataGridViewCellStyle? cellStyle,
        DataGridViewAdvancedBorderStyle advancedBorderStyle,
        DataGridViewPaintParts paintParts)
    {
        if (value == null ||
            value == DBNull.Value)
        {
            // Each flag is removed only if present, because subtracting an unset enum flag would
            // corrupt the other bits of the mask.
            if (paintParts.HasFlag(DataGridViewPaintParts.ContentForeground))
                paintParts -= DataGridViewPaintParts.ContentForeground;

            if (paintParts.HasFlag(DataGridViewPaintParts.ContentBackground))
                paintParts -= DataGridViewPaintParts.ContentBackground;
        }

        base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState,
            value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
    }

    public StiExcelImageCell()
    {
        // Cells created from this template start as writable.
        ReadOnly = false;
    }
}
