/*
 * Wraps one column value and its type for a sort or filter menu, giving a label to show and a
 * culture-independent string to filter by. The value can be tied to a list box item, a menu item
 * or both, and IsCheckedMenuItem keeps their checked states in step.
 */
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using System;
using System.Globalization;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.Table
{
    public class StiTableElementSortFilterMenuItem
    {
        #region Properties
        public object Item { get; set; }

        public Type Type { get; set; }

        public StiDbsContextMenuListBoxItem MenuItem { get; set; }

        public StiDbsMenuItem MenuItem1 { get; set; }

        /// <summary>
        /// The getter reads MenuItem first and falls back to MenuItem1 only when MenuItem is null;
        /// the setter writes whichever items are present.
        /// </summary>
        public bool IsCheckedMenuItem 
        {
            get
            {
                if (this.MenuItem != null)
                    return this.MenuItem.IsChecked;

                else if (this.MenuItem1 != null)
                    return this.MenuItem1.IsChecked;

                return false;
            }
            set
            {
                if (this.MenuItem != null)
                    this.MenuItem.IsChecked = value;

                if (this.MenuItem1 != null)
                    this.MenuItem1.IsChecked = value;
            }
        }

        /// <summary>
        /// Nulls and DBNull map to the localized Nulls text, whitespace to Blanks, defined enums to
        /// their name, dates to the current culture's short date. Longer text is cut: 150
        /// characters show the first 100 plus "...".
        /// </summary>
        public string DisplayString
        {
            get
            {
                if (Equals(Item, DBNull.Value) || Item == null)
                    return Loc.Get("Dashboard", "Nulls");

                if (string.IsNullOrWhiteSpace(Item.ToString()))
                    return Loc.Get("Dashboard", "Blanks");

                // This check needs Type to be non-null, so a null Type skips the enum lookup.
                if (Type != null && Type.IsEnum && Enum.IsDefined(Type, Item))
                    return Enum.GetName(Type, Item);

                if (Item is DateTime)
                    return ((DateTime)Item).ToShortDateString();

                var text = Item.ToString();
                return text.Length > 100 ? text.Substring(0, 100) + "..." : text;
            }
        }

        public string FilterString
        {
            get
            {
                if (Equals(Item, DBNull.Value) || Item == null || Type == null)
                    return null;

                if (string.IsNullOrWhiteSpace(Item.ToString()))
                    return string.Empty;

                if (Type.IsEnum && Enum.IsDefined(Type, Item))
                    return Enum.GetName(Type, Item);

                // Commas become dots, so 3,5 from a comma-decimal culture becomes 3.5.
                if (TypeExt.IsNumericType(Type))
                    return Item.ToString().Replace(",", ".");

                // Invariant culture and a fixed month/day/year pattern give the same text on every
                // machine.
                if (Item is DateTime)
                    return ((DateTime)Item).ToString("MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture);

                return Item.ToString();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Leaves Item and Type null, so DisplayString shows Nulls and FilterString is null until
        /// they are set.
        /// </summary>
        public StiTableElementSortFilterMenuItem()
        {

        }

        public StiTableElementSortFilterMenuItem(object item, Type type)
            : this()
        {
            this.Item = item;
            this.Type = type;
        }
        #endregion
    }
}
