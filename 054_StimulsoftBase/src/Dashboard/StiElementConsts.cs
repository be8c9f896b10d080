using System.Drawing;

namespace Stimulsoft.Base.Dashboard
{
    /// <summary>
    /// Sizes and limits that the dashboard elements share.
    /// </summary>
    public static class StiElementConsts
    {
        #region Consts
        public static Color ForegroundColor = Color.FromArgb(50, 50, 50);

        public static Color BackgroundColor = Color.White;
        #endregion

        #region Methods
        /// <summary>
        /// The height of one line of the font, in pixels.
        /// </summary>
        public static double GetFontHeight(Font font)
        {
            return font.GetHeight();
        }
        #endregion

        /// <summary>
        /// A font of the elements: its family, size and color, made as a GDI font for a zoom.
        /// </summary>
        public class ElementFont
        {
            public string Name { get; }

            public float Size { get; }

            public Color Color { get; }

            public Color SelectedColor { get; }

            /// <summary>
            /// The font at the zoom; a size given overrides this font's size, a base font its family and style.
            /// </summary>
            public Font GetGdiFont(double zoom = 1, float? size = null, Font baseFont = null)
            {
                var fontSize = (float)((size ?? baseFont?.Size ?? Size) * zoom);
                if (fontSize <= 0) fontSize = 1;

                return baseFont != null
                    ? new Font(baseFont.FontFamily, fontSize, baseFont.Style)
                    : new Font(Name, fontSize);
            }

            public ElementFont(string name, float size, Color color, Color selectedColor)
            {
                Name = name;
                Size = size;
                Color = color;
                SelectedColor = selectedColor;
            }
        }

        /// <summary>
        /// The "drag a column here" texts of empty elements.
        /// </summary>
        public static class DragDrop
        {
            public static ElementFont Font = new ElementFont("Arial", 10, Color.DimGray, Color.DimGray);
        }

        /// <summary>
        /// The highlight of a place where a column can be dropped.
        /// </summary>
        public static class Highlight
        {
            public static Color Color = Color.FromArgb(0, 120, 215);
        }

        public static class Table
        {
            public static ElementFont Font = new ElementFont("Arial", 10, Color.FromArgb(50, 50, 50), Color.White);

            public static Color BorderColor = Color.FromArgb(200, 200, 200);

            /// <summary>
            /// The height of a row of one line of the font at the zoom, with its top and bottom padding.
            /// </summary>
            public static double GetHeight(Font font, double zoom)
            {
                return (GetFontHeight(font) + 8) * zoom;
            }

            public static class CheckBoxCell
            {
                public static Color CheckColor = Color.FromArgb(50, 50, 50);

                public static Color IndeterminateCheckColor = Color.FromArgb(150, 150, 150);

                public static Color SelectedBorderColor = Color.White;

                public static Color SelectedIndeterminateCheckColor = Color.FromArgb(220, 220, 220);
            }
        }

        public static class ListBox
        {
            public static int ItemHeight = 30;

            public static int CheckBoxWidth = 24;
        }

        public static class TreeView
        {
            public static int ItemHeight = 30;
        }
    }
}
