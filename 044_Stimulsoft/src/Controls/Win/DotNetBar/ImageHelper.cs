using System.Drawing;
using System.Drawing.Imaging;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Helpers for the pictures of the bars.
	/// </summary>
	public static class ImageHelper
	{
		/// <summary>
		/// Returns a greyscale copy of the image (its transparency kept); null gives null.
		/// </summary>
		public static Bitmap CreateGrayScaleImage(Image image)
		{
			if(image==null) return null;
			var result=new Bitmap(image.Width, image.Height);
			var matrix=new ColorMatrix(new[]
			{
				new[] {0.299f, 0.299f, 0.299f, 0f, 0f},
				new[] {0.587f, 0.587f, 0.587f, 0f, 0f},
				new[] {0.114f, 0.114f, 0.114f, 0f, 0f},
				new[] {0f, 0f, 0f, 1f, 0f},
				new[] {0f, 0f, 0f, 0f, 1f}
			});
			using(var attributes=new ImageAttributes())
			using(var g=Graphics.FromImage(result))
			{
				attributes.SetColorMatrix(matrix);
				g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
			return result;
		}
	}
}
