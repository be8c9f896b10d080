/*
 * Pairs a cross-tab field with its column path for display in a cross-tab list box, showing the
 * path in braces as its text. The previous and next neighbours are found by the item's position in
 * the owning list's Items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.CrossTab;
using System.Windows.Forms;
namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// Класс описывает элемент поля списка.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class StiCrossTabItem : ICloneable
    {
        #region ICloneable
        /// <summary>
        /// The copy is shallow, so it shares Comp, Icon and List with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region StiCrossTabItem.Fields
        private string path;
        #endregion

        #region StiCrossTabItem.Properties
        public StiCrossField Comp
        {
            get;
            set;
        }

        public string ColumnPath
        {
            get;
        }
        public Bitmap Icon
        {
            get;
            set;
        }
        public StiCrossTabItem PrevItem
        {
            get
            {
                if (this.List == null) return null;
                // IndexOf gives 0 for the first item and -1 when this item is missing, and both
                // cases return null.
                int index = this.List.Items.IndexOf(this);
                if (index < 1) return null;
                return this.List.Items[index - 1] as StiCrossTabItem;
            }
        }
        public StiCrossTabItem NextItem
        {
            get
            {
                if (this.List == null) return null;
                int index = this.List.Items.IndexOf(this);
                // This returns null when the item is last or not found, and the as cast also gives
                // null for a neighbour of another type.
                if (index < 0 || index >= this.List.Items.Count - 1) return null;
                return this.List.Items[index + 1] as StiCrossTabItem;
            }
        }
        /// <summary>
        /// When List is null, PrevItem and NextItem both return null.
        /// </summary>
        public StiCrossTabListBox List
        {
            get;
            set;
        }
        #endregion

        #region StiCrossTabItem.Methods
        /// <summary>
        /// Возвращает текстовое представление элемента.
        /// </summary>
        public override string ToString()
        {
            return path;
        }
        #endregion

        public StiCrossTabItem(StiCrossField comp, string columnPath)
        {
            this.Comp = comp;
            this.ColumnPath = columnPath;
            // For example, "Sales.Total" becomes "{Sales.Total}", which ToString returns.
            this.path = "{" + columnPath + "}";
        }
    }
}
