/*
 * Supplies the property-grid drop-down for picking a component's series colours. EditValue fills
 * an owner-drawn list with these rows in order: a from-style entry, a Custom header, the current
 * colour array, an edit command, a Predefined header, and each set in
 * StiStyleColorCollection.StyleColors. It then preselects the row that matches the current value.
 * ListBox_MeasureItem and ListBox_DrawItem size and paint the rows. When the drop-down closes, the
 * chosen row becomes the result: an empty array for the style, a cloned set, or the output of a
 * modal colour editor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Design.Components
{
	/// <summary>
	/// Visual PropertyGrid editor for the Colors property.
	/// </summary>
	public class StiElementColorsCollectionEditor : StiUITypeEditor
	{
		#region Variables
		/// <summary>
		/// Labels are fetched through Loc.Get on every access rather than cached. ListBox_DrawItem
		/// and EditValue recognise string rows by comparing them with these same labels.
		/// </summary>
		private string LocFromStyle => Loc.Get("FormStyleDesigner", "FromStyle");

		private string LocPredefined => Loc.Get("FormStyleDesigner", "Predefined");

		private string LocCustom => Loc.Get("FormColorBoxPopup", "Custom");

		private string LocNotSpecified => Loc.Get("FormStyleDesigner", "NotSpecified");

		private string LocEditColors => Loc.Get("FormStyleDesigner", "EditColors");

        /// <summary>
        /// EditValue sets this from the edited instance and reads it later in the same call to seed
        /// the colour editor form.
        /// </summary>
        private IStiSeriesColors component = null;
        #endregion
        /// <summary>
        /// Paints one row. The two header rows use the header colours, other string rows are drawn
        /// as text, and Color[] rows are drawn as a strip of at most six swatches.
        /// </summary>
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var rect = e.Bounds;
            var listBox = sender as System.Windows.Forms.ListBox;

            var item = listBox.Items[e.Index];
            var g = e.Graphics;

            var text = item as string;
            var foreColor = GetItemForeground(e);
            var backColor = GetItemBackground(e);

            if (text == LocPredefined || text == LocCustom) {
                backColor = StiUX.HeaderBackground;
                foreColor = StiUX.HeaderForeground;
            }

            // The whole cell is filled first, so both the text path and the swatch path draw over
            // a cleared background.
            StiDrawing.FillRectangle(g, backColor, rect.X, rect.Y, rect.Width, rect.Height);

            if (text != null && !(item is Color[])) {
                using (var font = new Font("Arial", 8)) {
                    // Text is inset by StiScaleUI.I4 on each side and centred vertically.
                    rect.Inflate(-Stimulsoft.Base.StiScaleUI.I4, 0);
                    var flags = System.Windows.Forms.TextFormatFlags.VerticalCenter;
                    System.Windows.Forms.TextRenderer.DrawText(g, text, font, rect, foreColor, flags);
                }

                return;
            }

            // Rows that are neither strings nor colour arrays keep only the background.
            if (!(item is Color[] colors)) return;

            int count = 0;
            bool noColors = colors.Length == 0;
            // Swatch n starts at CellStep + n × (CellSize + CellStep) from the row's left edge.
            // For example, with CellSize 16 and CellStep 4 the third swatch starts at 4 + 2 × 20 =
            // 44.
            int startX = CellStep;

            // An empty array is shown as one translucent white placeholder swatch with a grey
            // outline, followed by the not-specified label.
            if (noColors) {
                colors = new[] { Color.FromArgb(153, 255, 255, 255) };
            }

            foreach (var color in colors) {
                var colorRect = new Rectangle(rect.X + startX, rect.Y + CellStep, CellSize, CellSize);

                using (var brush = new SolidBrush(color)) {
                    g.FillRectangle(brush, colorRect);

                    if (noColors) {
                        g.DrawRectangle(Pens.DimGray, colorRect);

                        using (var font = new Font("Arial", 8)) {
                            rect.X += colorRect.Width + Stimulsoft.Base.StiScaleUI.I6;
                            rect.Width -= colorRect.Width - Stimulsoft.Base.StiScaleUI.I6;
                            var flags = System.Windows.Forms.TextFormatFlags.VerticalCenter;
                            System.Windows.Forms.TextRenderer.DrawText(g, LocNotSpecified, font, rect, foreColor, flags);
                        }
                    }

                    startX += CellSize + CellStep;
                }

                count++;
                // Only the first six colours are drawn, which matches the six-cell width from
                // GetTotalWidth.
                if (count == 6) break;
            }
        }

        /// <summary>
        /// Every real row has the same size: the full six-swatch width, and one swatch high plus
        /// CellStep above and below. Index -1 is ignored.
        /// </summary>
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index == -1) return;

            e.ItemWidth = GetTotalWidth();
            e.ItemHeight = CellSize + (CellStep * 2);
        }

        /// <summary>
        /// Modifies a value, using an editor style supplied by GetEditStyle.
        /// </summary>
        /// <param name="context">Service container.</param>
        /// <param name="provider">Environment information to obtain a repository.</param>
        /// <param name="value">Property value needs to modify.</param>
        /// <returns>Modified value or original value.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null) return null;

            // Cancel is cleared before each drop-down so an earlier cancellation cannot carry into
            // this edit. It is checked again after DropDownControl returns.
            Cancel = false;
            Editor = GetEditor(provider);
            // Instances that do not implement IStiSeriesColors are not handled and give null.
            this.component = GetComponent(context) as IStiSeriesColors;
            if (this.component == null) return null;

            var listBox = new DoubleBufferedListBox(this);
            // Row 0 (from style) is preselected when SeriesColors is null or empty; otherwise row
            // 2 (the current array) is. A predefined set equal to SeriesColors overrides either,
            // and the last match wins. A value of -1 leaves nothing selected.
            int index = -1;

            listBox.Items.Add(LocFromStyle);
            if (component.SeriesColors == null || component.SeriesColors.Length == 0) {
                index = listBox.Items.Count - 1;
            }

            listBox.Items.Add(LocCustom);
            // A null value is listed as an empty array. The row then draws as the placeholder, and
            // picking it opens the editor.
            listBox.Items.Add(component.SeriesColors ?? new Color[0]);
            if (component.SeriesColors != null && component.SeriesColors.Length != 0) {
                index = listBox.Items.Count - 1;
            }

            listBox.Items.Add(LocEditColors);
            listBox.Items.Add(LocPredefined);

            foreach (var predefinedColors in StiStyleColorCollection.StyleColors) {
                listBox.Items.Add(predefinedColors);

                if (IsEqual(predefinedColors, this.component.SeriesColors)) {
                    index = listBox.Items.Count - 1;
                }
            }

            listBox.Width = GetTotalWidth();
            listBox.Height = GetTotalHeight(listBox);

            listBox.SelectedIndex = index;

            // Single and double clicks go to the same handler.
            listBox.DoubleClick += ListBox_DoubleClick;
            listBox.Click += ListBox_DoubleClick;
            listBox.DrawItem += ListBox_DrawItem;
            listBox.MeasureItem += ListBox_MeasureItem;
            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;
            // DropDownControl blocks until the drop-down closes. Everything after it reads the
            // selection left behind.
            Editor.DropDownControl(listBox);

            if (Cancel) return value;

            // With no selection both text and colors are null, and the method falls through to
            // return null.
            var text = listBox.SelectedItem?.ToString();
            var colors = listBox.SelectedItem as Color[];

            // An empty array, not null, is what stands for taking the colours from the style.
            if (text == LocFromStyle) {
                return new Color[0];
            }
            else if (text == LocEditColors || colors?.Length == 0) {
                // The edit command, or an empty colour row, opens the modal editor seeded with the
                // current SeriesColors. On OK, the edited Colors are cloned into the result.
                using (var form = new StiColorsEditorForm(this.component.SeriesColors)) {
                    // The last form in Application.OpenForms becomes the owner of the dialog.
                    var designerForm = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Last();
                    designerForm?.AddOwnedForm(form);

                    if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        return form.Colors.Clone();
                    }
                }

                // A cancelled or closed dialog keeps the current colours.
                return value;
            }
            else if (text == LocPredefined || text == LocCustom) {
                // Header rows are not choices and leave the value unchanged.
                return value;
            }
            else if (colors != null) {
                // The array is cloned so the property never aliases a set held by the list or by
                // StiStyleColorCollection.
                return colors.Clone();
            }

            return null;
        }

        private int GetTotalWidth()
        {
            // Six cells and seven gaps. With CellSize 16 and CellStep 4 this is (16 + 4) × 6 + 4 =
            // 124.
            return (CellSize + CellStep) * 6 + CellStep;
        }

        private int GetTotalHeight(System.Windows.Forms.ListBox listBox)
        {
            // Height is capped at 12 rows. For example, 20 rows with ItemHeight 24 give 12 × 24 =
            // 288.
            int height = Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight;
            return height;
        }

        private bool IsEqual(Color[] colors1, Color[] colors2)
        {
            // Null on either side counts as unequal. Otherwise the arrays must have the same
            // length and equal colours in the same order. Color equality also compares named
            // state, so Color.Red differs from an ARGB colour with the same channels.
            return colors1 != null && colors2 != null && colors1.SequenceEqual(colors2);
        }
    }
}
