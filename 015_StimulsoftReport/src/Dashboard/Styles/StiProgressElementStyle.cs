using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the progress elements of a dashboard.
    /// </summary>
    public class StiProgressElementStyle : StiBaseStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }

        /// <summary>
        /// The name of the style in the galleries.
        /// </summary>
        public virtual string LocalizedName => StiLocalization.Get("PropertyEnum", "StiElementStyleIdent" + Ident);

        /// <summary>
        /// The tooltips of the elements of the style in the viewer: the back and text of its controls, square corners and
        /// a line of its separator color.
        /// </summary>
        public virtual Stimulsoft.Base.Drawing.StiBrush ToolTipBrush => new Stimulsoft.Base.Drawing.StiSolidBrush(StiControlElementStyle.Get(Ident).BackColor);

        public virtual Stimulsoft.Base.Drawing.StiBrush ToolTipTextBrush => new Stimulsoft.Base.Drawing.StiSolidBrush(StiControlElementStyle.Get(Ident).ForeColor);

        public virtual Stimulsoft.Base.Drawing.StiCornerRadius ToolTipCornerRadius => new Stimulsoft.Base.Drawing.StiCornerRadius();

        public virtual Stimulsoft.Base.Drawing.StiSimpleBorder ToolTipBorder => new Stimulsoft.Base.Drawing.StiSimpleBorder(
            Stimulsoft.Base.Drawing.StiBorderSides.All, StiControlElementStyle.Get(Ident).SeparatorColor, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid);
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A progress element takes the built-in style of the ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiProgressElement;
            if (element == null) return;

            element.Style = Ident;
            element.CustomStyleName = string.Empty;
        }

        /// <summary>
        /// The track (the part of the progress not reached), the band (the part reached) and the colors
        /// of the series where each takes its own: those of the style.
        /// </summary>
        public Color TrackColor => GalleryTrackColor;

        public Color BandColor => GalleryBandColor;

        public Color[] SeriesColors => new[] { BandColor, Color.FromArgb(160, BandColor), Color.FromArgb(90, BandColor) };

        /// <summary>
        /// The track of the progress in the galleries.
        /// </summary>
        protected virtual Color GalleryTrackColor => StiControlElementStyle.Get(Ident).SeparatorColor;

        /// <summary>
        /// The band of the progress in the galleries (the style's accent).
        /// </summary>
        protected virtual Color GalleryBandColor => StiControlElementStyle.Get(Ident).SelectedBackColor;

        /// <summary>
        /// The text of the progress in the galleries.
        /// </summary>
        protected virtual Color GalleryForeColor => StiControlElementStyle.Get(Ident).ForeColor;

        /// <summary>
        /// The back of the tile in the galleries.
        /// </summary>
        protected virtual Color GalleryBackColor => StiControlElementStyle.Get(Ident).BackColor;

        /// <summary>
        /// Draws the tile of the style in a gallery: a progress of 75 percent as the mode shows it (a ring, a pie, a
        /// bar or the value alone).
        /// </summary>
        public virtual void DrawStyleForGallery(Graphics g, Rectangle rect, StiProgressElementMode mode)
        {
            using (var brush = new SolidBrush(GalleryBackColor))
                g.FillRectangle(brush, rect);

            var size = System.Math.Max(4, System.Math.Min(rect.Width, rect.Height) - 8);
            var circle = new Rectangle(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
            var oldSmoothing = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            switch (mode)
            {
                case StiProgressElementMode.Circle:
                    using (var pen = new Pen(GalleryTrackColor, size / 8f))
                        g.DrawEllipse(pen, circle);
                    using (var pen = new Pen(GalleryBandColor, size / 8f))
                        g.DrawArc(pen, circle, -90, 270);
                    break;

                case StiProgressElementMode.Pie:
                    using (var brush = new SolidBrush(GalleryTrackColor))
                        g.FillEllipse(brush, circle);
                    using (var brush = new SolidBrush(GalleryBandColor))
                        g.FillPie(brush, circle, -90, 270);
                    break;

                case StiProgressElementMode.Linear:
                    var bar = new Rectangle(rect.X + 6, rect.Y + rect.Height / 2 - 4, rect.Width - 12, 8);
                    using (var brush = new SolidBrush(GalleryTrackColor))
                        g.FillRectangle(brush, bar);
                    using (var brush = new SolidBrush(GalleryBandColor))
                        g.FillRectangle(brush, bar.X, bar.Y, bar.Width * 3 / 4, bar.Height);
                    break;
            }
            g.SmoothingMode = oldSmoothing;

            if (mode == StiProgressElementMode.Linear) return;

            using (var font = new Font("Arial", mode == StiProgressElementMode.Value ? 14f : 8f))
            using (var brush = new SolidBrush(mode == StiProgressElementMode.Pie ? GalleryBackColor : GalleryForeColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString("75%", font, brush, rect, format);
        }
        #endregion

        public StiProgressElementStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
