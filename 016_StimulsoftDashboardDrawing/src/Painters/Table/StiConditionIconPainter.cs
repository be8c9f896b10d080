/*
 * Draws conditional-format icons in table cells, either as a custom image or as a glyph from an
 * icon font. The icon sits in a square whose side equals the cell height, at the cell's left or
 * right edge. AdjustCellContentRectWithIcon removes that same square so cell content is laid out
 * beside the icon. GetImageWithConditionIcon renders the icon into a bitmap and wraps it in an
 * StiImage component placed over that square.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using System;
using System.Drawing;
using Bitmap = System.Drawing.Bitmap;
using Font = System.Drawing.Font;
using Graphics = System.Drawing.Graphics;
using SolidBrush = System.Drawing.SolidBrush;
using StringFormat = System.Drawing.StringFormat;

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
    internal class StiConditionIconPainter
	{
		public static void DrawIcon(Graphics g, IStiTableElementCondition condition, RectangleD rect, double zoom)
		{
			if (condition == null)
				return;

			if (condition.IconAlignment == StiIconAlignment.None)
				return;

			// Custom icon bytes take precedence over the font glyph.
			var imageBytes = condition.CustomIcon;
			if (imageBytes != null)
			{
				using (var image = StiImageHelper.GetImageFromObject(imageBytes, 200, 200, true, false))
				{
					if (image != null)
					{
						RectangleD iconRect = RectangleD.Empty;

						if (condition.IconAlignment == StiIconAlignment.Left)
						{
							iconRect = new RectangleD(rect.Left, rect.Top, rect.Height, rect.Height);
						}
						else if (condition.IconAlignment == StiIconAlignment.Right)
						{
							iconRect = new RectangleD(rect.Right - rect.Height, rect.Top, rect.Height, rect.Height);
						}

						var width = image.Width;
						var height = image.Height;

						// The image is fitted inside the square keeping its aspect ratio, then
						// centered. A 40×20 image in a 20×20 square scales by 0.5 to 20×10 with a
						// 5 pixel top offset, and it is then inset by 2×zoom on each side.
						var widthRatio = iconRect.Width / width;
						var heightRatio = iconRect.Height / height;
						var scaleFactor = Math.Min(widthRatio, heightRatio);

						var ratioWidth = width * scaleFactor;
						var ratioHeight = height * scaleFactor;

						var xOffset = (iconRect.Width - ratioWidth) / 2;
						var yOffset = (iconRect.Height - ratioHeight) / 2;

						var ratioRect = new RectangleD(iconRect.X + xOffset, iconRect.Y + yOffset, ratioWidth, ratioHeight);
						ratioRect.Inflate(-2 * zoom, -2 * zoom);

						g.DrawImage(image, ratioRect.ToRectangleF());
					}
				}
			}
			else
			{
				var color = condition.IconColor;

				RectangleD iconRect = RectangleD.Empty;

				if (condition.IconAlignment == StiIconAlignment.Left)
				{
					iconRect = new RectangleD(rect.Left, rect.Top, rect.Height, rect.Height);
				}
				else if (condition.IconAlignment == StiIconAlignment.Right)
				{
					iconRect = new RectangleD(rect.Right - rect.Height, rect.Top, rect.Height, rect.Height);
				}

				var oldTextRenderingHint = g.TextRenderingHint;
				try
				{
					g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

					// The font size is chosen so the glyph fills the square; the glyph rect is
					// then moved down 2×zoom and narrowed, and the string is centered in it.
					var fontSize = MeasureFontSize(g, iconRect.ToRectangleF(), StiFontIconsHelper.GetContent(condition.Icon), new Font(StiFontIconsHelper.GetFontFamilyIcons(), 1));

					iconRect = new RectangleD(iconRect.X, iconRect.Y + 2 * zoom, iconRect.Width - 2 * zoom, rect.Height - 4 * zoom);

					using (var family = StiFontIconsHelper.GetFontFamilyIcons())
					using (var brush = new SolidBrush(condition.IconColor))
					using (var font = new Font(family, fontSize))
					using (var sf = new StringFormat())
					{
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Center;
						g.DrawString(StiFontIconsHelper.GetContent(condition.Icon), font, brush, iconRect.ToRectangleF(), sf);
					}
				}
				finally
				{
					g.TextRenderingHint = oldTextRenderingHint;
				}
			}
		}

		/// <summary>
		/// Measures the text at size 1 and returns the largest scale that fits both dimensions,
		/// which is used directly as the font size. A glyph 1.25 by 1 in a 20×20 rect gives 16. An
		/// empty measurement returns 0.
		/// </summary>
		public static float MeasureFontSize(Graphics g, RectangleF rect, string text, Font font)
		{
			var size = g.MeasureString(text, new Font(font.FontFamily.Name, 1, font.Style));

			if (size.Width == 0 || size.Height == 0)
				return 0;

			var sizeX = rect.Width / size.Width;
			var sizeY = rect.Height / size.Height;

			var sizePercent = sizeX > sizeY ? sizeY : sizeX;

			return sizePercent;
		}

		/// <summary>
		/// Example: a 100×20 cell with a left icon becomes 80×20, starting 20 further right.
		/// </summary>
		public static RectangleD AdjustCellContentRectWithIcon(RectangleD rect, IStiTableElementCondition condition)
		{
			if (condition.IconAlignment == StiIconAlignment.Left)
			{
				rect = new RectangleD(rect.Left + rect.Height, rect.Top, rect.Width - rect.Height, rect.Height);
			}
			else if (condition.IconAlignment == StiIconAlignment.Right)
			{
				rect = new RectangleD(rect.Left, rect.Top, rect.Width - rect.Height, rect.Height);
			}

			return rect;
		}

		public static StiImage GetImageWithConditionIcon(IStiTableElementCondition condition, RectangleD parentRect, string tableName)
		{
			// Any alignment other than Left is placed at the right edge here.
			RectangleD cellRect = condition.IconAlignment == StiIconAlignment.Left ?
				new RectangleD(parentRect.X, parentRect.Y, parentRect.Height, parentRect.Height) :
				new RectangleD(parentRect.Right - parentRect.Height, parentRect.Y, parentRect.Height, parentRect.Height);

			// The bitmap is drawn at zoom 1 from the origin and handed to the returned StiImage,
			// which keeps it after the Graphics is disposed.
			var bmp = new Bitmap((int)cellRect.Height, (int)cellRect.Height);
			using (var g = Graphics.FromImage(bmp))
			{
				DrawIcon(g, condition, new RectangleD(0, 0, cellRect.Width, cellRect.Height), 1);

				var image = new StiImage(cellRect)
				{
					Name = tableName + "_ConditionIcon",
					Stretch = true,
					ImageToDraw = bmp,
					HorAlignment = StiHorAlignment.Center,
					VertAlignment = StiVertAlignment.Center,
					Brush = new StiSolidBrush(condition.BackColor),
					ComponentPlacement = "d." + tableName
				};

				return image;
			}
		}
	}
}
