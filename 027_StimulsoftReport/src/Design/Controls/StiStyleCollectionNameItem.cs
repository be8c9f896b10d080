/*
 * Gallery or menu item that paints a shared folder icon followed by its Text. The icon is loaded
 * once from resources, scaled when the display scale is not x1, and kept in a static field for all
 * instances. Outside menus it first fills a white box with a silver border, or grey tones when
 * disabled.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Design.Ribbon;

namespace Stimulsoft.Report.Design.Controls
{
	public sealed class StiStyleCollectionNameItem : StiCustomItem
	{
		#region Fields
		private static Image bitmap;		
		#endregion
		
		public StiStyleCollectionNameItem()
		{
			// Only the first instance loads and scales the image; later ones reuse it.
			if (bitmap == null)
			{
				var resources = new ComponentResourceManager(typeof(StiRibbonBackStageUserControl));
				bitmap = (Image)resources.GetObject("pageOpen1.Image");
				if (StiScale.Id != SystemScaleID.x1) 
					bitmap = StiImageUtils.ResizeImage(bitmap, StiScale.XXI(bitmap.Width), StiScale.YYI(bitmap.Height));
			}
		}

		#region Methods.override
		protected override void RenderButton(ItemPaintArgs p)
		{	
			// On a gallery the button chrome is not rendered, leaving only the custom drawing
			// below.
			if (!this.IsOnGallery) base.RenderButton(p);
		}

		public override void Paint(ItemPaintArgs e)
		{
			var bounds = this.Bounds;
			if (!e.IsOnMenu)
			{
				if (this.Enabled)
				{
					e.Graphics.FillRectangle(Brushes.White, bounds);
				    e.Graphics.DrawRectangle(Pens.Silver, bounds);
				}
				else
				{
					e.Graphics.FillRectangle(Brushes.WhiteSmoke, bounds);
				    e.Graphics.DrawRectangle(Pens.LightGray, bounds);
				}
			}
			base.Paint(e);

            // The icon is placed 7px in and 3px down, scaled, at its already scaled size.
            e.Graphics.DrawImage(bitmap, new Rectangle(bounds.X + StiScale.XXI(7), bounds.Y + StiScale.YYI(3), bitmap.Width, bitmap.Height));

			// Text starts past the icon plus an 11px gap; at x1 scale a 16px icon puts it 27px in.
			bounds.X += bitmap.Width + StiScale.XXI(11);
			bounds.Width -= bitmap.Height + StiScale.YYI(6);

		    using (var font = new Font("Arial", 8))
		    using (var sFormat = new StringFormat())
		    {
		        // Vertically centred text in an 8pt Arial font created and disposed on each paint.
		        sFormat.LineAlignment = StringAlignment.Center;
		        e.Graphics.DrawString(this.Text, font, Brushes.Black, bounds, sFormat);
		    }
		}
		#endregion
	}
}
