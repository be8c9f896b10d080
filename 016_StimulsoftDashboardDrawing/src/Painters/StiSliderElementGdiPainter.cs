/*
 * Draws a slider for a number-box dashboard element with GDI+: a horizontal track, one or two
 * round handles and the value labels above it. PaintSlider first loads the element's initial value
 * into valueObj. Whether that value is a DecimalRange decides single or range mode, and every
 * later layout and drawing step reads that mode. Layout starts from the outer rectangle: the label
 * height is cut from the top, and the rest is inset to form the track. Handle centres are placed
 * along the track by linear interpolation between the minimum and maximum. The track is drawn as
 * line segments that stop short of each handle, and the handles are painted after it. Track and
 * handle sizes scale by the element factor times StiScale.Factor, while label fonts scale by the
 * element factor alone.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Graphics = System.Drawing.Graphics;
using Pen = System.Drawing.Pen;
using SolidBrush = System.Drawing.SolidBrush;
using StringFormat = System.Drawing.StringFormat;
using Font = System.Drawing.Font;


namespace Stimulsoft.Dashboard.Drawing.Painters {

    public class StiSliderElementGdiPainter : StiNumberBoxElementGdiPainter {

        #region Properties
        /// <summary>
        /// Static, so a change affects every slider painter instance at once. Handle border width
        /// before scaling; also added to TrackSize when insetting the track and labels.
        /// </summary>
        public static int HandleBorderSize { get; set; } = 2;

        /// <summary>
        /// Extra unscaled space kept between a handle and the track segments on either side of it.
        /// </summary>
        public static int HandleGap { get; set; } = 2;

        /// <summary>
        /// Handle diameter before scaling; the name notwithstanding, it sets the circle size, not
        /// the line thickness.
        /// </summary>
        public static int TrackSize { get; set; } = 12;

        /// <summary>
        /// Отвечает за изменение актуальной части трэка в зависимости от значений в сравнении 
        /// </summary>
        private StiSliderFillPathMode FillPathMode => SelectionMode == StiValueSelectionMode.Range
            ? StiSliderFillPathMode.Middle
            : StiSliderFillPathMode.None;

        /// <summary>
        /// Отвечает за каунт ручек(1 или 2) в зависимости от режима слайдера
        /// </summary>
        private StiValueSelectionMode SelectionMode => valueObj is DecimalRange
                ? StiValueSelectionMode.Range
                : StiValueSelectionMode.Single;
        
        #endregion
        
        #region Fields 
        
        /// <summary>
        /// Element whose scale, colours, font and initial value drive all sizing and painting; it
        /// is set once in the constructor.
        /// </summary>
        private StiNumberBoxElement element;

        /// <summary>
        /// Stays null until PaintSlider runs, so until then SelectionMode reports Single.
        /// </summary>
        private object valueObj;

        #endregion

        #region Methods

        public void PaintSlider(Graphics g, RectangleD rect, StiDataTable dataTable) {
            
            // This has to come first: GetTrackBarRect and the text rectangles below all depend on
            // SelectionMode, which reads valueObj.
            valueObj = StiNumberBoxHelper.GetInitialValue(this.element);
            var trackRect = GetTrackBarRect(rect);
            PaintTrack(g, trackRect);
            // Handles are painted after the track so they cover it; the second handle and second
            // label exist only in range mode.
            PaintHandle(g, GetValue1HandleRect(trackRect, false), 1);
            if (SelectionMode == StiValueSelectionMode.Range) {
                PaintHandle(g, GetValue2HandleRect(trackRect, false), 1);
            }
            PaintValueText(g, rect);
            if (SelectionMode == StiValueSelectionMode.Range) {
                PaintValue2Text(g, rect);
            }
        }
        
        internal void PaintTrack(Graphics g, RectangleD trackRect) {
            // Combined scale for track geometry. It must match the factor GetHandleRect uses, or
            // the gaps would not line up with the handles.
            var factor = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.element) * StiScale.Factor;
            
            // The caller's smoothing mode is saved and restored in the finally block, so
            // antialiasing does not leak into later drawing.
            var smoothing = g.SmoothingMode;
            try {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                
                #region Track Colors
                var color1 = GetTrackColor();
                var color2 = GetPathColor();
                #endregion
                
                #region Track cords
                var y = (float)(trackRect.Y + trackRect.Height / 2);
                // Integer division happens before scaling: (12 + 2) / 2 + 2 = 9, so at factor 1
                // each segment stops 9 units from a handle centre. That is 3 units beyond the
                // 6-unit handle radius.
                var indent = (float)(((TrackSize + HandleBorderSize) / 2 + HandleGap) * factor);
                var position1 = (float)GetValuePosition(trackRect);
                var position2 = (float)GetValue2Position(trackRect);
                #endregion
                
                #region Pens
                // The path pen is 2.5 times the global factor wide, so the highlighted part is
                // drawn thicker than the plain track.
                using (var pen1 = new Pen(color1, (float)StiScale.I2))
                using (var pen2 = new Pen(color2, (float)(StiScale.Factor * 2.5))) {
                    // FillPathMode yields only Middle in range mode and None otherwise. The Left,
                    // Right and Center cases are therefore never taken here.
                    var pathMode = FillPathMode;

                    #region Draw Handles - At what values the color should change
                    if (SelectionMode == StiValueSelectionMode.Range) {
                    
                        // Three segments: start to handle 1, handle 1 to handle 2, and handle 2 to
                        // end. Each defaults to the plain track pen.
                        var pen1Left = pen1;
                        var pen1Right = pen1;
                        var pen1LeftRight = pen1;

                        switch (pathMode) {
                            case StiSliderFillPathMode.Left: pen1Left = pen2; break;
                            // In Middle mode only the span between the two handles gets the path
                            // colour, marking the selected range.
                            case StiSliderFillPathMode.Middle: pen1Right = pen2; break;
                            case StiSliderFillPathMode.Right: pen1LeftRight = pen2; break;
                            case StiSliderFillPathMode.Center: pen1Left = pen1LeftRight = pen2; break;
                        }

                        // A segment is drawn only when it has positive length. When a handle sits
                        // near the track start, the left piece is skipped rather than drawn
                        // backwards.
                        if (position1 - indent > trackRect.X) 
                            g.DrawLine(pen1Left, (float)trackRect.X, y, position1 - indent, y);

                        // Example: track X=10, width 200, values 20 and 80 give centres 50 and
                        // 170. With indent 9 the middle segment runs from 60 to 161.
                        if (position1 + indent + 1 < position2 - indent)
                            g.DrawLine(pen1Right, position1 + indent + 1, y, position2 - indent, y);

                        if (position2 + indent + 1 < trackRect.Right)
                            g.DrawLine(pen1LeftRight, position2 + indent + 1, y, (float)trackRect.Right, y);
                    }

                    else {
                        // Single mode draws two segments around one handle. Because pathMode is
                        // None here, neither switch case matches and both segments use the plain
                        // track pen.
                        var pen1Left = pen1;
                        var pen1Right = pen1;

                        switch (pathMode) {
                            case StiSliderFillPathMode.Left: 
                                pen1Left = pen2;
                                pen1Right = pen1; 
                                break;
                            
                            case StiSliderFillPathMode.Right:
                                pen1Left = pen1;
                                pen1Right = pen2;
                                break;
                        }
                        
                        if (position1 - indent > trackRect.X)
                            g.DrawLine(pen1Left, (float)trackRect.X, y, position1 - indent, y);

                        // The +1 on the right side mirrors the range branch, leaving a one-unit
                        // larger gap after the handle than before it.
                        if (position1 + indent + 1 < trackRect.Right)
                            g.DrawLine(pen1Right, position1 + indent + 1, y, (float)trackRect.Right, y);

                    }
                    #endregion
                }
                #endregion
            }
            finally {
                g.SmoothingMode = smoothing;
            }
        }
        
        /// <summary>
        /// The handle is drawn as a filled circle with a border. The rectangle comes from
        /// GetHandleRect, normally without the border included.
        /// </summary>
        internal void PaintHandle(Graphics g, RectangleD rect, double zoom = 1) {
            var factor = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.element) * StiScale.Factor;
            var smoothing = g.SmoothingMode;
            try {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                
                #region Brushes
                var fillColor = GetHandleFillColor();
                #endregion
            
                #region Draw Handle
                using (var brush = new SolidBrush(fillColor)) 
                using (var pen = new Pen(GetHandleBorderColor(), (float)(HandleBorderSize * factor))) {
                    // A centred pen puts half the border outside the ellipse bounds, so the
                    // visible circle is slightly larger than the rectangle.
                    pen.Alignment = PenAlignment.Center;
                
                    // With a translucent fill, the element background is painted first. Otherwise
                    // the track line would show through the handle.
                    if (fillColor.A != 255)
                        StiDrawing.FillEllipse(g, this.element.BackColor, rect);
                
                    g.FillEllipse(brush, rect.ToRectangleF());
                    g.DrawEllipse(pen, rect.ToRectangleF());
                }
                #endregion
            
            }
            finally {
                g.SmoothingMode = smoothing;
            }
        }
        
        internal void PaintValueText(Graphics g, RectangleD rect) {
            // Labels scale by the element factor only, not by StiScale.Factor as the track does.
            var factor = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.element);

            #region Brushes, font
            var color = GetForeColor(this.element);
            
            var font = GetFont(this.element);
            #endregion
            
            rect = GetValueTextRect(rect);

            #region Draw text
            using (var brush = new SolidBrush(color))
            using (var strFormat = new StringFormat())
            using (var fontScale = (System.Drawing.Font)Stimulsoft.Base.Drawing.StiFontUtils.ChangeFontSize(font, font.Size * factor)) {
                // In range mode the first label sits at the left, near the start; in single mode
                // it is centred over the slider.
                strFormat.Alignment = SelectionMode == StiValueSelectionMode.Range ? StringAlignment.Near : StringAlignment.Center;
                strFormat.LineAlignment = StringAlignment.Center;
                
                g.DrawString(GetValueText(), fontScale, brush, rect.ToRectangleF(), strFormat);
            }
            #endregion
        } 
        
        internal void PaintValue2Text(Graphics g, RectangleD rect) {
            var factor = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.element);

            #region Brushes, font
            var color = GetForeColor(this.element);
            
            var font = GetFont(this.element);
            #endregion
            
            rect = GetValue2TextRect(rect);
            
            #region Draw text
            using (var brush = new SolidBrush(color))
            using (var fontScale = (System.Drawing.Font)Stimulsoft.Base.Drawing.StiFontUtils.ChangeFontSize(font, font.Size * factor))
            using (var strFormat = new StringFormat()) {
                // The second label is right-aligned in the same strip as the first, so it lands
                // over the track end.
                strFormat.Alignment = StringAlignment.Far;
                strFormat.LineAlignment = StringAlignment.Center;

                g.DrawString(GetValue2Text(), fontScale, brush, rect.ToRectangleF(), strFormat);
            }
            #endregion
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Получить область для вывода текста
        /// </summary>
        internal RectangleD GetValueTextRect(RectangleD rect, double zoom = 1) {
            // The measured height sets the label strip height; its width is not used here.
            var valueTextSize = this.CalculateValueTextSize();
            
            if (this.SelectionMode == StiValueSelectionMode.Range) {
                // Insetting by half a bordered handle on each side keeps the range labels within
                // the handle travel area.
                var size = (TrackSize + HandleBorderSize) * zoom * StiScale.Factor;

                return new RectangleD(rect.X + size / 2, rect.Y + StiScale.I2, rect.Width - size, valueTextSize.Height + StiScale.I2);
            }

            // In single mode the strip is the middle half of the width: X + W/2 − W/4, with width
            // W/2.
            return new RectangleD(rect.X + rect.Width / 2 - rect.Width / 4, rect.Y + StiScale.I1, 
                rect.Width / 2, valueTextSize.Height + StiScale.I2);
        }

        /// <summary>
        /// Получить область для вывода текста
        /// </summary>
        internal RectangleD GetValue2TextRect(RectangleD rect, double zoom = 1) {
            // It returns the same rectangle as the range branch of GetValueTextRect; the two
            // labels differ only by alignment.
            var valueTextSize = this.CalculateValueTextSize();
            
            var size = (TrackSize + HandleBorderSize) * zoom * StiScale.Factor;
            
            return new RectangleD(rect.X + size / 2, rect.Y + StiScale.I2, rect.Width - size, valueTextSize.Height + StiScale.I2);
        }
        
        /// <summary>
        /// Размер текста значения
        /// </summary>
        private SizeF CalculateValueTextSize() {
            var factor = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.element);
            var font = GetFont(this.element);
            SizeF size;
            
            using (var fontScale = (System.Drawing.Font)Stimulsoft.Base.Drawing.StiFontUtils.ChangeFontSize(font, font.Size * factor)) {
                // Если режим отображения ручкой - то плевать на максимум и минимум, мы рисуем по отдельности
                if (SelectionMode == StiValueSelectionMode.Range) {
                    // In range mode only a line height is needed, so a single letter is measured.
                    size = System.Windows.Forms.TextRenderer.MeasureText("A", fontScale);
                }

                // Решаем, кто займет больше пространства: минимум или максимум
                else {
                    // With the current limits this compares "0" and "100", so the wider "100"
                    // decides the size.
                    var minSize = System.Windows.Forms.TextRenderer.MeasureText(GetMinimumValue().ToString(), fontScale);
                    var maxSize = System.Windows.Forms.TextRenderer.MeasureText(GetMaximumValue().ToString(), fontScale);

                    size = minSize.Width > maxSize.Width ? minSize : maxSize;
                }
            }
    
            return size;
        }
        #endregion

        #region Helpers track-handle
        
        /// <summary>
        /// Position the value of the first handle
        /// </summary>
        internal RectangleD GetValue1HandleRect(RectangleD trackRect, bool includeBorder) {
            // Handle rectangles are centred on interpolated positions, so they must use the same
            // trackRect as PaintTrack.
            return this.GetHandleRect(trackRect, GetValuePosition(trackRect), includeBorder);
        }
        /// <summary>
        /// Position the value of the second handle
        /// </summary>
        internal RectangleD GetValue2HandleRect(RectangleD trackRect, bool includeBorder) {
            return this.GetHandleRect(trackRect, GetValue2Position(trackRect), includeBorder);
        }
        
        /// <summary>
        /// Removes the label strip from the top, leaving the area below it for the track.
        /// </summary>
        private RectangleD GetFullRect(RectangleD rect) {
            var valueTextSize = this.CalculateValueTextSize();
            
            rect.Y += valueTextSize.Height;
            rect.Height -= valueTextSize.Height;
            
            return rect;
        }
        
        /// <summary>
        /// Размер трэка установки значения
        /// </summary>
        internal RectangleD GetTrackBarRect(RectangleD rect) {
            var factor = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.element) * StiScale.Factor;
            
            var valueTextSize = this.CalculateValueTextSize();
            // A bordered handle at factor 1 is 14 units, so half of it is 7.
            var size = (TrackSize + HandleBorderSize) * factor;

            rect = GetFullRect(rect);
           
            // The inset is whichever is larger: half a handle plus StiScale.I2, or half the widest
            // label. This lets a handle at either end, or a label centred over it, fit inside
            // rect.
            var indent = Math.Max(size / 2 + StiScale.I2, valueTextSize.Width / 2);
            
            return new RectangleD(rect.X + indent, rect.Y, rect.Width - indent * 2, rect.Height);
        }

        /// <summary>
        /// Получить область ручки слайдера
        /// </summary>
        /// <param name="rect">Область трэка</param>
        /// <param name="position">Положение ручки на координатах контейнера</param>
        private RectangleD GetHandleRect(RectangleD rect, double position, bool includeBorder) {
            var factor = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.element) * StiScale.Factor;
            // Passing false leaves the border out of the size, because PaintHandle draws the
            // border centred on the edge.
            var border = includeBorder ? HandleBorderSize * factor : 0;
            var size = TrackSize * factor;
            
            return new RectangleD(
                position - (size + border) / 2,
                rect.Y + (rect.Height - size - border) / 2, 
                size + border, 
                size + border);
        }
        
        /// <summary>
        /// Положение слайдера, в зависимости от значения
        /// </summary>
        private double GetValuePosition(RectangleD rect) {
            // Linear mapping: X + (value − min) / (max − min) × width. With X=10, width 200 and
            // value 20 this gives 10 + 0.2 × 200 = 50.
            return rect.X + ((GetValueValue() - GetMinimumValue()) / (GetMaximumValue() - GetMinimumValue())) * rect.Width;
        }

        private double GetValue2Position(RectangleD rect) {
            // The same mapping for value 80 gives 10 + 0.8 × 200 = 170.
            return rect.X + ((GetValue2Value() - GetMinimumValue()) / (GetMaximumValue() - GetMinimumValue())) * rect.Width;
        }
        #endregion

        #region Color helper

        private Color GetTrackColor() {
            return GetSeparatorColor(this.element);
        }
        
        /// <summary>
        /// Отвечает за цвет темной части трэка.
        /// </summary>
        private Color GetPathColor() {
            return GetSelectedBackColor(this.element);
        }
        
        private Color GetHandleFillColor() {
            // Handles share the track colour, so only their border colour sets them apart from the
            // unselected track.
            return GetSeparatorColor(this.element);
        }
        
        private Color GetHandleBorderColor() {
            return GetGlyphColor(this.element);
        }

        /// <summary>
        /// Минимально - возможное значение
        /// </summary>
        private double GetMinimumValue() {
            return 0;
        }

        /// <summary>
        /// Максиамльное - возможное значение
        /// </summary>
        private double GetMaximumValue() {
            return 100;
        }

        /// <summary>
        /// Значение первой ручки
        /// </summary>
        private double GetValueValue() {
            return 20;
        }

        /// <summary>
        /// Значение второй ручки
        /// </summary>
        private double GetValue2Value() {
            return 80;
        }

        private string GetValueText() {
            // Math.Round with no mode rounds halves to even, so 20.5 would show as 20.
            return $"{Math.Round(this.GetValueValue(), 0)}";
        }

        private string GetValue2Text() {
            return Math.Round(this.GetValue2Value(), 0).ToString();
        }
        #endregion
        
        /// <summary>
        /// All painting reads the element given here. valueObj is still unset until PaintSlider is
        /// called.
        /// </summary>
        public StiSliderElementGdiPainter(StiNumberBoxElement element) {
            this.element = element;
        }
    }
}
