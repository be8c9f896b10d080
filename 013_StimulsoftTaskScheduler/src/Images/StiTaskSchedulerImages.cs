/*
 * Supplies the task scheduler's scaled images, loaded from resources embedded in this assembly,
 * through StiControlsWpfImages, which is handed the single cache dictionary held here. The static
 * constructor records the current app theme and icon set and subscribes to the theme events, so
 * the handler can compare against them and empty the cache once the look changes. Lookups made
 * after that are loaded again for the new look.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.TaskScheduler.Images
{
	public static class StiTaskSchedulerImages
	{
        #region Fields
        /// <summary>
        /// Shared by every lookup and passed by reference, so each loaded image is kept here until
        /// a theme or icon-set change empties it.
        /// </summary>
        private static Dictionary<string, StiScaleImage> cacheResources = new Dictionary<string, StiScaleImage>();
        #endregion

        #region Properties        
        private const string RootPath = "Stimulsoft.TaskScheduler.Images";
        private const string RootDarkPath = "Stimulsoft.TaskScheduler.ImagesDark";
        private const string RootLightPath = "Stimulsoft.TaskScheduler.ImagesLight";
        #endregion

        #region Methods
        static StiTaskSchedulerImages()
        {
            // Snapshot of the state at subscription, which the handler compares against.
            oldAppTheme = StiUXTheme.ActualAppTheme;
            oldIconSet = StiUXTheme.IconSet;
            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
            StiUXTheme.IconSetInternalChanged += StiUXTheme_ThemeChanged;
        }

        private static Color? GetAccentColor()
        {
            return StiControlsWpfImages.GetAccentColor();
        }

        private static System.Reflection.Assembly assembly = typeof(StiTaskSchedulerImages).Assembly;
        private static StiAppThemeAppearance oldAppTheme = StiUXTheme.ActualAppTheme;
        private static StiUIIconSet oldIconSet = StiUXTheme.IconSet;

        internal static Color? GetMathColor()
        {
            // Returns White under the dark theme and null otherwise.
            if (StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Dark)
                return Color.White;

            return null;
        }

        private static StiScaleImage GetResource(string path,
            int defaultSize = 16,
            StiImageSize size = StiImageSize.Small,
            bool addToCache = true,
            Color? paintColor = null)
        {
            // Square images reuse one size for both sides, so the default 16 gives 16 by 16.
            return GetResource(path, defaultSize, defaultSize, size, addToCache, paintColor);
        }

        private static StiScaleImage GetResource(string imageName,
            int defaultWidth,
            int defaultHeight,
            StiImageSize size = StiImageSize.Small,
            bool addToCache = true,
            Color? paintColor = null)
        { 
            return StiControlsWpfImages.GetResourceInternal(
                assembly, RootPath,
                ref cacheResources,
                imageName,
                defaultWidth,
                defaultHeight,
                size,
                addToCache,
                paintColor);
        }

        private static StiScaleImage GetThemeResource(string path,
            int defaultSize = 16,
            StiImageSize size = StiImageSize.Small,
            bool addToCache = true)
        {
            return GetThemeResource(path, defaultSize, defaultSize, size, addToCache);
        }

        private static StiScaleImage GetThemeResource(string imageName,
            int defaultWidth,
            int defaultHeight,
            StiImageSize size = StiImageSize.Small,
            bool addToCache = true)
        {
            // Unlike GetResource, this also passes the light and dark roots, so the helper can
            // pick a themed variant.
            return StiControlsWpfImages.GetThemeResourceInternal(
                assembly, RootPath,
                RootLightPath,
                RootDarkPath,
                ref cacheResources,
                imageName,
                defaultWidth,
                defaultHeight,
                size,
                addToCache);
        }

        private static void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            var isChanged = false;

            if (oldIconSet != StiUXTheme.IconSet)
            {
                oldIconSet = StiUXTheme.IconSet;
                isChanged = true;
            }

            // The app theme is only tracked while the icon set is Default. Example: with Default
            // and Light recorded, a switch to Dark fails the first test, passes this one, records
            // Dark and clears the cache. Under any other icon set a theme switch leaves the cache
            // and oldAppTheme as they are.
            if (oldIconSet == StiUIIconSet.Default && oldAppTheme != StiUXTheme.ActualAppTheme)
            {
                oldAppTheme = StiUXTheme.ActualAppTheme;
                isChanged = true;
            }

            if (isChanged)
                cacheResources.Clear();
        }

        #endregion

        #region Images.Actions
        
		public static class Actions
		{
			public static StiScaleImage ActionReport()
			{
                // Uses the defaults of 16 pixels, small size and caching.
                return GetThemeResource("Actions.ActionReport");
			}
			public static StiScaleImage ActionSendMail()
			{
                return GetThemeResource("Actions.ActionSendMail");
			}
			public static StiScaleImage Logs()
			{
                return GetThemeResource("Actions.Logs");
			}
			public static StiScaleImage OpenWndScheduler()
			{
                return GetThemeResource("Actions.OpenWndScheduler");
			}
		}
		#endregion
	}
}
