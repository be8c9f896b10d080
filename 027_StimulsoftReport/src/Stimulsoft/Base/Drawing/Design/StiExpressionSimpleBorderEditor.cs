/*
 * Shows a drop-down list for a border property and turns the picked row into the new value. The
 * rows are: reset to default (null), the current border with a drawn preview, a change-border
 * dialog, and an expression row to insert or edit. The list is built in EditValue and drawn by
 * ListBox_DrawItem, which reads the currentBorder field that EditValue sets. Click and
 * double-click clear the inherited Cancel flag before closing the drop-down. If the drop-down
 * closes any other way, Cancel stays true and the original value comes back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Extensions;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Base.Drawing.Design
{
	public class StiExpressionSimpleBorderEditor : StiUITypeEditor
    {
	    #region Fields

        /// <summary>
        /// Border shown in the preview row. EditValue sets it before the list is shown, and
        /// ListBox_DrawItem only clones it, so drawing never changes it.
        /// </summary>
        private StiSimpleBorder currentBorder;

        /// <summary>
        /// Row positions. Rows 0 to 2 are always present. With no expression, row 3 is "insert
        /// expression". With an expression, row 3 is the header, row 4 is the expression text and
        /// row 5 is "edit expression".
        /// </summary>
        private const int IndexFromDefaultState = 0;
        private const int IndexBorder = 1;
        private const int IndexChangeBorder = 2;
        private const int IndexInsertExpression = 3;
        private const int IndexCurrentExpression = 4;
        private const int IndexEditExpression = 5;

        #endregion

        #region Properties
        /// <summary>
        /// Localized caption with every '.' character removed, so trailing dots such as an ellipsis
        /// are not shown in the list.
        /// </summary>
        private string LocChangeBorder
        {
            get
            {
                return Loc.Get("FormConditions", "ChangeBorder").Replace(".", "");
            }
        }
        #endregion

        #region Methods.override

        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            Rectangle bounds = e.Bounds;
            ListBox listBox = sender as ListBox;
            object item = listBox.Items[e.Index];
            Graphics g = e.Graphics;
            var itemString = item as string;
            
            bool isItemSelected = (e.State & DrawItemState.Selected) != 0;
            Color foreground = GetItemForeground(e);
            Color background = GetItemBackground(e);

            // The expression header row uses the header colors whether or not it is selected.
            if (itemString == LocExpression)
            {
                background = StiUX.HeaderBackground;
                foreground = StiUX.HeaderForeground;
            }

            StiDrawing.FillRectangle(g, background, bounds.X, bounds.Y, bounds.Width + 1, bounds.Height);

            // A separator under the default row sets it apart from the border rows. It is skipped
            // while the row is selected.
            if (itemString == LocFromDefaultState && !isItemSelected)
            {
                StiDrawing.DrawLine(g, StiUX.Separator, 
                    bounds.Left + StiScaleUI.I8, bounds.Bottom - 1, 
                    bounds.Right - StiScaleUI.I8, bounds.Bottom - 1);
            }

            if (itemString == LocInsertExpression || itemString == LocEditExpression)
            {
                StiDrawing.DrawLine(g, StiUX.Separator,
                    bounds.Left + StiScaleUI.I8, bounds.Top,
                    bounds.Right - StiScaleUI.I8, bounds.Top);
            }
            // The border row is stored as the fixed key "Border" and is only localized at draw
            // time, so the key comparison stays independent of the UI language.
            var isBorder = itemString == "Border";
            if (itemString != null)
            {
                using (Font font = new Font("Arial", 8))
                {
                    Rectangle textRect = bounds;
                    textRect.Inflate(-StiScaleUI.I4, 0);
                    TextFormatFlags flags = TextFormatFlags.EndEllipsis;

                    if (isBorder)
                        itemString = Loc.GetMain("Border");

                    TextRenderer.DrawText(g, itemString, font, textRect, foreground, flags);

                    if (isBorder)
                    {
                        bounds.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
                        // Preview box, 50 scaled pixels wide, aligned to the right edge of the row
                        // after a 2-pixel inset on every side.
                        bounds = new Rectangle(bounds.Right - StiScaleUI.I(50), bounds.Y, StiScaleUI.I(50), bounds.Height);
                        g.FillRectangle(Brushes.LightGray, bounds);

                        // The preview is drawn from a clone, so the placeholder settings below
                        // never reach the edited border.
                        var border = currentBorder.Clone() as StiSimpleBorder;
                        // A border with no sides would draw nothing, so a dashed 2-width border on
                        // all sides stands in to keep the preview visible.
                        if (border.Side == StiBorderSides.None)
                        {
                            border.Size = 2;
                            border.Side = StiBorderSides.All;
                            border.Style = StiPenStyle.Dash;
                        }
                        border.Draw(g, bounds, 1f);
                    }
                }
            }
        }

        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Index -1 is reported when there is no real item, so there is nothing to measure.
            if (e.Index == -1)
                return;

            e.ItemWidth = GetTotalWidth();
        }

        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            Cancel = false;
            Editor.CloseDropDown();
        }

	    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
	    {
	        // The expression marker is painted only while an expression is stored for this
	        // property.
	        return StiAppExpressionHelper.IsExpressionSpecified(context.Instance, context.PropertyDescriptor.Name);
	    }

	    public override void PaintValue(PaintValueEventArgs e)
	    {
	        StiExpressionEditor.PaintExpressionMarker(e);
	    }

	    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null) 
				return null;

			// Set to true first, so only a click that clears it counts as a choice.
			Cancel = true;
			Editor = GetEditor(provider);

			string propName = context.PropertyDescriptor.Name;
			object instance = context.Instance;

			var listBox = new DoubleBufferedListBox(this);

	        // A null value previews a new default border.
	        currentBorder = value != null ? value as StiSimpleBorder : new StiSimpleBorder();

		    int indexSelectedItem = -1;

			listBox.Items.Add(LocFromDefaultState);
			listBox.Items.Add("Border");
			listBox.Items.Add(LocChangeBorder);
			
            var isExpressionSpecified = StiAppExpressionHelper.IsExpressionSpecified(instance, propName);
            
            // With no expression, a null value selects the default row and a border selects the
            // border row. Any other value leaves the selection at -1.
            if (!isExpressionSpecified)
		    {
	            if (value == null)
	                indexSelectedItem = IndexFromDefaultState;

		        if (value is StiSimpleBorder)
		            indexSelectedItem = IndexBorder;
		    }
            
            var currentExpression = StiAppExpressionHelper.GetExpressionValue(instance, propName);


            if (isExpressionSpecified)
            {
                listBox.Items.Add(LocExpression);
                listBox.Items.Add(currentExpression);

                // When an expression exists, its text row is preselected.
                indexSelectedItem = IndexCurrentExpression;
            }
            
            listBox.Items.Add(isExpressionSpecified ? LocEditExpression : LocInsertExpression);
            
			listBox.Width = GetTotalWidth();
			listBox.Height = GetTotalHeight(listBox);
			// Hooked after sizing, so that MeasureItem and the hover handlers act on the final
			// control.
			listBox.SelectedIndex = indexSelectedItem;

			listBox.DoubleClick += ListBox_DoubleClick;
			listBox.Click += ListBox_DoubleClick;
			listBox.MeasureItem += ListBox_MeasureItem;
			listBox.MouseMove += ListBox_MouseMove;
			listBox.MouseLeave += ListBox_MouseLeave;

			Editor.DropDownControl(listBox);

			// True when the drop-down closed without a click, which leaves the property unchanged.
			if (Cancel)
				return value;

		    // The insert and edit rows share one meaning but sit at different positions: 3 without
		    // an expression and 5 with one.
		    int indexEditExpression = isExpressionSpecified ? IndexEditExpression : IndexInsertExpression;

		    if (listBox.SelectedIndex == IndexFromDefaultState)
		    {
		        // Choosing the default row also drops any expression, then returns null.
		        StiAppExpressionHelper.RemoveExpression(instance, propName);
		        return null;
		    }

            if (listBox.SelectedIndex == IndexBorder)
            {
                // Choosing the border row removes the expression and keeps the border value. A
                // non-border value is replaced with a new border.
                StiAppExpressionHelper.RemoveExpression(instance, propName);
                return value is StiSimpleBorder ? value : new StiSimpleBorder();
            }

            if (listBox.SelectedIndex == IndexChangeBorder)
            {
                var border = value != null ? value as StiSimpleBorder : new StiSimpleBorder();
                // The dialog's result becomes the property value.
                return StiSimpleBorderEditor.ChangeBorder(context, border);
            }

            // Choosing the current expression text changes nothing.
            if (listBox.SelectedIndex == IndexCurrentExpression && isExpressionSpecified)
            {
                return value;
            }

		    if (listBox.SelectedIndex == indexEditExpression)
			{
                var report = GetReport(context);
                var expressionStr = currentExpression;
                // The value itself is kept. Only when the editor confirms is the expression text
                // stored, the instance's expressions reprocessed and the designer refreshed.
                if (StiTextEditor.EditExpression(report, ref expressionStr, StiExpressionTip.Boolean))
                {
                    StiAppExpressionHelper.SetExpression(instance, propName, expressionStr);
                    StiAppParser.ProcessExpressions(instance);
                    report?.Designer?.Refresh();
                }
			}

		    return value;
		}
        #endregion

        #region Methods
		/// <summary>
		/// Six cells plus gaps, with one extra gap at the end. For example, if CellSize were 20 and
		/// CellStep 2, the width would be 22 * 6 + 2 = 134.
		/// </summary>
		private int GetTotalWidth()
		{
			return (CellSize + CellStep) * 6 + CellStep;
		}

		/// <summary>
		/// The list shows at most 12 rows before scrolling. Six rows at ItemHeight 16 give 96.
		/// </summary>
		private int GetTotalHeight(ListBox listBox)
		{
			return Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight;
		}
        #endregion
    }
}
