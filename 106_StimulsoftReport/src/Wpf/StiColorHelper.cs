/*
 * Converts colors between System.Drawing and WPF by copying the alpha, red, green and blue bytes.
 * It also brightens or darkens a WPF color by shifting each RGB channel by a fixed amount.
 */
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf
{
	public static class StiColorHelper
	{
		public static System.Windows.Media.Color ColorToWpfColor(this System.Drawing.Color color)
		{
			return new Color
			{
				A = color.A, 
				R = color.R, 
				G = color.G, 
				B = color.B
			};
		}

		public static System.Drawing.Color WpfColorToColor(Color wpfColor)
		{
			return System.Drawing.Color.FromArgb(wpfColor.A, wpfColor.R, wpfColor.G, wpfColor.B);
		}

		public static Color Light(System.Drawing.Color baseColor, byte value)
		{
			return Light(ColorToWpfColor(baseColor), value);
		}

		/// <summary>
		/// Adds value to each channel in int arithmetic and clamps at 255 so a byte never wraps;
		/// for example, red 250 plus 10 gives 255. Alpha is kept unchanged.
		/// </summary>
		public static Color Light(Color baseColor, byte value)
		{
			byte Red = baseColor.R;
			byte Green = baseColor.G;
			byte Blue = baseColor.B;
			
			if ((int) Red + (int) value > 255) 
				Red = 255;
			else 
				Red += value;

			if ((int) Green + (int) value > 255)
				Green = 255;
			else 
				Green += value;
			
			if ((int) Blue + (int) value > 255)
				Blue = 255;
			else 
				Blue += value;

			return Color.FromArgb(baseColor.A, Red, Green, Blue);	
		}

		/// <summary>
		/// Mirror of Light: subtracts value and clamps at 0, so red 5 minus 10 gives 0 instead of
		/// wrapping to 251.
		/// </summary>
		public static Color Dark(Color baseColor, byte value)
		{
			byte Red = baseColor.R;
			byte Green = baseColor.G;
			byte Blue = baseColor.B;
			
			if ((int) Red - (int) value < 0) 
				Red = 0;
			else 
				Red -= value;

			if ((int) Green - (int) value < 0)
				Green = 0;
			else 
				Green -= value;
			
			if ((int) Blue - (int) value < 0)
				Blue = 0;
			else 
				Blue -= value;

			return Color.FromArgb(baseColor.A, Red, Green, Blue);	
		}
	}
}
