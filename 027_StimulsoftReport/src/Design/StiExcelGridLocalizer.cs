/*
 * Sets the grid's localizable texts: the image file filter and the captions of the image and row
 * menu items, taken from the localization under several categories.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design
{
    public static class StiExcelGridLocalizer
    {
        public static void Localize(StiExcelGrid grid)
        {
            grid.LocalizationOfFileImageFilter = StiFileDialogHelper.GetImageFilter();
            // Any "..." in the Load Image caption is removed before it is used as the grid's menu
            // text.
            grid.LocalizationOfItemLoadImage = Loc.Get("FormDesigner", "LoadImage").Replace("...", "");
            grid.LocalizationOfItemRemoveImage = Loc.Get("Buttons", "Remove");
            grid.LocalizationOfItemInsertRowAbove = Loc.Get("MainMenu", "menuInsertRowAbove");
            grid.LocalizationOfItemInsertRowBelow = Loc.Get("MainMenu", "menuInsertRowBelow");
            grid.LocalizationOfItemMoveRowUp = Loc.Get("QueryBuilder", "MoveUp");
            grid.LocalizationOfItemMoveRowDown = Loc.Get("QueryBuilder", "MoveDown");
            grid.LocalizationOfItemDeleteRow = Loc.Get("Buttons", "Delete");
        }
    }
}
