/*
 * Holds the palette an owner-drawn viewer control paints with. It covers fore, back and glyph
 * colors for the plain, selected, hot and hot-selected states, plus a separator color, a dark-mode
 * flag, a style and an icon set. Two factories fill it from a dashboard element's style, one for
 * element controls and one for action buttons, and the state getters pick a color from two flags.
 * Assigning Control pushes the current back and fore colors onto that control once.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Viewer.Controls.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Surface;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    public class StiControlColorCollection
    {
        /// <summary>
        /// Control elements get the full state palette from their control style. Any other element
        /// keeps the default state colors and has only fore, back, dark mode and its report's icon
        /// set resolved.
        /// </summary>
        public static StiControlColorCollection GetElementColors(IStiElement element)
        {
            var colors = new StiControlColorCollection();

            if (element is IStiControlElement controlElement)
            {
                var style = StiDashboardStyleHelper.GetControlStyle(controlElement);
                colors.ForeColor = StiDashboardStyleHelper.GetForeColor(element, style.ForeColor, true);
                // Within this method, only this branch passes the back color through
                // StiTransparentColor.Fix.
                colors.BackColor = StiTransparentColor.Fix(StiDashboardStyleHelper.GetBackColor(element, style.BackColor));
                colors.GlyphColor = style.GlyphColor;
                colors.SelectedForeColor = style.SelectedForeColor;
                colors.SelectedBackColor = style.SelectedBackColor;
                colors.SelectedGlyphColor = style.SelectedGlyphColor;
                colors.HotForeColor = style.HotForeColor;
                colors.HotBackColor = style.HotBackColor;
                colors.HotGlyphColor = style.HotGlyphColor;
                colors.HotSelectedForeColor = style.HotSelectedForeColor;
                colors.HotSelectedBackColor = style.HotSelectedBackColor;
                colors.HotSelectedGlyphColor = style.HotSelectedGlyphColor;
                colors.SeparatorColor = style.SeparatorColor;
                colors.IsDarkMode = StiDashboardStyleHelper.IsDarkStyle(element);

                return colors;
            }
            else
            {
                colors.ForeColor = StiDashboardStyleHelper.GetForeColor(element, colors.ForeColor, true);
                colors.BackColor = StiDashboardStyleHelper.GetBackColor(element, colors.BackColor);
                colors.IsDarkMode = StiDashboardStyleHelper.IsDarkStyle(element);
                // Falls back to Monoline when there is no report, no toolbar options or no icon
                // set; the control-element branch above leaves the Monoline default in place.
                colors.IconSet = element?.Report?.PreviewToolBarOptions?.DashboardIconSet ?? StiDashboardViewerUIIconSet.Monoline;

                return colors;
            }
        }

        /// <summary>
        /// An explicit isDarkMode overrides the element's style; when it is omitted, it is derived
        /// from the element.
        /// </summary>
        public static StiControlColorCollection GetActionColors(IStiElement element = null, bool? isDarkMode = null)
        {
            isDarkMode ??= StiDashboardStyleHelper.IsDarkStyle(element);

            var colors = new StiControlColorCollection();

            var style = StiDashboardStyleHelper.GetControlStyle(element);
            colors.ForeColor = StiDashboardStyleHelper.GetForeColor(element, style.ForeColor, true);

            if (element is IStiDashboard)
                colors.BackColor = StiTransparentColor.Fix(StiDashboardStyleHelper.GetDashboardBackColor((IStiSurface)(element as IStiDashboard)));
            else 
            {
                // An element whose back color alpha is below 3 (for example, fully transparent at
                // alpha 0) borrows the back color of the dashboard page it sits on. An alpha of 3
                // or more uses the element's style back color.
                if (element is IStiBackColor ibc && ibc.BackColor.A < 3)                
                    colors.BackColor = StiTransparentColor.Fix(StiDashboardStyleHelper.GetDashboardBackColor((IStiSurface)(element.Page as IStiDashboard)));
                else
                    colors.BackColor = StiTransparentColor.Fix(StiDashboardStyleHelper.GetBackColor(element, style.BackColor));

            }

            // With no element and dark mode on, the back and state colors come from the StiUX
            // palette instead of a style; the fore and separator colors still come from the style.
            if (element == null && isDarkMode.GetValueOrDefault())
            {
                colors.BackColor = StiUX.Background;
                colors.GlyphColor = StiUX.InputGlyph;                
                colors.SelectedForeColor = StiUX.ItemForegroundSelected;
                colors.SelectedBackColor = StiUX.ItemBackgroundSelected;
                colors.SelectedGlyphColor = StiUX.InputGlyph;
                colors.HotForeColor = StiUX.ItemForegroundMouseOver;
                colors.HotBackColor = StiUX.ItemBackgroundMouseOver;
                colors.HotGlyphColor = StiUX.InputGlyph;
                colors.HotSelectedForeColor = StiUX.ItemForegroundMouseOver;
                colors.HotSelectedBackColor = StiUX.ItemBackgroundMouseOver;
                colors.HotSelectedGlyphColor = StiUX.InputGlyph;
            }
            else
            {
                colors.GlyphColor = style.GlyphColor;
                colors.SelectedForeColor = style.SelectedForeColor;
                colors.SelectedBackColor = style.SelectedBackColor;
                colors.SelectedGlyphColor = style.SelectedGlyphColor;
                colors.HotForeColor = style.HotForeColor;
                colors.HotBackColor = style.HotBackColor;
                colors.HotGlyphColor = style.HotGlyphColor;
                colors.HotSelectedForeColor = style.HotSelectedForeColor;
                colors.HotSelectedBackColor = style.HotSelectedBackColor;
                colors.HotSelectedGlyphColor = style.HotSelectedGlyphColor;
            }

            // Dark dashboards then replace the selected, hot and hot-selected back colors: one set
            // for the Office2013DarkBlue style, another for every other dark style.
            if (element is IStiDashboard && isDarkMode.GetValueOrDefault())
            {
                if (StiDashboardStyleHelper.GetStyle(element) == StiElementStyleIdent.Office2013DarkBlue)
                {
                    colors.SelectedBackColor = StiColor.Get("113344");
                    colors.HotBackColor = StiColor.Get("235e6d");
                    colors.HotSelectedBackColor = StiColor.Get("#f0621e");
                }
                else
                {
                    colors.SelectedBackColor = StiColor.Get("414141");
                    colors.HotBackColor = StiColor.Get("1f1f1f");
                    colors.HotSelectedBackColor = StiColor.Get("494949");
                }
            }

            // These run in every case, after the overrides above.
            colors.SeparatorColor = style.SeparatorColor;
            colors.IsDarkMode = isDarkMode.GetValueOrDefault();
            colors.IconSet = element?.Report?.PreviewToolBarOptions?.DashboardIconSet ?? StiDashboardViewerUIIconSet.Monoline;
            colors.StyleIdent = StiDashboardStyleHelper.GetStyle(element);

            return colors;
        }

        /// <summary>
        /// These defaults apply to any state a factory leaves unset, and to collections built with
        /// the constructor.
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

        public bool IsDarkMode { get; set; }

        public StiElementStyleIdent StyleIdent { get; set; }

        public StiDashboardViewerUIIconSet IconSet { get; set; } = StiDashboardViewerUIIconSet.Monoline;

        private Control control;
        /// <summary>
        /// Setting a non-null control copies the current back and fore colors onto it, each through
        /// StiTransparentColor.Fix. Later color changes are not pushed, so colors must be set
        /// before binding; null only clears the reference.
        /// </summary>
        public Control Control
        {
            get
            {
                return this.control;
            }
            set
            {
                this.control = value;
                if (this.control != null)
                {
                    this.control.BackColor = StiTransparentColor.Fix(this.BackColor);
                    this.control.ForeColor = StiTransparentColor.Fix(this.ForeColor);
                }
            }
        }

        public StiControlColorCollection(Control control = null)
        {
            this.Control = control;
        }

        /// <summary>
        /// Order matters: the hot-selected case must be checked first or it would fall into the
        /// selected-only branch.
        /// </summary>
        /// <summary>
        /// The plain colors (neither selected nor hot) and the glyph color by the hot state alone.
        /// </summary>
        public Color GetForeColor() => GetForeColor(false, false);

        public Color GetBackColor() => GetBackColor(false, false);

        public Color GetGlyphColor(bool isHot) => GetGlyphColor(false, isHot);

        /// <summary>
        /// For example, (true, true) gives HotSelectedForeColor, (true, false) gives
        /// SelectedForeColor, (false, true) gives HotForeColor, and (false, false) gives ForeColor.
        /// </summary>
        public Color GetForeColor(bool isSelected, bool isHot)
        {
            if (isSelected && isHot)
                return this.HotSelectedForeColor;

            if (isSelected)
                return this.SelectedForeColor;

            if (isHot)
                return this.HotForeColor;

            return this.ForeColor;
        }

        /// <summary>
        /// Same four-way choice for back colors. StiActionCheckBox.PaintBackground passes false for
        /// isSelected, so it only reaches HotBackColor or BackColor.
        /// </summary>
        public Color GetBackColor(bool isSelected, bool isHot)
        {
            if (isSelected && isHot)
                return this.HotSelectedBackColor;

            if (isSelected)
                return this.SelectedBackColor;

            if (isHot)
                return this.HotBackColor;

            return this.BackColor;
        }

        /// <summary>
        /// Same four-way choice for glyph colors; the one-flag overload above treats the control as
        /// unselected.
        /// </summary>
        public Color GetGlyphColor(bool isSelected, bool isHot)
        {
            if (isSelected && isHot)
                return this.HotSelectedGlyphColor;

            if (isSelected)
                return this.SelectedGlyphColor;

            if (isHot)
                return this.HotGlyphColor;

            return this.GlyphColor;
        }

        public Color GetSeparatorColor()
        {
            return this.SeparatorColor;
        }
    }

    /// <summary>
    /// A lighter holder for one fore, back and glyph color with no state variants. The
    /// parameterless constructor uses the element default colors, with the foreground color
    /// doubling as the glyph color.
    /// </summary>
    public class StiControlColorSet
    {
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color GlyphColor { get; set; }

        public StiControlColorSet()
        {
            this.ForeColor = StiElementConsts.ForegroundColor;
            this.BackColor = StiElementConsts.BackgroundColor;
            this.GlyphColor = StiElementConsts.ForegroundColor;
        }

        public StiControlColorSet(Color foreColor, Color backColor, Color glyphColor)
        {
            this.ForeColor = foreColor;
            this.BackColor = backColor;
            this.GlyphColor = glyphColor;
        }
    }
}
