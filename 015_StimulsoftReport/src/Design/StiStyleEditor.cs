/*
 * A property-grid editor for a component's style name. It paints a preview of the named style
 * beside the value. It also opens a drop-down list whose first two rows are an empty entry, drawn
 * with the "no function" text, and an "edit styles" entry, followed by the report's style names.
 * EditValue stores the editor service, the component and the cancel flag in fields, and OnDrawItem
 * and OnDoubleClick read those fields while the drop-down is open. A click or double click closes
 * the list. Choosing row 1 instead opens the style designer, reapplies the styles and keeps the
 * original value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Globalization;
using System.Drawing.Drawing2D;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
	public class StiStyleEditor : UITypeEditor
	{		
		#region Methods.static
		/// <summary>
		/// Рисует стиль в указанный прямоугольник
		/// </summary>
		/// <param name="g">Контекст, в котором рисуем</param>
		/// <param name="rect">Прямоугольник, в который рисуем</param>
		/// <param name="style">Стиль</param>
		/// <param name="paintValue">Нужно для корректного отображения при работе с collection editor</param>
		internal static void DrawBox(Graphics g, Rectangle rect, StiStyle style, bool paintValue)
		{
            // Shrinks the box by one pixel on the left and top, two pixels in width and three in
            // height.
            rect.X ++;
			rect.Y ++;
			rect.Width -= 2;
			rect.Height -= 3;

			string text = style.Name;
			// A box narrower than 20 pixels is too small for the name, so the style is drawn
			// without it. The name is restored right after drawing.
			if(rect.Width < 20)style.SetName(string.Empty);

			style.DrawStyle(g, rect);
			// Borderless styles get a dashed gray outline in the list so their extent is visible.
			// Property-grid values (paintValue true) skip the outline.
			if(style.Border.Side == StiBorderSides.None && !paintValue)
			{
				using (Pen pen = new Pen(Color.FromArgb(150, Color.Gray)))
				{
					pen.DashStyle = DashStyle.Dash;
					g.DrawRectangle(pen, rect);
				}
			}

			style.SetName(text);

			// In a narrow box the text brush fills an inner swatch instead of text. For example, a
			// 20-pixel-wide bound becomes 18 wide above, then 11 wide here, starting 5 pixels in
			// from the original left edge.
			if(rect.Width < 20)
			{
				rect.X += 4;
				rect.Y += 3;
				rect.Width -= 7;
				rect.Height -= 5;

				using (Brush brush = StiBrush.GetBrush(style.TextBrush, rect))
				{
					g.FillRectangle(brush, rect);
				}
			}
		}

		internal static void DrawStyle(Graphics g, Rectangle rect, StiStyle style, DrawItemState state, bool fillBackground)
		{
			if (fillBackground)
				StiControlPaint.DrawItem(g, rect, state, SystemColors.Window, SystemColors.ControlText);
			
			// The background is still filled for a null style, so the row is drawn empty.
			if (style == null) return;

			rect.Inflate(-1, -1);
			DrawBox(g, rect, style, false);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Рисует стиль
		/// </summary>
		public override void PaintValue(PaintValueEventArgs e)
		{
            if (e.Value != null)
            {
                Rectangle rect = e.Bounds;

				string styleName = e.Value as string;
				StiComponent comp = e.Context.Instance as StiComponent;
				if ((comp != null) && (comp.Report != null))
				{
					// Nothing is painted when the component has no report or no style has that
					// name.
					StiStyle style = comp.Report.Styles[styleName];
					if (style != null)
						DrawBox(e.Graphics, e.Bounds, style, true);
				}
            }
        }

		/// <summary>
		/// Возвращает, поддерживает ли редактор стилей отображение
		/// стиля в окошечке и возвращает ли true
		/// </summary>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}	

		#region Events

		private IWindowsFormsEditorService edSvc;
		private bool cancel = false;

		private void OnDrawItem(Object sender, DrawItemEventArgs e)
		{
			Rectangle rect = e.Bounds;
			rect.Width -= 1;
			// Rows 0 and 1 are the fixed entries, so row indexes from 2 onward map to
			// Styles[e.Index - 2].
			if ((rect.Height > 0)&&(e.Index >= 2))
			{
				StiStyle style = component.Report.Styles[e.Index - 2];
				StiStyleEditor.DrawStyle(e.Graphics, rect, style, e.State, true);
            }
            else if (e.Index < 2)
            {
                using (Font font = new Font("Arial", 8))
                {
                    string val = StiLocalization.Get("Report", "EditStyles");
                    // Row 0 shows the "no function" text and row 1 shows "edit styles".
                    if (e.Index == 0) val = StiLocalization.Get("Wizards", "NoFunction");
                    StiControlPaint.DrawItem(e.Graphics, rect, e.State, val, null, -1, font, SystemColors.Window, SystemColors.ControlText, RightToLeft.No);
                }
            } 
		}

		/// <summary>
		/// Получает стиль редактирования UITypeEditorEditStyle.DropDown
		/// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The drop-down is offered only when there is a selected instance to edit. Otherwise
            // the base edit style applies.
            if ((context != null) && (context.Instance != null))
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
		}

		private StiComponent component = null;

		/// <summary>
		/// Returns the widest style name plus 10 pixels of padding. For example, a widest name
		/// measuring 84 pixels gives 94.
		/// </summary>
		private int GetMaxWidth(Graphics g, Font font, StiStylesCollection styles)
		{
			int curWidth = 0;
			foreach (StiStyle style in styles)
			{
				int w = (int)g.MeasureString(style.Name, font).Width;
				curWidth = Math.Max(curWidth, w);
			}

			return curWidth + 10;
		}

        /// <summary>
        /// Нажимается элемент списка
        /// </summary>
		protected void OnDoubleClick(object sender, EventArgs e)
		{
            ListBox listBox = sender as ListBox;
            // Only row 1 opens the style designer. Any other row just closes the drop-down with
            // that row still selected.
            if ((listBox.SelectedIndex == 1) && (component.Report != null))
            {
                using (StiStyleDesigner designer = new StiStyleDesigner(
                    component.Report.Designer, component.Report, (StiStylesCollection)component.Report.Styles))
                {
                    designer.ShowDialog();
                }

                if (component.Report.designerValue != null)
                    component.Report.designerValue.Refresh();

                component.Report.ApplyStyles();

                // Makes EditValue return the original value, so opening the style designer does
                // not change the property.
                cancel = true;
            }

			// Ends the modal DropDownControl call in EditValue.
			edSvc.CloseDropDown();
		}

		/// <summary>
		/// Вывод выпадающего окна для редактирования списка стилей
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
            if ((context != null) && (context.Instance != null) && (provider != null))
			{
				// Reset on each edit, because the field keeps its value from the previous
				// drop-down.
				cancel = false;
                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                component = context.Instance as StiComponent;
                // When several objects are edited at once, the instance is an array and the first
                // element is used.
                Array array = context.Instance as Array;
                if ((component == null) && (array != null))
                {
                    component = array.GetValue(0) as StiComponent;
                }

                if (component != null)
                {
                    StiStylesCollection styles = component.Report.Styles;

					ListBox listBox = new ListBox();
					listBox.BorderStyle = BorderStyle.None;
					listBox.DrawMode = DrawMode.OwnerDrawVariable;
					listBox.ItemHeight = 19;

					using (Graphics g = Graphics.FromHwnd(listBox.Handle))
					{
						using (Font font = new Font("Arial", 8))
						{
							listBox.Width = GetMaxWidth(g, font, styles);
						}
					}
					listBox.SelectedIndex = -1;

                    Int32 index = 2;
                    listBox.Items.Add(string.Empty);
                    listBox.Items.Add(StiLocalization.Get("Report", "EditStyles"));
                    foreach (StiStyle style in styles)
                    {
                        if ((style.Name != null) && (style.Name.Length > 0))
                        {       
                            listBox.Items.Add(style.Name);
                            // Names are matched ignoring case, using the invariant culture, so
                            // "Title" selects a value stored as "title".
                            if ((Value != null) && (style.Name.ToLower(CultureInfo.InvariantCulture) == ((string)Value).ToLower(CultureInfo.InvariantCulture)))
                            {
                                listBox.SelectedIndex = index;
                            }
                            index ++;
                        }
                    }

                    // Sized so that every row shows without scrolling. For example, three named
                    // styles give 5 rows, and 5 × 19 = 95 pixels.
                    listBox.Height = listBox.ItemHeight * listBox.Items.Count;

					listBox.DoubleClick += new EventHandler(OnDoubleClick);
                    // A single click also routes to OnDoubleClick, so one click picks a row and
                    // closes the list.
                    listBox.Click += new EventHandler(OnDoubleClick);
                    listBox.DrawItem += new DrawItemEventHandler(OnDrawItem);

					// Blocks until OnDoubleClick calls CloseDropDown or the user dismisses the
					// drop-down.
					edSvc.DropDownControl(listBox);

                    if (cancel)
                    {
                        return Value;
                    }
                    else
                    {
					    // Row 0 holds an empty string, so picking it returns an empty style name.
					    // With nothing selected, the result is null.
					    return listBox.SelectedItem;
                    }
				}
			}
			// Returns null when there is no context, no instance, no provider or no component.
			return null;
		}

		#endregion
		#endregion
	}
}
