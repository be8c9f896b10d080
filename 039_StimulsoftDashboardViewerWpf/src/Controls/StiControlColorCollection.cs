/*
 * Turns a dashboard element's style into fore, back and glyph colors for four control states
 * (normal, selected, hot and hot-selected), and answers which color applies to a given state.
 * GetElementColors and GetActionColors each build a fresh instance and fill it from
 * StiDashboardStyleHelper. The Get...Color methods then choose among the stored values using two
 * flags. Assigning Control copies BackColor and ForeColor onto that WinForms control once, so
 * colors changed later reach it only if Control is assigned again.
 */
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    public class StiControlColorCollection
    {
        #region Methods
        /// <summary>
        /// An IStiControlElement gets every state color and the separator from its control style.
        /// Any other element gets only ForeColor, BackColor and IsDarkMode resolved, and its
        /// remaining state colors keep the property defaults.
        /// </summary>
        public static StiControlColorCollection GetElementColors(IStiElement element)
        {
            var res = new StiControlColorCollection();
            var controlElement = element as Report.Dashboard.IStiControlElement;

            if (controlElement != null)
            {
                var style = StiDashboardStyleHelper.GetControlStyle(controlElement);

                res.ForeColor = StiDashboardStyleHelper.GetForeColor(element, style.ForeColor, true, true);


                // Only this branch passes the back color through Fix, so it is always opaque here;
                // the non-control branch keeps whatever alpha the helper returns.
                res.BackColor = Fix(StiDashboardStyleHelper.GetBackColor(element, style.BackColor));
                res.GlyphColor = style.GlyphColor;
                res.SelectedForeColor = style.SelectedForeColor;
                res.SelectedBackColor = style.SelectedBackColor;
                res.SelectedGlyphColor = style.SelectedGlyphColor;
                res.HotForeColor = style.HotForeColor;
                res.HotBackColor = style.HotBackColor;
                res.HotGlyphColor = style.HotGlyphColor;
                res.HotSelectedForeColor = style.HotSelectedForeColor;
                res.HotSelectedBackColor = style.HotSelectedBackColor;
                res.HotSelectedGlyphColor = style.HotSelectedGlyphColor;
                res.SeparatorColor = style.SeparatorColor;

                res.IsDarkMode = StiDashboardStyleHelper.IsDarkStyle(element);

                return res;
            }

            // The starting colors here are the property initializer defaults, because no style was
            // read for this element.
            res.ForeColor = StiDashboardStyleHelper.GetForeColor(element, res.ForeColor, true, true);
            res.BackColor = StiDashboardStyleHelper.GetBackColor(element, res.BackColor);
            res.IsDarkMode = StiDashboardStyleHelper.IsDarkStyle(element);

            return res;
        }

        /// <summary>
        /// Keeps the RGB channels and raises alpha to 255 when it is lower; e.g. ARGB(128, 10, 20,
        /// 30) becomes ARGB(255, 10, 20, 30), so a translucent color is replaced rather than
        /// blended.
        /// </summary>
        private static Color Fix(Color color)
        {
            return (color.A < 0xFF) ? Color.FromArgb(0xFF, color.R, color.G, color.B) : color;
        }

        /// <summary>
        /// Unlike GetElementColors, this always takes the full style whatever the element type, and
        /// it accepts null through its default argument. A dashboard's back color comes from the
        /// dashboard back color lookup instead of the element back color, and both are made opaque.
        /// </summary>
        public static StiControlColorCollection GetActionColors(IStiElement element = null)
        {
            var colorTable = new StiControlColorCollection();
            var style = StiDashboardStyleHelper.GetControlStyle(element);
            var isDarkStyle = StiDashboardStyleHelper.IsDarkStyle(element);

            colorTable.ForeColor = StiDashboardStyleHelper.GetForeColor(element, style.ForeColor, true, true);

            if (element is Report.Dashboard.IStiDashboard)
            {
                colorTable.BackColor = Fix(StiDashboardStyleHelper.GetDashboardBackColor(element as Report.Dashboard.IStiDashboard, true));
            }
            else
            {
                colorTable.BackColor = Fix(StiDashboardStyleHelper.GetBackColor(element, style.BackColor));
            }
            
            colorTable.GlyphColor = style.GlyphColor;
            colorTable.SelectedForeColor = style.SelectedForeColor;
            colorTable.SelectedBackColor = style.SelectedBackColor;
            colorTable.SelectedGlyphColor = style.SelectedGlyphColor;
            colorTable.HotForeColor = style.HotForeColor;
            colorTable.HotBackColor = style.HotBackColor;
            colorTable.HotGlyphColor = style.HotGlyphColor;
            colorTable.HotSelectedForeColor = style.HotSelectedForeColor;
            colorTable.HotSelectedBackColor = style.HotSelectedBackColor;
            colorTable.HotSelectedGlyphColor = style.HotSelectedGlyphColor;

            // Dark dashboards replace the style's selected, hot and hot-selected back colors with
            // fixed values: one set for the DarkTurquoise style and another for every other dark
            // style. Fore and glyph colors keep their style values.
            if (element is Report.Dashboard.IStiDashboard && isDarkStyle)
            {
                if (StiDashboardStyleHelper.GetStyle(element) == StiElementStyleIdent.DarkTurquoise)
                {
                    colorTable.SelectedBackColor = StiColor.Get("113344");
                    colorTable.HotBackColor = StiColor.Get("235e6d");
                    colorTable.HotSelectedBackColor = StiColor.Get("#f0621e");
                }
                else
                {
                    colorTable.SelectedBackColor = StiColor.Get("414141");
                    colorTable.HotBackColor = StiColor.Get("1f1f1f");
                    colorTable.HotSelectedBackColor = StiColor.Get("494949");
                }
            }

            colorTable.SeparatorColor = style.SeparatorColor;

            colorTable.IsDarkMode = isDarkStyle;
            
            return colorTable;
        }

        /// <summary>
        /// The three lookups share one priority: selected and hot together win, then selected, then
        /// hot, then the normal color. For example, GetForeColor(true, false) returns
        /// SelectedForeColor.
        /// </summary>
        public Color GetForeColor(bool isSelected, bool isHot)
        {
            if (isSelected && isHot) return HotSelectedForeColor;
            else if (isSelected) return SelectedForeColor;
            else if (isHot) return HotForeColor;
            else return ForeColor;
        }

        public Color GetBackColor(bool isSelected, bool isHot)
        {
            if (isSelected && isHot) return HotSelectedBackColor;
            else if (isSelected) return SelectedBackColor;
            else if (isHot) return HotBackColor;
            else return BackColor;
        }

        public Color GetGlyphColor(bool isSelected, bool isHot)
        {
            if (isSelected && isHot) return HotSelectedGlyphColor;
            else if (isSelected) return SelectedGlyphColor;
            else if (isHot) return HotGlyphColor;
            else return GlyphColor;
        }
        #endregion

        #region Properties
        public bool IsDarkMode { get; set; }

        private Control control;
        /// <summary>
        /// The setter pushes BackColor and ForeColor only at assignment and only to a non-null
        /// control; later color changes are not forwarded.
        /// </summary>
        public Control Control
        {
            get
            {
                return control;
            }
            set
            {
                control = value;

                if (control != null)
                {
                    control.BackColor = BackColor;
                    control.ForeColor = ForeColor;
                }
            }
        }

        /// <summary>
        /// These defaults apply until a factory method overwrites them: element constants for
        /// normal colors, system colors for the selected and hot states.
        /// </summary>
        public Color ForeColor { get; set; } = StiElementConsts.ForegroundColor;

        public Color BackColor { get; set; } = StiElementConsts.BackgroundColor;

        public Color GlyphColor { get; set; } = StiElementConsts.ForegroundColor;

        public Color SelectedForeColor { get; set; } = SystemColors.HighlightText;

        public Color SelectedBackColor { get; set; } = SystemColors.Highlight;

        public Color SelectedGlyphColor { get; set; } = Color.DimGray;

        public Color HotForeColor { get; set; } = SystemColors.ActiveCaptionText;

        public Color HotBackColor { get; set; } = SystemColors.ActiveCaption;

        public Color HotGlyphColor { get; set; } = Color.DimGray;

        public Color HotSelectedForeColor { get; set; } = SystemColors.MenuText;

        public Color HotSelectedBackColor { get; set; } = SystemColors.MenuHighlight;

        public Color HotSelectedGlyphColor { get; set; } = Color.DimGray;

        public Color SeparatorColor { get; set; } = Color.LightGray;
        #endregion

        #region Constructor
        /// <summary>
        /// Property initializers run before this body, so a control passed here receives the
        /// default colors, not style colors.
        /// </summary>
        public StiControlColorCollection(Control control = null)
        {
            Control = control;
        }
        #endregion
    }
}
