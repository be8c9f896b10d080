/*
 * Copies localized strings onto an Excel-style grid's image and row menu items, taking the texts
 * from several localization sections and the image filter from the file dialog helper.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design.Helpers
{
    public static class StiExcelGridLocalizer
    {
        public static void Localize(Stimulsoft.Controls.StiExcelGrid grid)
        {
            grid.LocalizationOfFileImageFilter = StiFileDialogHelper.GetImageFilter();
            // Every "..." is removed from the load image text before it is used as the item
            // caption.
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
