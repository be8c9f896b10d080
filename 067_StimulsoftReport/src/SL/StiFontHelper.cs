/*
 * Measures text for layout by loading font and text settings into one shared, lazily created WPF
 * TextBlock and reading its ActualWidth and ActualHeight. Each measuring method sets the width
 * limits, font family, size, weight, style, wrapping and text before reading, because the block
 * keeps whatever the previous call left on it. The two list methods return fixed font names and
 * sizes.
 */
using System;
using Stimulsoft.Report.Events;
using System.Drawing;
using System.Windows.Controls;

using SWControl = System.Windows.Controls.Control;
using SWMedia = System.Windows.Media;
using SWInput = System.Windows.Input;
using Stimulsoft.Report.SL.Helpers;

namespace Stimulsoft.Report.SL
{
	/// <summary>
	/// The class describes a utils.
	/// </summary>        
	public sealed class StiFontHelper
	{	    
        #region Methods
        /// <summary>
        /// Builds a new array on every call, so a caller may change it without affecting other
        /// callers.
        /// </summary>
        public static string[] GetSystemFonts()
        {
            return new string[] {"Arial", "Arial Black", "Arial Unicode MS", "Calibri", "Cambria", "Cambria Math", "Candara", "Comic Sans MS", "Consolas", "Constantia", "Corbel", "Courier New",
                "Segoe UI", "Tahoma", "Georgia", "Lucida Sans Unicode", "Times New Roman", "Trebuchet MS", "Verdana", "Webdings", "Wingdings 2", "Wingdings 3"};
        }

        /// <summary>
        /// Sizes come back as strings, running from 5 to 72.
        /// </summary>
        public static string[] GetSizesFont()
        {
            return new string[] { "5", "6", "7", "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "28", "36", "48", "72" };
        }

        /// <summary>
        /// Shared measuring block for all methods below; it is created on first use and not
        /// replaced afterwards.
        /// </summary>
        private static System.Windows.Controls.TextBlock testTextBlock;
        /// <summary>
        /// Uses the fixed sample "Test", so the result depends only on the font settings.
        /// </summary>
        public static float GetFontHeight(System.Drawing.Font font)
        {
            if (StiFontHelper.testTextBlock == null)
                StiFontHelper.testTextBlock = new System.Windows.Controls.TextBlock();

            StiFontHelper.testTextBlock.MaxWidth = 0;
            // A NaN Width means automatic width in WPF, so the block sizes itself to the text.
            StiFontHelper.testTextBlock.Width = double.NaN;

            StiFontHelper.testTextBlock.Text = "Test";
            StiFontHelper.testTextBlock.FontFamily = new System.Windows.Media.FontFamily(font.Name);
            StiFontHelper.testTextBlock.FontSize = font.Size;
            // Only bold and italic are carried over from the Font; other style flags, such as
            // underline, do not affect the measurement.
            if (font.Bold)
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Bold;
            else
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Normal;

            if (font.Italic)
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Italic;
            else
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Normal;

            StiFontHelper.testTextBlock.TextWrapping = System.Windows.TextWrapping.NoWrap;

            return (float)StiFontHelper.testTextBlock.ActualHeight;
        }

        /// <summary>
        /// Same setup as GetFontHeight but with the caller's text, and it returns the width.
        /// </summary>
        public static float GetFontWidth(System.Drawing.Font font, string text)
        {
            if (StiFontHelper.testTextBlock == null)
                StiFontHelper.testTextBlock = new System.Windows.Controls.TextBlock();

            StiFontHelper.testTextBlock.MaxWidth = 0;
            StiFontHelper.testTextBlock.Width = double.NaN;

            StiFontHelper.testTextBlock.Text = text;
            StiFontHelper.testTextBlock.FontFamily = new System.Windows.Media.FontFamily(font.Name);
            StiFontHelper.testTextBlock.FontSize = font.Size;
            if (font.Bold)
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Bold;
            else
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Normal;

            if (font.Italic)
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Italic;
            else
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Normal;

            StiFontHelper.testTextBlock.TextWrapping = System.Windows.TextWrapping.NoWrap;

            return (float)StiFontHelper.testTextBlock.ActualWidth;
        }

        /// <summary>
        /// Uses the text info's own font name, size, bold and italic flags, and returns width and
        /// height without padding.
        /// </summary>
        public static System.Windows.Size GetFontSize(StiTextInfo textInfo)
        {
            if (StiFontHelper.testTextBlock == null)
                StiFontHelper.testTextBlock = new System.Windows.Controls.TextBlock();

            StiFontHelper.testTextBlock.MaxWidth = 0;
            StiFontHelper.testTextBlock.Width = double.NaN;

            StiFontHelper.testTextBlock.FontFamily = new System.Windows.Media.FontFamily(textInfo.FontName);
            StiFontHelper.testTextBlock.FontSize = textInfo.FontSize;
            if (textInfo.FontStyleBold)
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Bold;
            else
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Normal;

            if (textInfo.FontStyleItalic)
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Italic;
            else
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Normal;

            StiFontHelper.testTextBlock.Text = textInfo.Text;
            StiFontHelper.testTextBlock.TextWrapping = System.Windows.TextWrapping.NoWrap;

            return new System.Windows.Size(StiFontHelper.testTextBlock.ActualWidth, StiFontHelper.testTextBlock.ActualHeight); 
        }

        /// <summary>
        /// Like the StiTextInfo overload but driven by a Font, with 2 units added to the width; for
        /// example, a measured 40 by 15 comes back as 42 by 15.
        /// </summary>
        public static System.Windows.Size GetFontSize(System.Drawing.Font font, string text)
        {
            if (StiFontHelper.testTextBlock == null)
                StiFontHelper.testTextBlock = new System.Windows.Controls.TextBlock();

            StiFontHelper.testTextBlock.MaxWidth = 0;
            StiFontHelper.testTextBlock.Width = double.NaN;

            StiFontHelper.testTextBlock.FontFamily = new System.Windows.Media.FontFamily(font.Name);
            StiFontHelper.testTextBlock.FontSize = font.Size;
            if (font.Bold)
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Bold;
            else
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Normal;

            if (font.Italic)
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Italic;
            else
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Normal;

            StiFontHelper.testTextBlock.Text = text;
            StiFontHelper.testTextBlock.TextWrapping = System.Windows.TextWrapping.NoWrap;

            return new System.Windows.Size(StiFontHelper.testTextBlock.ActualWidth + 2, StiFontHelper.testTextBlock.ActualHeight);
        }

        /// <summary>
        /// Holds the block to exactly maxWidth, so with WordWrap on, the height grows with the
        /// number of wrapped lines. Both returned dimensions get 2 added.
        /// </summary>
        public static Stimulsoft.Base.Drawing.SizeD GetFontSizeD(
            double maxWidth, System.Drawing.Font font, Stimulsoft.Report.Components.StiText textBox)
        {
            if (StiFontHelper.testTextBlock == null)
                StiFontHelper.testTextBlock = new System.Windows.Controls.TextBlock();

            StiFontHelper.testTextBlock.MaxWidth = maxWidth;
            StiFontHelper.testTextBlock.Width = maxWidth;

            StiFontHelper.testTextBlock.FontFamily = new System.Windows.Media.FontFamily(font.Name);
            // The font size is scaled by 1.3 before measuring; for example, 10 becomes 13.
            StiFontHelper.testTextBlock.FontSize = font.Size * 1.3d;

            if (font.Bold)
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Bold;
            else
                StiFontHelper.testTextBlock.FontWeight = System.Windows.FontWeights.Normal;

            if (font.Italic)
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Italic;
            else
                StiFontHelper.testTextBlock.FontStyle = System.Windows.FontStyles.Normal;

            // Wrapping follows the component's WordWrap flag; the other measuring methods here
            // never wrap.
            StiFontHelper.testTextBlock.TextWrapping = textBox.WordWrap ? System.Windows.TextWrapping.Wrap : System.Windows.TextWrapping.NoWrap;
            StiFontHelper.testTextBlock.Text = textBox.Text.Value;

            return new Stimulsoft.Base.Drawing.SizeD(StiFontHelper.testTextBlock.ActualWidth + 2, StiFontHelper.testTextBlock.ActualHeight + 2);
        }        
		#endregion 
	}
}
