#if !Profile
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiPenStyleEditor : UITypeEditor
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
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;

        	using (Pen p = new Pen(Color.Black, 2))
			{
                StiPenStyle penStyle = StiPenStyle.Solid;
			    if (e.Value != null) penStyle = (StiPenStyle)e.Value;

                p.DashStyle = StiPenUtils.GetPenStyle(penStyle);

                g.FillRectangle(Brushes.White, 2, r.Top + 1, 19, 11);

                int lineY = r.Top + r.Height / 2;
                if (penStyle == StiPenStyle.Double)
                {
                    p.Width = 1;
                    g.DrawLine(p, 2, lineY - 1, r.Width, lineY - 1);
                    g.DrawLine(p, 2, lineY + 1, r.Width, lineY + 1);
                }
                else if (penStyle != StiPenStyle.None)g.DrawLine(p, 2, lineY, r.Width, lineY);
            }
        }

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}		
		#endregion


		private IWindowsFormsEditorService edSvc;

		protected void DrawItem(object sender, DrawItemEventArgs e)
		{
			DrawPenStyleItem(e);
		}

        public static int GetMaxWidth(Graphics g, Font font)
        {
            Array obj = Enum.GetValues(typeof(StiPenStyle));
            int maxWidth = 0;
            for (int index = 0; index < obj.Length; index++)
            {
                string itemStr = obj.GetValue(index).ToString();                
                string itemStrLoc = StiLocalization.Get("PropertyEnum", "StiPenStyle" + itemStr);
                if (itemStrLoc != null) itemStr = itemStrLoc;

                int itemWidth = (int)g.MeasureString(itemStr, font).Width;
                maxWidth = Math.Max(maxWidth, itemWidth);
            }

            return maxWidth + 60;
        }

        public static void DrawPenStyleItem(DrawItemEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle rect = e.Bounds;

			Rectangle borderRect = new Rectangle(rect.X + 2, rect.Y + 2, 52, 14);
			rect.Width = rect.Width - 1;

			
			StiControlPaint.DrawItem(g, rect, e.State, SystemColors.Window, SystemColors.ControlText);

            Array obj = Enum.GetValues(typeof(StiPenStyle));
	        using (Pen p = new Pen(Color.Black, 2))
			{
	            StiPenStyle penStyle = StiPenStyle.Solid;
			    if (e.Index != -1) penStyle = (StiPenStyle)obj.GetValue(e.Index);

			    p.DashStyle = StiPenUtils.GetPenStyle(penStyle);

			    g.FillRectangle(Brushes.White, borderRect);

                int lineY = rect.Top + rect.Height / 2;
                if (penStyle == StiPenStyle.Double)
                {
                    p.Width = 1;
                    g.DrawLine(p, 2, lineY - 1, 54, lineY - 1);
                    g.DrawLine(p, 2, lineY + 1, 54, lineY + 1);
                }
                else if (penStyle != StiPenStyle.None)g.DrawLine(p, 2, lineY, 54, lineY);
            }

            g.DrawRectangle(Pens.Black, borderRect);

			using (Font font = new Font("Arial", 8))
			{
				using (StringFormat format = new StringFormat())
				{
					format.LineAlignment = StringAlignment.Center;
					
					string itemStr = obj.GetValue(e.Index).ToString();
                    string itemStrLoc = StiLocalization.Get("PropertyEnum", "StiPenStyle" + itemStr);
                    if (itemStrLoc != null) itemStr = itemStrLoc;
					
					e.Graphics.DrawString(
						itemStr, 
						font,
						Brushes.Black, 
						new Rectangle(55, rect.Top + 4, rect.Width - 18, 10),
						format);
				}
			}			
		}

		protected void OnDoubleClick(object sender, EventArgs e)
		{
			this.edSvc.CloseDropDown();
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				Array obj = Enum.GetValues(typeof(StiPenStyle));

                StiPenStyle selObj = StiPenStyle.Solid;
				if (Value != null)
					selObj = (StiPenStyle)Value;

				using (ListBox lb = new ListBox())
				{
					lb.BorderStyle = BorderStyle.None;
					lb.DrawMode = DrawMode.OwnerDrawVariable;
					lb.ItemHeight = 19;
					lb.Height = lb.ItemHeight * obj.Length;
					
					using (Graphics g = Graphics.FromHwnd(lb.Handle))
					{
						using (Font font = new Font("Arial", 8))
						{
							lb.Width = GetMaxWidth(g, font);
						}
					}
	
					for (int index = 0; index < obj.Length; index++)
						lb.Items.Add(obj.GetValue(index).ToString());

					lb.SelectedIndex = (int)selObj;
					lb.DrawItem += new DrawItemEventHandler(this.DrawItem);
					lb.DoubleClick += new EventHandler(this.OnDoubleClick);
					lb.Click += new EventHandler(this.OnDoubleClick);

					this.edSvc.DropDownControl(lb);
					return (StiPenStyle)obj.GetValue(lb.SelectedIndex);
				}
			}
			else
				return null;
		}
	}
}
#endif
