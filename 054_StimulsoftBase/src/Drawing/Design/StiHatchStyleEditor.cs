#if !Profile
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiHatchStyleEditor : UITypeEditor
	{
		#region Methods
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return (UITypeEditorEditStyle.DropDown);
			}
			return base.GetEditStyle(context);
		}     

		public override void PaintValue(PaintValueEventArgs e)
		{
            if (e.Value == null) return;

            Rectangle r = e.Bounds;
                                           			
			e.Graphics.FillRectangle(new HatchBrush((HatchStyle)e.Value, Color.Black, Color.White), r);
        }

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}		
		#endregion


		private IWindowsFormsEditorService edSvc;

		private void DrawItem(object sender, DrawItemEventArgs e)
		{
			DrawHatchItem(e);
		}

        public static int GetItemWidth(Graphics g, Font font, int index)
        {
            HatchStyle hs = StiBrushes.HatchStyles[index];
            string itemStr = StiLocalization.Get("PropertyHatchStyle", hs.ToString());
            int itemWidth = (int)g.MeasureString(itemStr, font).Width;
            return itemWidth + 40;
        }

        public static void DrawHatchItem(DrawItemEventArgs e)
		{
            if (e.Index < 0) return;

			Graphics g = e.Graphics;
			Rectangle rect = e.Bounds;
            if((e.State & DrawItemState.Selected) > 0)				
				rect.Width -= 1;

			Rectangle borderRect = new Rectangle(rect.X + 2, rect.Y + 2, 19, rect.Height - 5);

			
			StiControlPaint.DrawItem(g, rect, e.State, SystemColors.Window, SystemColors.ControlText);

            using (Brush backBrush = new HatchBrush(StiBrushes.HatchStyles[e.Index], Color.Black, Color.White))
			{
				g.FillRectangle(backBrush, borderRect);				

			}
            g.DrawRectangle(Pens.Black, borderRect);

			using (Font font = new Font("Arial", 8))
			{
				using (StringFormat format = new StringFormat())
				{
					format.LineAlignment = StringAlignment.Center;
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    format.Trimming = StringTrimming.EllipsisCharacter;

                    HatchStyle hs = StiBrushes.HatchStyles[e.Index];
                    string itemStr = StiLocalization.Get("PropertyHatchStyle", hs.ToString());
                    e.Graphics.DrawString(
                        itemStr, 
                        font,
                        Brushes.Black, 
                        new Rectangle(25, rect.Top, rect.Width - 18, 16),
                        format);
				}
			}			
		}

		internal void OnDoubleClick(object sender, EventArgs e)
		{
			this.edSvc.CloseDropDown();
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
                HatchStyle selObj = StiBrushes.HatchStyles[0];

                if (Value != null)
					selObj = (HatchStyle)Value;

				this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				ListBox lb = new ListBox();
				lb.Height = 300;
				lb.BorderStyle = BorderStyle.None;
				lb.DrawMode = DrawMode.OwnerDrawVariable;
				lb.ItemHeight = 19;
				
				int maxWidth = 0;
                using (Graphics g = Graphics.FromHwnd(lb.Handle))
                {
                    using (Font font = new Font("Arial", 8))
                    {
                        int index = 0;

                        HatchStyle[] selObjs = StiBrushes.HatchStyles;
                        foreach (HatchStyle obj in selObjs)
                        {
                            maxWidth = Math.Max(maxWidth, GetItemWidth(g, font, index));
                            lb.Items.Add(obj);

                            if (selObj == obj)
                                lb.SelectedIndex = index;

                            index++;
                        }
                    }
                }

				lb.Width = maxWidth;
				lb.DrawItem += new DrawItemEventHandler(this.DrawItem);
				lb.DoubleClick += new EventHandler(this.OnDoubleClick);
				lb.Click += new EventHandler(this.OnDoubleClick);

				this.edSvc.DropDownControl(lb);

				return StiBrushes.HatchStyles[lb.SelectedIndex];
			}
			else
				return null;
		}
	}
}
#endif
