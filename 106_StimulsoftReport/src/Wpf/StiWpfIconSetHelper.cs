using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using FontStyle = System.Drawing.FontStyle;
using Color = System.Windows.Media.Color;
using Brush = System.Windows.Media.Brush;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;
using Control = System.Windows.Controls.Control;

namespace Stimulsoft.Report.Wpf
{
    public static class StiWpfIconSetHelper
    {
        private static System.Reflection.Assembly assembly;

        /// <summary>
        /// The result array matches the icon set one to one; StiIcon.None entries become null.
        /// </summary>
        public static System.Windows.Controls.Image[] GetIcons(StiIconSet iconSet)
        {
            var icons = Stimulsoft.Report.Components.StiIconSetHelper.GetIconSet(iconSet);
            var imageSets = new System.Windows.Controls.Image[icons.Length];

            int index = 0;
            foreach (StiIcon icon in icons)
            {
                imageSets[index] = GetImage(icon);
                index++;
            }

            return imageSets;
        }

        public static System.Windows.Controls.Image GetImage(StiIcon icon)
        {
            if (icon == StiIcon.None) return null;
            return new System.Windows.Controls.Image()
            {
                Source = GetImageSource(icon.ToString()),
                Width = 18,
                Height = 18
            };
        }

        public static System.Windows.Media.Imaging.BitmapSource GetImageSource(StiIcon icon)
        {
            if (assembly == null)
                InitAssembly();

            // Icons are embedded PNG resources in the report assembly and are named after the enum value.
            var stream = assembly.GetManifestResourceStream(string.Format("Stimulsoft.Report.Components.Indicators.Images.{0}.png", icon.ToString()));
            // No icon pictures ship: a missing one is a blank placeholder of the icon's size (16x16).
            var imageReport = stream != null ? new System.Drawing.Bitmap(stream) : new System.Drawing.Bitmap(16, 16);
            return StiImageHelper.GetWpfBitmapImageFromImage(imageReport);
        }

        private static System.Windows.Media.Imaging.BitmapSource GetImageSource(string name)
        {            
            if (assembly == null)
                InitAssembly();

            var stream = assembly.GetManifestResourceStream(string.Format("Stimulsoft.Report.Components.Indicators.Images.{0}.png", name));
            // No icon pictures ship: a missing one is a blank placeholder of the icon's size (16x16).
            var imageReport = stream != null ? new System.Drawing.Bitmap(stream) : new System.Drawing.Bitmap(16, 16);
            return StiImageHelper.GetWpfBitmapImageFromImage(imageReport);
        }

        /// <summary>
        /// The assembly is resolved lazily and cached for all later lookups.
        /// </summary>
        private static void InitAssembly()
        {
            Type type = typeof(StiReport);
            assembly = type.Assembly;
        }

    }
}
