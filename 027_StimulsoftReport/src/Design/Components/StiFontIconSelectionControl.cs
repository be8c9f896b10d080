/*
 * A Windows Forms control that paints every font icon as a grid of cells, grouped under titled
 * sections, and lets the user hover, pick an icon, clear the choice, or ask for a custom one.
 * OnPaint clears the rectangle table and calls PaintGroupIcons, which calls PaintIcons once per
 * group and records each drawn cell's rectangle. Mouse moves and clicks then test those rectangles
 * in SetFocusIcon and SetSelectedIcon, so hit testing only reflects the layout from the latest
 * paint. The control's height is not free: SetBoundsCore always replaces it with a value computed
 * from the width and the icon counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Design.Components.FontIcons;

namespace Stimulsoft.Report.Design.Components
{
    [ToolboxItem(false)]
    public class StiFontIconSelectionControl : Control
    {
        #region Fields
        /// <summary>
        /// Nullable because null means no icon is chosen, which the optional empty cell produces.
        /// </summary>
        private StiFontIcons? selectedIcon;
        private string textFilter;
        /// <summary>
        /// The icon under the mouse, highlighted while painting; reset to null when the mouse
        /// leaves.
        /// </summary>
        private StiFontIcons? iconFocus = null;
        private bool customIconFocus;
        private bool showCustomIcon;
        private Rectangle customIconRectangle;
        private bool emptyIconFocus;
        private bool showEmptyIcon;
        private Rectangle emptyIconRectangle;
        /// <summary>
        /// Cells are 28 by 28 before UI scaling; both layout and height calculation divide widths
        /// by these.
        /// </summary>
        private int iconWidth = StiScaleUI.XXI(28);
        private int iconHeight = StiScaleUI.YYI(28);
        /// <summary>
        /// Maps StiFontIconMetadata (group plus icon) to the Rectangle it was drawn in during the
        /// last paint.
        /// </summary>
        private Hashtable iconsRectanglesHash = new Hashtable();
        private Font iconFont;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiFontIcons? SelectedIcon
        {
            get
            {
                return selectedIcon;
            }
            // Also moves the hover focus to the new value, and raises ValueChanged on every set,
            // even when the value is unchanged.
            set
            {
                selectedIcon = value;
                iconFocus = value;

                InvokeValueChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TextFilter
        {
            get
            {
                return textFilter;
            }
            // Repaints only when the text actually changes, so assigning the same filter costs
            // nothing.
            set
            {
                if (textFilter != value)
                {
                    textFilter = value;
                    Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color IconColor { get; set; }

        /// <summary>
        /// Drops alpha, then darkens very light colors so icons stay visible on a light background:
        /// (240,240,240) has every channel above 200 and goes through StiColorUtils.Dark with 50,
        /// while (250,100,100) is returned unchanged.
        /// </summary>
        private Color PreparedIconColor
        {
            get
            {
                var color = IconColor.RemoveAlpha();
                return  color.R > 200 && color.G > 200 && color.B > 200 ? StiColorUtils.Dark(color, 50) : color;
            }
        }
        #endregion

        #region EventHandlers

        public event EventHandler ValueChanged;

        protected void InvokeValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CustomIconClick;

        protected void InvokeCustomIconClick()
        {
            CustomIconClick?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The icon font is created in the constructor and owned here, so it is released after the
        /// base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            iconFont?.Dispose();
        }

        /// <summary>
        /// Whatever height a caller or layout asks for is replaced by GetHeight(width), so the
        /// control always sizes itself to fit all groups at the given width.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, this.GetHeight(width), specified);
        }

        /// <summary>
        /// Lays out from (x, y) downward: the optional empty cell first, then each group's title
        /// row followed by its icons.
        /// </summary>
        private void PaintGroupIcons(Graphics g, int x, int y)
        {
            if (showEmptyIcon)
            {
                // The empty cell is two cells wide and sits alone on its row; afterwards x returns
                // to the left margin and y moves down one row.
                this.emptyIconRectangle = new Rectangle(x, y, this.iconWidth * 2, this.iconHeight);
                if (this.emptyIconFocus)
                {
                    StiButtonHelper.DrawButtonBackground(g, this.emptyIconRectangle, StiUX.ItemBackgroundMouseOver);
                }

                using (var brush = new SolidBrush(PreparedIconColor))
                using (var stringFormat = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                })
                g.DrawString(StiLocalization.Get("ChartRibbon", "AxesTicksNone"), new Font("Arial", 10), brush, this.emptyIconRectangle, stringFormat);

                x = StiScaleUI.I2;
                y += this.iconHeight;
            }

            var groupValues = Enum.GetValues(typeof(StiFontIconGroup));
            for (var i = 0; i < groupValues.Length; i++)
            {
                var iconGroup = (StiFontIconGroup) groupValues.GetValue(i);
                var rectangleTitle = new Rectangle(x + StiScaleUI.I4, y, Width, StiScaleUI.I16);
                // Space for the title is reserved before the icons are drawn; if no icon in the
                // group passes the filter, the else branch gives it back and neither the title nor
                // its separator line is drawn.
                y += StiScaleUI.I16;

                var listIcons = StiFontIconsHelper.GetFontIcons(iconGroup);

                var paintIconsCount = 0;
                PaintIcons(g, x, ref y, iconGroup, listIcons, ref paintIconsCount);

                if (paintIconsCount > 0)
                {
                    using (var brush = new Pen(new SolidBrush(Color.FromArgb(230, 230, 230))))
                    g.DrawLine(brush, rectangleTitle.X, rectangleTitle.Y + StiScaleUI.I16, rectangleTitle.X + Width, rectangleTitle.Y + StiScaleUI.I16);

                    using (var brush = new SolidBrush(Color.FromArgb(105, 105, 105)))
                    using (var stringFormat = new StringFormat
                    {
                        Alignment = StringAlignment.Near,
                        LineAlignment = StringAlignment.Center
                    })
                    using (var font = new Font("Arial", 8))
                    g.DrawString(StiFontIconsHelper.GetGroupIconsName(iconGroup), font, brush, rectangleTitle, stringFormat);
                }
                else
                {
                    y -= StiScaleUI.I16;
                }

                x = StiScaleUI.I2;
            }
        }

        /// <summary>
        /// Draws the group's icons left to right, wrapping rows, then sets y to the top of the next
        /// group via the ref parameter and reports how many cells it drew through paintIconsCount.
        /// </summary>
        private void PaintIcons(Graphics g, int x, ref int y, StiFontIconGroup iconGroup, List<StiFontIcons> listIcons, ref int paintIconsCount)
        {
            var prevY = y;

            for (var i = 0; i < listIcons.Count; i++)
            {
                var icon = listIcons[i];

                // The enum name and TextFilter are both lowercased before the test.
                if (!string.IsNullOrEmpty(TextFilter) && !icon.ToString().ToLower().Contains(TextFilter.ToLower()))
                    continue;

                var iconRectangle = new Rectangle(x, y, iconWidth, iconHeight);

                // Selected and hovered backgrounds are drawn separately, so a hovered selected
                // icon gets both; hover is suppressed while the custom cell has focus.
                if (icon == this.selectedIcon)
                    StiButtonHelper.DrawButtonBackground(g, iconRectangle, StiUX.ItemBackgroundSelected);

                if (icon == this.iconFocus && !this.customIconFocus)
                    StiButtonHelper.DrawButtonBackground(g, iconRectangle, StiUX.ItemBackgroundMouseOver);

                using (var brush = new SolidBrush(PreparedIconColor))
                using (var stringFormat = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                })
                {
                    var iconMetadata = new StiFontIconMetadata(iconGroup, icon);
                    // The table is rebuilt on every paint, so it holds only the rectangles from
                    // the last paint. Hit testing uses these rectangles.
                    if (!this.iconsRectanglesHash.Contains(iconMetadata))
                        this.iconsRectanglesHash[iconMetadata] = iconRectangle;

                    g.DrawString(StiFontIconsHelper.GetContent(icon), iconFont, brush, iconRectangle, stringFormat);
                }

                paintIconsCount++;

                x += iconWidth;
                // Wraps when the next cell would come within 20 scaled pixels of the right edge.
                if (x + StiScaleUI.XXI(20) > Width)
                {
                    x = StiScaleUI.I2;
                    y += iconHeight;
                }
            }

            // The "..." custom cell goes right after the last icon of the None group, at whatever
            // x and y the loop left.
            if (iconGroup == StiFontIconGroup.None && this.showCustomIcon)
            {
                this.customIconRectangle = new Rectangle(x, y, this.iconWidth, this.iconHeight);
                if (this.customIconFocus)
                {
                    StiButtonHelper.DrawButtonBackground(g, this.customIconRectangle, StiUX.ItemBackgroundMouseOver);
                }

                using (var brush = new SolidBrush(PreparedIconColor))
                using (var stringFormat = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                })
                    g.DrawString("...", iconFont, brush, this.customIconRectangle, stringFormat);

                paintIconsCount++;
            }

            // y is recomputed from the count, not from the loop position: with 10 cells per row
            // and 23 cells drawn, rowCount is ceil(2.3) = 3 and y becomes prevY + 3 * iconHeight.
            var iconsInRow = Width / iconWidth;

            var rowCount = (int)Math.Ceiling(paintIconsCount / (float)iconsInRow);

            y = prevY + rowCount * this.iconHeight;
        }

        /// <summary>
        /// Sums, over all groups, a 16 pixel title plus the rows needed for that group's icons,
        /// plus a 2 pixel top margin. It counts every icon regardless of TextFilter, so filtering
        /// does not shrink the control.
        /// </summary>
        private int GetHeight(int width)
        {
            if (width <= 0)
                return 0;

            var height = 0;
            var groupValues = Enum.GetValues(typeof(StiFontIconGroup));
            for (var i = 0; i < groupValues.Length; i++)
            {
                var iconGroup = (StiFontIconGroup)groupValues.GetValue(i);
                var listIcons = StiFontIconsHelper.GetFontIcons(iconGroup);
                height += StiScaleUI.I16;
                var iconCount = listIcons.Count;
                // The None group also holds the custom and empty cells when they are shown, so
                // each adds one to the count.
                if (iconGroup == StiFontIconGroup.None && showCustomIcon)
                    iconCount++;

                if (iconGroup == StiFontIconGroup.None && showEmptyIcon)
                    iconCount++;

                height += GetHeight(width, iconCount);
            }

            return StiScaleUI.I2  + height;
        }

        /// <summary>
        /// Rows needed for iconsCount cells at width: with width 280 and 28-wide cells, 10 fit per
        /// row, so 25 cells need 3 rows.
        /// </summary>
        private int GetHeight(int width, int iconsCount)
        {
            if (width <= 0)
                return 0;

            var iconsInRow = width / iconWidth;

            var rowCount = (int)Math.Ceiling(iconsCount / (float)iconsInRow);
            return rowCount * iconHeight;
        }

        /// <summary>
        /// Updates at most one kind of focus per call, in order: icon, then custom cell, then empty
        /// cell, returning after the first that changes. Over no icon, the previous icon focus is
        /// kept, so the highlight stays until the mouse leaves.
        /// </summary>
        private void SetFocusIcon(int xPoin, int yPoint)
        {
            var newIconFocus = this.iconFocus;

            foreach (StiFontIconMetadata key in this.iconsRectanglesHash.Keys)
            {
                var rectangle = (Rectangle)this.iconsRectanglesHash[key];
                if (rectangle.Contains(xPoin, yPoint))
                {
                    newIconFocus = key.Icon;
                    break;
                }
            }

            if (newIconFocus != this.iconFocus)
            {
                this.iconFocus = newIconFocus;

                Invalidate();
                return;
            }
            
            // When the custom or empty cell is not shown its rectangle stays empty, and an empty
            // Rectangle contains no point, so this yields false.
            var customNewFocus = this.customIconRectangle.Contains(xPoin, yPoint);
            if (this.customIconFocus != customNewFocus)
            {
                this.customIconFocus = customNewFocus;

                Invalidate();
                return;
            }

            var emptyNewFocus = this.emptyIconRectangle.Contains(xPoin, yPoint);
            if (this.emptyIconFocus != emptyNewFocus)
            {
                this.emptyIconFocus = emptyNewFocus;

                Invalidate();
            }
        }

        /// <summary>
        /// A click outside every cell leaves the selection unchanged. The empty cell clears the
        /// selection and the custom cell raises CustomIconClick instead.
        /// </summary>
        private void SetSelectedIcon(int xPoin, int yPoint)
        {
            var iconSelect = SelectedIcon;

            foreach (StiFontIconMetadata key in this.iconsRectanglesHash.Keys)
            {
                var rectangle = (Rectangle)this.iconsRectanglesHash[key];
                if (rectangle.Contains(xPoin, yPoint))
                {
                    iconSelect = key.Icon;
                    break;
                }
            }

            // Assigning only on change avoids raising ValueChanged when the already selected icon
            // is clicked again.
            if (iconSelect != SelectedIcon)
                SelectedIcon = iconSelect;

            if (this.emptyIconRectangle.Contains(xPoin, yPoint))
                SelectedIcon = null;

            if (this.customIconRectangle.Contains(xPoin, yPoint))
                InvokeCustomIconClick();
        }
        #endregion

        #region Handlers

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            SetFocusIcon(e.Location.X, e.Location.Y);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Clears only the icon hover; the custom and empty cell focus flags keep their values.
            this.iconFocus = null;

            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            SetSelectedIcon(e.Location.X, e.Location.Y);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;

            var x = StiScaleUI.I2;
            var y = StiScaleUI.I2;

            // Cleared before painting so hit testing only sees rectangles drawn in this pass, for
            // example after TextFilter hides some icons.
            this.iconsRectanglesHash.Clear();
            PaintGroupIcons(g, x, y);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// showCustomIcon and showEmptyIcon are fixed here and feed both painting and GetHeight.
        /// </summary>
        public StiFontIconSelectionControl(StiFontIcons? selectedIcon, Color iconColor, bool showCustomIcon = false, bool showEmptyIcon = false)
        {
            // ResizeRedraw repaints on every resize, which is needed because the row wrapping
            // depends on Width; double buffering avoids flicker during those repaints.
            this.ResizeRedraw = true;
            this.DoubleBuffered = true;

            this.iconFont = new Font(StiFontIconsHelper.GetFontFamilyIcons(), 13f);

            this.IconColor = iconColor;
            this.selectedIcon = selectedIcon;

            this.showCustomIcon = showCustomIcon;
            this.showEmptyIcon = showEmptyIcon;
        }
        #endregion
    }
}
