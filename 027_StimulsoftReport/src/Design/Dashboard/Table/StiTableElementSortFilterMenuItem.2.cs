/*
 * Holds a table value with its type and a menu item, and turns the value into two strings: a
 * localized, shortened label for display and a culture-independent text for filtering. ToString
 * returns the label, so controls that list these objects show it directly.
 */
using System;
using System.Windows.Forms;

#region Usings.Reporting
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
#endregion.Reporting

namespace Stimulsoft.Report.Design.Dashboard.Table
{
    public class StiTableElementSortFilterMenuItem
    {
        public object Item { get; set; }

        public Type Type { get; set; }

        public ToolStripMenuItem MenuItem { get; set; }

        public string DisplayString
        {
            get
            {
                if (Item == DBNull.Value || Item == null)
                    return Loc.Get("Dashboard", "Nulls");

                if (string.IsNullOrWhiteSpace(Item.ToString()))
                    return Loc.Get("Dashboard", "Blanks");

                if (Type.IsEnum && Enum.IsDefined(Type, Item))
                    return Enum.GetName(Type, Item);

                if (Item is DateTime)
                    return ((DateTime)Item).ToShortDateString();

                // The text is cut at the first line break, then to 100 characters, and "..." is
                // added only if something was removed. A 150-character single-line value becomes
                // 103 characters.
                var cut = false;
                var str = Item.ToString();
                var endIndex = str.IndexOf(Environment.NewLine);
                if (endIndex != -1)
                {
                    str = str.Substring(0, endIndex);
                    cut = true;
                }
                if (str.Length > 100)
                {
                    str = str.Substring(0, 100);
                    cut = true;
                }
                if (cut)
                    str += "...";
                return str;
            }
        }

        public string FilterString
        {
            get
            {
                // Missing values give null while blank ones give an empty string, so callers can
                // tell nulls from blanks.
                if (Item == DBNull.Value || Item == null || Type == null)
                    return null;

                if (string.IsNullOrWhiteSpace(Item.ToString()))
                    return string.Empty;

                if (Type.IsEnum && Enum.IsDefined(Type, Item))
                    return Enum.GetName(Type, Item);

                // A comma decimal separator from the current culture becomes a dot, so "3,5" turns
                // into "3.5".
                if (Type.IsNumericType())
                    return Item.ToString().Replace(",", ".");

                // Quoted slashes keep "/" as the separator whatever the culture, giving a fixed
                // month/day/year text.
                if (Item is DateTime)
                    return ((DateTime)Item).ToString("MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture);

                return Item.ToString();
            }
        }

        public override string ToString() => this.DisplayString;

        public StiTableElementSortFilterMenuItem()
        {
        }

        public StiTableElementSortFilterMenuItem(object item, Type type)
            : this()
        {
            this.Item = item;
            this.Type = type;
        }
    }
}
