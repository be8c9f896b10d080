using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// What the designers' ribbons and toolbars read from and set on the selection of a container (the current page):
    /// each getter answers the value of the first selected component that has it (null when none has it), each setter
    /// changes every selected component that has it and is not locked.
    /// </summary>
    public partial class StiContainer
    {
        #region Methods.Selected
        private List<StiComponent> GetSelectedList()
        {
            return GetSelectedComponents().ToList();
        }

        private IEnumerable<T> GetSelectedUnlocked<T>()
        {
            return GetSelectedList().Where(c => !c.Locked).OfType<T>();
        }
        #endregion

        #region Methods.Dock
        /// <summary>
        /// Returns the dock style of the selected components, or null when they differ or none can dock.
        /// </summary>
        public object GetDockStyle()
        {
            object result = null;
            var first = true;
            foreach (var comp in GetSelectedList())
            {
                var value = comp.Dockable ? (object)comp.DockStyle : null;
                if (first)
                {
                    result = value;
                    first = false;
                }
                else if (!Equals(result, value))
                    return null;
            }
            return result;
        }

        /// <summary>
        /// Docks the selected components that can dock.
        /// </summary>
        public void SetDockStyle(StiDockStyle dockStyle)
        {
            foreach (var comp in GetSelectedList().Where(c => c.Dockable && !c.Locked))
                comp.DockStyle = dockStyle;
        }
        #endregion

        #region Methods.Font
        public object GetFont()
        {
            return GetSelectedList().OfType<IStiFont>().FirstOrDefault()?.Font;
        }

        public void SetFont(Font font)
        {
            foreach (var comp in GetSelectedUnlocked<IStiFont>())
                comp.Font = font;
        }

        /// <summary>
        /// Takes into the font of each selected component only the parts of the given font that are asked for
        /// (family, size, and each of bold, italic, underline, strikeout); the other parts stay.
        /// </summary>
        public void SetFont(Font font, bool setFontFamily, bool setSize, bool setStyleBold, bool setStyleItalic,
            bool setStyleUnderline, bool setStyleStrikeout)
        {
            foreach (var comp in GetSelectedUnlocked<IStiFont>())
            {
                var old = comp.Font;
                var family = setFontFamily || old == null ? font.FontFamily : old.FontFamily;
                var size = setSize || old == null ? font.Size : old.Size;

                var style = old?.Style ?? font.Style;
                style = TakeStyle(style, font.Style, FontStyle.Bold, setStyleBold);
                style = TakeStyle(style, font.Style, FontStyle.Italic, setStyleItalic);
                style = TakeStyle(style, font.Style, FontStyle.Underline, setStyleUnderline);
                style = TakeStyle(style, font.Style, FontStyle.Strikeout, setStyleStrikeout);

                comp.Font = new Font(family, size, style, old?.Unit ?? font.Unit);
            }
        }

        private static FontStyle TakeStyle(FontStyle style, FontStyle from, FontStyle part, bool take)
        {
            if (!take) return style;
            return (from & part) != 0 ? style | part : style & ~part;
        }

        /// <summary>
        /// Makes the font of each selected component one point bigger.
        /// </summary>
        public void GrowFont()
        {
            foreach (var comp in GetSelectedUnlocked<IStiFont>())
                comp.Font = new Font(comp.Font.FontFamily, comp.Font.Size + 1, comp.Font.Style, comp.Font.Unit);
        }

        /// <summary>
        /// Makes the font of each selected component one point smaller (not below one point).
        /// </summary>
        public void ShrinkFont()
        {
            foreach (var comp in GetSelectedUnlocked<IStiFont>().Where(c => c.Font.Size > 1))
                comp.Font = new Font(comp.Font.FontFamily, comp.Font.Size - 1, comp.Font.Style, comp.Font.Unit);
        }
        #endregion

        #region Methods.Border, Brush
        public object GetBorder()
        {
            return GetSelectedList().OfType<IStiBorder>().FirstOrDefault()?.Border;
        }

        public object GetBrush()
        {
            return GetSelectedList().OfType<IStiBrush>().FirstOrDefault()?.Brush;
        }

        public void SetBrush(StiBrush brush)
        {
            foreach (var comp in GetSelectedUnlocked<IStiBrush>())
                comp.Brush = (StiBrush)brush.Clone();
        }

        public object GetTextBrush()
        {
            return GetSelectedList().OfType<IStiTextBrush>().FirstOrDefault()?.TextBrush;
        }

        public void SetTextBrush(StiBrush brush)
        {
            foreach (var comp in GetSelectedUnlocked<IStiTextBrush>())
                comp.TextBrush = (StiBrush)brush.Clone();
        }
        #endregion

        #region Methods.Alignment
        public object GetHorAlignment()
        {
            return GetSelectedList().OfType<IStiHorAlignment>().FirstOrDefault()?.HorAlignment;
        }

        public void SetHorAlign(StiHorAlignment alignment)
        {
            foreach (var comp in GetSelectedUnlocked<IStiHorAlignment>())
                comp.HorAlignment = alignment;
        }

        public object GetTextHorAlignment()
        {
            return GetSelectedList().OfType<IStiTextHorAlignment>().FirstOrDefault()?.HorAlignment;
        }

        public void SetTextHorAlign(StiTextHorAlignment alignment)
        {
            foreach (var comp in GetSelectedUnlocked<IStiTextHorAlignment>())
                comp.HorAlignment = alignment;
        }

        public object GetCrossHorAlignment()
        {
            return GetSelectedList().OfType<StiCrossTab>().FirstOrDefault()?.HorAlignment;
        }

        public void SetCrossHorAlign(StiCrossHorAlignment alignment)
        {
            foreach (var comp in GetSelectedUnlocked<StiCrossTab>())
                comp.HorAlignment = alignment;
        }

        public object GetVertAlignment()
        {
            return GetSelectedList().OfType<IStiVertAlignment>().FirstOrDefault()?.VertAlignment;
        }

        public void SetVertAlign(StiVertAlignment alignment)
        {
            foreach (var comp in GetSelectedUnlocked<IStiVertAlignment>())
                comp.VertAlignment = alignment;
        }
        #endregion

        #region Methods.Lock
        /// <summary>
        /// Returns whether the selected components are locked (as the first of them is), or null when none is selected.
        /// </summary>
        public object GetLock()
        {
            return GetSelectedList().FirstOrDefault()?.Locked;
        }

        /// <summary>
        /// Returns whether the selected components are linked (as the first of them is), or null when none is selected.
        /// </summary>
        public object GetLink()
        {
            return GetSelectedList().FirstOrDefault()?.Linked;
        }
        #endregion

        #region Methods.Text
        public object GetWordWrap()
        {
            return GetSelectedList().OfType<IStiWordWrap>().FirstOrDefault()?.WordWrap;
        }

        public void SetWordWrap(bool wordWrap)
        {
            foreach (var comp in GetSelectedUnlocked<IStiWordWrap>())
                comp.WordWrap = wordWrap;
        }

        public StiFormatService GetTextFormat()
        {
            return GetSelectedList().Select(c => c.GetFirstFormatObject()).OfType<IStiTextFormat>().FirstOrDefault()?.TextFormat;
        }

        /// <summary>
        /// Gives the selected components with a text format a copy of the format.
        /// </summary>
        public void SetTextFormat(StiFormatService format)
        {
            foreach (var comp in GetSelectedList().Where(c => !c.Locked))
            {
                if (comp.GetFirstFormatObject() is IStiTextFormat textFormat)
                    textFormat.TextFormat = (StiFormatService)format.Clone();
            }
        }
        #endregion

        #region Methods.Coordinates
        /// <summary>
        /// Converts a point relative to the page into the coordinates of the container's components.
        /// </summary>
        public PointD PageToContainer(PointD point)
        {
            if (this is StiPage) return point;

            var position = ComponentToPage(ClientRectangle);
            return new PointD(point.X - position.X, point.Y - position.Y);
        }
        #endregion
    }
}
