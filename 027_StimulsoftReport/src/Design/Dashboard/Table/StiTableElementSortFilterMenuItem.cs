/*
 * Describes one distinct value in a dashboard table's sort/filter menu. The value is wrapped with
 * its column type and rendered two ways. DisplayString gives the short, localized label shown in
 * the menu and returned by ToString. FilterString gives the culture-independent text used to build
 * a filter. Null and DBNull map to a localized "Nulls" label for display and to null for
 * filtering; whitespace-only values map to "Blanks" and to an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Dashboard.Table
{
    public class StiTableElementSortFilterMenuItem
    {
        #region Properties
        public object Item { get; set; }
        public Type Type { get; set; }
        public ToolStripMenuItem MenuItem { get; set; }
        /// <summary>
        /// Checks run in order, and the first match wins. Other values keep only their first line
        /// and at most 100 characters, and get "..." when cut. For example, a 150-character
        /// single-line string becomes its first 100 characters plus "...", 103 in all, and "a" +
        /// NewLine + "b" becomes "a...".
        /// </summary>
        public string DisplayString
        {
            get
            {
                if (Item == DBNull.Value || Item == null)
                    return Stimulsoft.Base.Localization.Loc.Get("Dashboard", "Nulls");

                if (string.IsNullOrWhiteSpace(Item.ToString()))
                    return Stimulsoft.Base.Localization.Loc.Get("Dashboard", "Blanks");

                if (Type.IsEnum && Enum.IsDefined(Type, Item))
                    return Enum.GetName(Type, Item);

                if (Item is DateTime)
                    return ((DateTime)Item).ToShortDateString();

                var isConceal = false;
                var item = Item.ToString();
                var index = item.IndexOf(Environment.NewLine);
                if (index != -1)
                {
                    item = item.Substring(0, index);
                    isConceal = true;
                }

                // Runs after the newline cut, so a long first line is shortened again.
                if (item.Length > 100)
                {
                    item = item.Substring(0, 100);
                    isConceal = true;
                }

                if (isConceal)
                    item += "...";

                return item;
            }
        }
        /// <summary>
        /// Numbers have commas replaced by dots, so a value whose text is "1,5" gives "1.5". Dates
        /// are written as invariant two-digit month/day/four-digit year. Enum names are checked
        /// before the numeric test.
        /// </summary>
        public string FilterString
        {
            get
            {
                // Unlike DisplayString, a null Type also yields null here.
                if (Item == DBNull.Value || Item == null || Type == null)
                    return null;

                if (string.IsNullOrWhiteSpace(Item.ToString()))
                    return string.Empty;

                if (Type.IsEnum && Enum.IsDefined(Type, Item))
                    return Enum.GetName(Type, Item);

                if (Base.Helpers.TypeExt.IsNumericType(Type))
                    return Item.ToString().Replace(",", ".");

                if (Item is DateTime)
                    return ((DateTime)Item).ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture);

                return Item.ToString();
            }
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            return DisplayString;
        }

        public StiTableElementSortFilterMenuItem()
        { 
        }

        public StiTableElementSortFilterMenuItem(object item, Type type) : this()
        {
            this.Item = item;
            this.Type = type;
        }
        #endregion
    }
}
