/*
 * Wraps one column value from a table element, with its .NET type and a menu item, for a sort and
 * filter menu. DisplayString turns the value into short localized text for the menu, and ToString
 * returns the same text, while FilterString turns it into culture-independent text. For non-null,
 * non-blank values DisplayString expects Type to be set; FilterString returns null when Type is
 * null.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Viewer.Controls.Table.Menu
{
    public class StiTableElementSortFilterMenuItem
    {
        #region Properties

        public object Item { get; set; }

        public Type Type { get; set; }
        public ToolStripMenuItem MenuItem { get; set; }

        public string DisplayString
        {
            get
            {
                if (Item == DBNull.Value || Item == null)
                    return Loc.Get("Dashboard", "Nulls");

                // Whitespace-only values get the Blanks label, kept apart from the Nulls label
                // above.
                if (string.IsNullOrWhiteSpace(Item.ToString()))
                    return Loc.Get("Dashboard", "Blanks");

                if (Type.IsEnum && Enum.IsDefined(Type, Item))
                    return Enum.GetName(Type, Item);

                if (Item is DateTime)
                    return ((DateTime)Item).ToShortDateString();

                if (Item is DateOnly)
                    return ((DateOnly)Item).ToString("d");

                if (Item is TimeOnly)
                    return ((TimeOnly)Item).ToString("t");

                bool appended = false;
                string itemText = Item.ToString();
                // Only the first line is kept, so "abc" followed by a newline and "def" shows as
                // "abc...".
                int index = itemText.IndexOf(Environment.NewLine);
                if (index != -1)
                {
                    itemText = itemText.Substring(0, index);
                    appended = true;
                }
                // The text is cut to 100 characters, so with the marker it is at most 103.
                if (itemText.Length > 100)
                {
                    itemText = itemText.Substring(0, 100);
                    appended = true;
                }
                if (appended)
                    itemText += "...";

                return itemText;
            }
        }

        public string FilterString
        {
            get
            {
                // Null marks a missing value, while blank text gives an empty string, so the two
                // stay distinct.
                if (Item == DBNull.Value || Item == null || Type == null)
                    return null;

                if (string.IsNullOrWhiteSpace(Item.ToString()))
                    return string.Empty;

                if (Type.IsEnum && Enum.IsDefined(Type, Item))
                    return Enum.GetName(Type, Item);

                // The comma becomes a dot, so "3,5" gives "3.5".
                if (TypeExt.IsNumericType(Type))
                    return Item.ToString().Replace(",", ".");

                // The quoted separators keep '/' literal, not the culture's date separator.
                if (Item is DateTime)
                    return ((DateTime)Item).ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture);

                if (Item is DateOnly)
                    return ((DateOnly)Item).ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture);

                if (Item is TimeOnly)
                    return ((TimeOnly)Item).ToString("HH':'mm':'ss", CultureInfo.InvariantCulture);

                return Item.ToString();
            }
        }

        #endregion

        #region Methods.Override

        public override string ToString()
        {
            return DisplayString;
        }

        #endregion

        #region Constructors

        public StiTableElementSortFilterMenuItem()
        {
        }

        public StiTableElementSortFilterMenuItem(object item, Type type) : this()
        {
            Item = item;
            Type = type;
        }

        #endregion
    }
}
