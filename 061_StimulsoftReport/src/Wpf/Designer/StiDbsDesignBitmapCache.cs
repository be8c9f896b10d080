/*
 * Builds WPF images for designer icons from resource paths in the Stimulsoft.Report.Wpf assembly,
 * adding a file suffix chosen from the current StiScale factor. Two suffix helpers cover different
 * ranges: one stops at double size, and the other adds triple and quadruple files for the Table
 * icons. The close bitmap and the meter icons are kept in static state after their first load, so
 * later calls get the images built at the scale in effect then. The other methods build a new
 * Image on each call.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Designer;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.Wpf.Designer
{
	internal static class StiDbsDesignBitmapCache
	{		
		#region FactorVariableReturner
		/// <summary>
		/// Factors strictly between 1 and 2 give _x1_5, and exactly 2 gives _x2; anything else,
		/// including 1 and values above 2 such as 2.5, gives no suffix.
		/// </summary>
		private static string GetFactor100150200()
		{
			if (StiScale.Factor > 1 && StiScale.Factor < 2)
			{
				return "_x1_5";
			}
			else if (StiScale.Factor == 2)
			{
				return "_x2";
			}
			else
			{
                return string.Empty;
			}
        }

        /// <summary>
        /// Above 3 gives _x4, and above 2 up to 3 gives _x3 (e.g. 3 gives _x3, 3.5 gives _x4);
        /// below that the same rules as GetFactor100150200 apply, so 1 or less gives no suffix.
        /// </summary>
        private static string GetFactor()
        {
            if (StiScale.Factor > 3)
            {
                return "_x4";
            }
            else if (StiScale.Factor > 2)
            {
                return "_x3";
            }
            else if (StiScale.Factor > 1 && StiScale.Factor < 2)
            {
                return "_x1_5";
            }
            else if (StiScale.Factor == 2)
            {
                return "_x2";
            }
            else
            {
                return string.Empty;
            }
        }

		#endregion
		#region System Parts
		private static BitmapImage imageClose;
		/// <summary>
		/// Loaded on the first call and reused after that, so the suffix comes from the scale at
		/// that first call.
		/// </summary>
		public static BitmapImage GetCloseBitmap()
		{
			if (imageClose == null)
			{
				imageClose = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/Images/SystemParts/Remove" + GetFactor100150200() + ".png", UriKind.RelativeOrAbsolute));
			}
			return imageClose;
		}

		public static Image GetDropDownImage()
		{
			return new Image
			{
				Width = 16,
				Height = 16,
				Stretch = Stretch.Uniform,
				Source = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/Images/SystemParts/DropDown" + GetFactor100150200() + ".png",
					UriKind.RelativeOrAbsolute))

			};
		}
		
		#endregion

        #region Table
        /// <summary>
        /// Each method returns a fresh 16x16 Image, so the same control is never shared between two
        /// parents.
        /// </summary>
        public static class Table
        {
            public static Image SparklinesArea()
            {
                return new Image
                {
                    Width = 16,
                    Height = 16,
                    Stretch = Stretch.Uniform,
                    Source = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/Images/Table/SparklinesArea" + GetFactor() + ".png", UriKind.RelativeOrAbsolute))
                };
            }

            public static Image SparklinesColumn()
            {
                return new Image
                {
                    Width = 16,
                    Height = 16,
                    Stretch = Stretch.Uniform,
                    Source = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/Images/Table/SparklinesColumn" + GetFactor() + ".png", UriKind.RelativeOrAbsolute))
                };
            }

            public static Image Sparklines()
            {
                return new Image
                {
                    Width = 16,
                    Height = 16,
                    Stretch = Stretch.Uniform,
                    Source = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/Images/Table/Sparklines" + GetFactor() + ".png", UriKind.RelativeOrAbsolute))
                };
            }

            public static Image SparklinesWinLoss()
            {
                return new Image
                {
                    Width = 16,
                    Height = 16,
                    Stretch = Stretch.Uniform,
                    Source = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/Images/Table/SparklinesWinLoss" + GetFactor() + ".png", UriKind.RelativeOrAbsolute))
                };
            }
        }
        #endregion

        #region Meters
        /// <summary>
        /// Keyed by meter image value; each entry holds the normal icon at index 0 and the white
        /// icon at index 1.
        /// </summary>
        private static Dictionary<StiMeterItemImage, BitmapImage[]> cache = new Dictionary<StiMeterItemImage, BitmapImage[]>();
		
		/// <summary>
		/// Get Meters icons - resIcon = icon, resIconWhite = whiteIcon
		/// </summary>
		public static void GetMeterIcons(StiMeterItemImage? image, out BitmapImage resIcon, out BitmapImage resIconWhite)
		{
			// A null image yields two null icons and adds nothing to the cache.
			if (!image.HasValue)
			{
				resIcon = null;
				resIconWhite = null;
				return;
			}

			if (!cache.ContainsKey(image.Value))
			{
				// Only a factor of exactly 2 selects the _x2 files here; any other scale uses the
				// base files.
				var factor = StiScale.Factor == 2 ? "_x2" : "";
				// Names starting with Series load from the Charts folder with those six letters
				// cut off.
				if (image.ToString().StartsWith("Series"))
				{
					resIcon = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/Images/Meters/Charts/" + image.ToString().Substring(6) + factor + ".png", UriKind.RelativeOrAbsolute));
					resIconWhite = new BitmapImage(new Uri("/Stimulsoft.Report.Wpf;component/Images/Meters/Charts/White" + image.ToString().Substring(6) + factor + ".png", UriKind.RelativeOrAbsolute));
				}
				else
				{
					resIcon = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.Wpf;component/Images/Meters/{0}{1}.png", image, factor), UriKind.RelativeOrAbsolute));
					// The white icon in this branch has no scale suffix.
					resIconWhite = new BitmapImage(new Uri(string.Format("/Stimulsoft.Report.Wpf;component/Images/Meters/White{0}.png", image), UriKind.RelativeOrAbsolute));
				}
				cache.Add(image.Value, new BitmapImage[] { resIcon, resIconWhite });
			}
			else
			{
				var res = cache[image.Value];
				resIcon = res[0];
				resIconWhite = res[1];
			}
		}
        #endregion
    }
}
