/*
 * Shows a drop-down of styles for a dashboard or one of its elements and returns the chosen
 * StiElementStyleIdent. The list is built from three parts: an Auto entry and a separator for
 * anything that is not a dashboard, the report's styles that fit the element's kind followed by a
 * separator, and the built-in style idents apart from Custom and Auto. An Edit Styles entry
 * follows when the options allow it. The list is owner-drawn, with "-" strings drawn as
 * separators, and item heights come from measuring text in an 8-point Arial font. EditValue stores
 * the edited object in the component field, and the click handler, Report and GetReportStyles all
 * read it. Choosing a report style writes CustomStyleName and Style onto the component directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Panels;
using IStiIndicatorElement = Stimulsoft.Report.Dashboard.IStiIndicatorElement;

namespace Stimulsoft.Dashboard.Design.Components
{
    public class StiElementStyleEditor : StiUITypeEditor
    {
        #region Fields

        /// <summary>
        /// This field is replaced at each EditValue call and is the object whose styles are listed
        /// and changed.
        /// </summary>
        private IStiDashboardElementStyle component;

        #endregion

        #region Properties

        /// <summary>
        /// The click handler matches the selected string against this caption to recognise the Edit
        /// Styles entry.
        /// </summary>
        private static string LocEditStyles => Loc.Get("Report", "EditStyles");

        /// <summary>
        /// This is null when the component is not a StiComponent, for example a dashboard style
        /// object of another kind.
        /// </summary>
        private StiReport Report => (this.component as StiComponent)?.Report;

        #endregion

        #region Event Handlers

        ///<summary>
        ///Represents a method that handles a System.Windows.Forms.ListBox.DrawItem event.
        ///</summary>
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The drawn text comes from the GetItemText overload that takes sender and e, which
            // uses the item's ToString.
            var text = GetItemText(sender, e);

            // Separators are drawn as a line with no text.
            if (text == "-")
            {
                this.DrawBackground(e);
                this.DrawSeparator(e);
            }
            else
            {
                this.DrawBackground(e);
                this.DrawText(e, text);
            }
        }

        /// <summary> Calculates the height and width of an item in an owner-drawn list box. </summary>
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // An index of -1 means there is no item, so the default height is kept.
            if (e.Index == -1) return;

            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index];
            
            var size = MeasureItem(listBox, item);
            // Only the height is set, so each row's height follows its text and separator rows
            // stay thin.
            e.ItemHeight = size.Height;
        }

        /// <summary> Double Click on the ListBox </summary>
        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;

            // The Edit Styles entry opens the style designer only when editing styles is allowed.
            // Setting Cancel makes EditValue return the original value, so the Edit Styles caption
            // is never applied as a style.
            if (listBox.SelectedItem as string == LocEditStyles && StiOptions.Designer.PropertyGrid.AllowEditStyle)
            {
                var compStyle = new StiStyleDesigner(this.Report);
                var c = this.component as StiComponent;
                StiPropertiesPanelHelper.ShowAtGrid(compStyle, c, Loc.GetMain("Styles"), false, false);
                this.Cancel = true;
            }

            // The drop-down closes on every click, so a single click commits the selection.
            this.Editor.CloseDropDown();
        }

        #endregion

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by the
        /// <see cref="T:System.Drawing.Design.UITypeEditor">UITypeEditor.GetEditStyle</see> method
        /// </summary> 
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext">ITypeDescriptorContext</see> 
        /// that can be used to gain additional context information. </param>
        /// <param name="provider">An object that can be used to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null) return null;
            // Cancel starts as false here, so closing the list without a click returns the
            // preselected item, which is the current style when one matched.
            this.Cancel = false;
            this.Editor = this.GetEditor(provider);

            this.component = context.Instance as IStiDashboardElementStyle;

            var arr = context.Instance as Array;
            // When several objects are selected, the grid passes an array and only its first item
            // is used.
            if (this.component == null && arr != null)
            {
                this.component = arr.GetValue(0) as IStiDashboardElementStyle;
            }

            if (this.component == null)
            {
                return null;
            }

            var listBox = new DoubleBufferedListBox(this);
            // The variable to holds the index the next style entry will get, so a style that
            // matches the current one can be mapped to its list position. item stays -1 when
            // nothing matches.
            var to = 0;
            var item = -1;

            // Dashboards have no Auto choice, so their list starts directly with the report
            // styles.
            if (this.component is IStiDashboard == false)
            {
                listBox.Items.Add(StiElementStyleIdent.Auto);
                listBox.Items.Add("-");

                if (this.component.Style == StiElementStyleIdent.Auto)
                    item = to;

                // This skips past the Auto entry and its separator. For an element whose style is
                // Auto, item is 0 and to becomes 2.
                to += 2;
            }

            var styles = this.GetReportStyles();

            if (styles.Any())
            {
                foreach (var style in styles)
                {
                    listBox.Items.Add(style);

                    // A report style is preselected only when the element uses a custom style and
                    // the names match exactly.
                    if (this.component.Style == StiElementStyleIdent.Custom && this.component.CustomStyleName == style.Name)
                    {
                        item = to;
                    }

                    to++;
                }

                // The separator under the report styles is added only when at least one style
                // passed the filter.
                listBox.Items.Add("-");
                to++;
            }

            var items = typeof(StiElementStyleIdent).GetEnumValues();

            foreach (StiElementStyleIdent item2 in items)
            {
                // Custom and Auto are left out because they are represented by the report styles
                // and by the Auto entry above.
                if (item2 != StiElementStyleIdent.Custom && item2 != StiElementStyleIdent.Auto)
                {
                    listBox.Items.Add(item2);

                    if (this.component.Style == item2)
                    {
                        item = to;
                    }

                    to++;
                }
            }

            // The Edit Styles entry is not counted in to because it can never be preselected.
            if (StiOptions.Designer.PropertyGrid.AllowEditStyle)
            {
                listBox.Items.Add("-");
                listBox.Items.Add(LocEditStyles);
            }

            // The list box is sized to its full content, with the height being the sum of every
            // row, so all items show without scrolling.
            listBox.Size = this.MeasureAllItems(listBox);

            listBox.SelectedIndex = item;
            listBox.DoubleClick += this.ListBox_DoubleClick;
            listBox.Click += this.ListBox_DoubleClick;
            listBox.DrawItem += this.ListBox_DrawItem;
            listBox.MeasureItem += this.ListBox_MeasureItem;
            listBox.MouseMove += this.ListBox_MouseMove;
            listBox.MouseLeave += this.ListBox_MouseLeave;

            this.Editor.DropDownControl(listBox);

            // Cancel is set only by choosing Edit Styles, and in that case the property keeps its
            // old value.
            if (this.Cancel) return value;

            if (listBox.SelectedItem is StiElementStyleIdent)
            {
                return (StiElementStyleIdent)(listBox.SelectedItem as StiElementStyleIdent? ?? StiElementStyleIdent.Auto);
            }
            // A report style is applied by setting both the name and Custom on the component
            // itself. Custom is also returned so the grid stores the same ident.
            if (listBox.SelectedItem is StiBaseStyle)
            {
                var selectedStyle = listBox.SelectedItem as StiBaseStyle;
                this.component.CustomStyleName = selectedStyle.Name;
                this.component.Style = StiElementStyleIdent.Custom;
                return StiElementStyleIdent.Custom;
            }

            // A selected separator or an empty selection leaves the value unchanged.
            return value;
        }

        protected override string GetItemText(object sender, DrawItemEventArgs e)
        {
            var listBox = sender as ListBox;

            // A negative index has no item, so null is returned and drawing gets no text.
            var item = e.Index >= 0 ? listBox.Items[e.Index] : null;
            if (item == null)
                return null;

            return item.ToString();
        }

        private List<StiBaseStyle> GetReportStyles()
        {
            // The styles are copied into a new list, so the filtering below does not change the
            // report's own collection.
            var styles = this.Report.Styles.ToList();

            // The first interface in this chain that matches decides the filter, so the order of
            // the checks matters for an element that implements several of them.
            if (this.component is IStiChartElement)
            {
                styles = styles.Where(s => s is StiChartStyle).ToList();
            }
            else if (this.component is IStiIndicatorElement)
            {
                styles = styles.Where(s => s is StiIndicatorStyle).ToList();
            }
            else if (this.component is IStiProgressElement)
            {
                styles = styles.Where(s => s is StiProgressStyle).ToList();
            }
            else if (this.component is IStiGaugeElement)
            {
                styles = styles.Where(s => s is StiGaugeStyle).ToList();
            }
            else if (this.component is IStiCardsElement)
            {
                styles = styles.Where(s => s is StiCardsStyle).ToList();
            }
            else if (this.component is IStiRegionMapElement)
            {
                styles = styles.Where(s => s is StiMapStyle).ToList();
            }
            else if (this.component is IStiTableElement)
            {
                styles = styles.Where(s => s is StiCustomTableElementStyle).ToList();
            }
            else if (this.component is IStiPivotTableElement)
            {
                styles = styles.Where(s => s is StiCrossTabStyle).ToList();
            }
            else if (this.component is IStiControlElement)
            {
                styles = styles.Where(s => s is StiDialogStyle).ToList();
            }
            else
                styles.Clear();

            return styles;
        }

        private static string GetItemText(object item)
        {
            if (item is StiElementStyleIdent)
            {
                // Auto gets the general Auto caption, while other idents are looked up under the
                // PropertyColor key.
                if ((StiElementStyleIdent)item == StiElementStyleIdent.Auto)
                    return Loc.GetMain("Auto");

                var strColor = item.ToString();
                var localizedStr = StiLocalization.Get("PropertyColor", strColor, false);

                // If the lookup gives null, the raw enum name is shown.
                return localizedStr ?? strColor;
            }
            else if (item is StiBaseStyle)
                return (item as StiBaseStyle).Name;
            else if (item is string)
                return item as string;

            // Unknown item types measure as empty text.
            return "";
        }

        /// <summary>
        /// The width is the widest item and the height is the sum of the item heights. For example,
        /// two text rows 25 high and one separator give 50 + StiScaleUI.I3.
        /// </summary>
        private Size MeasureAllItems(ListBox listBox)
        {
            var size = new Size();

            // create a Graphics object for the ListBox
            using (var graphics = Graphics.FromHwnd(listBox.Handle))
            {
                using (var font = new Font("Arial", 8))
                {

                    // initialize the sum to 0
                    int sum = 0;
                    var width = 0;

                    // iterate through the items in the ListBox
                    foreach (var item in listBox.Items)
                    {
                        // measure the item
                        var itemSize = MeasureItem(item, graphics, font);

                        // add the width of the item to the sum
                        sum += itemSize.Height;
                        width = Math.Max(width, itemSize.Width);
                    }

                    // return the size of the ListBox
                    size.Width = width;
                    size.Height = sum;
                }
            }

            return size;
        }

        private static Size MeasureItem(ListBox listBox, object item)
        {
            using (var graphics = Graphics.FromHwnd(listBox.Handle))
            {
                using (var font = new Font("Arial", 8))
                {
                    return MeasureItem(item, graphics, font);
                }
            }
        }

        private static Size MeasureItem(object item, Graphics g, Font font)
        {
            var text = GetItemText(item);
            // A separator measures as a small square of StiScaleUI.I3 on each side, however wide
            // the list is.
            if (text == "-") return new Size(StiScaleUI.I3, StiScaleUI.I3);

            var result = g.MeasureString(text, font).ToSize();
            // The scaled 12-pixel padding gives the text rows room above and below their text.
            result.Height += StiScaleUI.XXI(12d);

            return result;
        }
    }
}
