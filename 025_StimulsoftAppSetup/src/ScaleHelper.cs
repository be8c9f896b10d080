/*
 * Classifies the screen scale from the display DPI and builds WPF Image elements that load either
 * a base PNG or an "_x2" PNG from the Products resources. The DPI is read once through Win32
 * device-context calls and cached in a static field. Every later call reuses that result.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.App.Setup
{
    public static class ScaleHelper
    {
        #region Fields
        /// <summary>
        /// Stays null until the first GetSystemScaleID call and is never reset afterwards, so a DPI
        /// change during the run is not picked up.
        /// </summary>
        private static SystemScaleID? currentSystemScale = null;
        #endregion

        #region Win32
        [DllImport("User32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("User32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("Gdi32.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        #endregion

        #region Methods
        public static SystemScaleID GetSystemScaleID()
        {
            if (currentSystemScale != null)
                return currentSystemScale.GetValueOrDefault();

            int dpiX, dpiY;
            // A zero window handle requests the device context of the whole screen, which is
            // released right after the two reads.
            var screenDC = GetDC(IntPtr.Zero);
            if (screenDC != IntPtr.Zero)
            {
                // Reads the horizontal and vertical DPI of the screen into dpiX and dpiY.
                dpiX = GetDeviceCaps(screenDC, 88);
                dpiY = GetDeviceCaps(screenDC, 90);
                ReleaseDC(IntPtr.Zero, screenDC);
            }
            else
            {
                // When no screen context is available, the standard 96 DPI is assumed, which maps
                // to x1.
                dpiX = 96;
                dpiY = 96;
            }

            // The larger axis decides the class. For example, 96 gives x1, 120 or 144 gives x2,
            // and 192 still gives x2 because the test is inclusive, while 240 gives x3.
            var dpi = Math.Max(dpiX, dpiY);

            if (dpi <= 96)
                currentSystemScale = SystemScaleID.x1;
            else if (dpi <= 192)
                currentSystemScale = SystemScaleID.x2;
            else
                currentSystemScale = SystemScaleID.x3;

            return currentSystemScale.GetValueOrDefault();
        }

        public static Image SetScaleBitmapImage(string imagePath, double width, double height)
        {
            Stretch stretch;

            // Every scale above x1, including x3, uses the "_x2" file stretched uniformly within
            // width and height. At x1 the base image is drawn at its natural size.
            if ((int)GetSystemScaleID() == (int)SystemScaleID.x1)
            {
                stretch = Stretch.None;
            }
            else
            {
                imagePath = $"{imagePath}_x2";
                stretch = Stretch.Uniform;
            }

            // For example, "Designer" at x2 becomes the pack URI ending in
            // "component/Products/Designer_x2.png".
            imagePath = $"pack://application:,,,/Stimulsoft-App;component/Products/{imagePath}.png";

            // Hit testing is turned off so that clicks reach the element beneath the image.
            return new Image
            {
                Margin = new Thickness(4),
                Width = width,
                Height = height,
                Stretch = stretch,
                Source = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute)),
                IsHitTestVisible = false
            };
        }
        #endregion
    }
}
