/*
 * Draws a separator line in one of several positions, with an optional caption. For the Top
 * position, the line is split so it leaves a gap for the caption. The Text, LinePosition,
 * LineStyle and BackFill setters call Invalidate only when the value actually changes, and OnPaint
 * then redraws from the current state. The background is cleared separately, using the color
 * resolved from BackFill. The constructor turns on buffered, full-paint, resize-redraw styles and
 * syncs BackColor once through RefreshThemeColors.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Stimulsoft.Controls;

[ToolboxItem(false)]
public class StiGroupLine : ScrollableControl,
    IStiVisualThemeControl
{
    #region IStiVisualThemeControl
    /// <summary>
    /// Updates visual appearance.
    /// </summary>
    public virtual void RefreshThemeColors()
    {
        // BackColor is derived from BackFill here. Changing BackFill later only invalidates the
        // control, so BackColor keeps its old value until this method runs again, even though
        // OnPaintBackground reads BackFill directly.
        this.BackColor = StiFillHelper.GetColor(this.BackFill);
    }
    #endregion

    #region Properties.Appearance
    /// <summary>
    /// Gets or sets the foreground color of the control.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color ForeColor
    {
        get { return base.ForeColor; }
        set { base.ForeColor = value; }
    }

    /// <summary>
    /// Gets or sets the background color of the control.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color BackColor
    {
        get { return base.BackColor; }
        set { base.BackColor = value; }
    }
    #endregion

    #region Properties.Appearance
    /// <summary>
    /// Gets or sets the text displayed next to the line.
    /// </summary>
    [Browsable(true)]
    public override string Text
    {
        get
        {
            return base.Text;
        }
        set
        {
            // Comparing first means assigning the same text causes no repaint.
            if (base.Text != value)
            {
                base.Text = value;
                this.Invalidate();
            }
        }
    }

    /// <summary>
    /// Gets or sets the position of the line.
    /// </summary>
    [DefaultValue(StiLinePosition.Top)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Category("Stimulsoft")]
    public StiLinePosition LinePosition { get => this.linePosition; set { if (this.linePosition != value) { this.linePosition = value; this.Invalidate(); } } }
    private StiLinePosition linePosition = StiLinePosition.Top;

    /// <summary>
    /// Gets or sets whether the line is drawn dotted or solid.
    /// </summary>
    [DefaultValue(StiLineStyle.Line)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Category("Stimulsoft")]
    public StiLineStyle LineStyle { get => this.lineStyle; set { if (this.lineStyle != value) { this.lineStyle = value; this.Invalidate(); } } }
    private StiLineStyle lineStyle = StiLineStyle.Line;

    /// <summary>
    /// Gets or sets the fill used for the background.
    /// </summary>
    [DefaultValue(StiFill.Background)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Category("Stimulsoft")]
    public StiFill BackFill { get => this.backFill; set { if (this.backFill != value) { this.backFill = value; this.Invalidate(); } } }
    private StiFill backFill = StiFill.Background;

    /// <summary>
    /// Gets or sets a value indicting offset size for the line
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int LineMargin { get; set; }

    /// <summary>
    /// Gets or sets the look of the group that the older forms set; the line is drawn the same for each.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(StiGroupStyle.Office2007)]
    public StiGroupStyle GroupStyle { get; set; } = StiGroupStyle.Office2007;
    #endregion

    #region Methods.Override
    /// <summary>
    /// Draws the line and the text of the control.
    /// </summary>
    /// <param name="p">Event invoked.</param>
    protected override void OnPaint(PaintEventArgs p)
    {
        // i5 is a DPI-scaled inset used both to cap the caption width and to place the caption and
        // the line ends.
        int i5 = StiScaleUI.I5;

        Graphics g = p.Graphics;
        Rectangle rect = this.ClientRectangle;
        Color color = StiUX.Separator;

        SizeF sizeText = g.MeasureString(this.Text, this.Font);
        // Caps the measured width so the caption fits inside the client area minus inset and
        // padding. For example, if I10 were 10 and i5 were 5 at a 100-pixel width, the caption
        // width would be capped at 85.
        if (sizeText.Width > rect.Width - StiScaleUI.I10 - i5)
            sizeText.Width = rect.Width - StiScaleUI.I10 - i5;

        // pointTextX is where the left line segment stops and the caption starts. pointLineX is
        // where the right segment resumes, after the caption plus a gap.
        int pointTextX = rect.X + i5 + StiScaleUI.I4;
        int pointLineX = rect.X + i5 + (int)sizeText.Width + StiScaleUI.I8;
        // With no text, both points coincide, so the Top line is drawn without a gap.
        if (this.Text.Length == 0) pointTextX = pointLineX;

        if (this.RightToLeft == RightToLeft.Yes)
        {
            // In right-to-left mode, both points are recomputed from the right edge, which
            // replaces the values set above.
            pointTextX = rect.Right - i5 - (int)sizeText.Width - StiScaleUI.I8;
            pointLineX = rect.Right - i5 - StiScaleUI.I4;
        }

        // The horizontal line runs through the vertical middle of the caption's measured height,
        // counted from the top of the client area.
        int pointCenter = rect.Y + (int)(sizeText.Height / 2);

        if (this.linePosition != StiLinePosition.None)
        {
            // LineMargin is stored unscaled and converted for DPI here. It insets both ends of the
            // Top, Bottom and Center lines only.
            int lineMargin = StiScaleUI.I(this.LineMargin);
            // Only the Dot style gives a dotted pen; every other LineStyle value draws solid.
            using (Pen pen = new Pen(color) { DashStyle = this.lineStyle == StiLineStyle.Dot ? DashStyle.Dot : DashStyle.Solid })
            {
                if (this.linePosition == StiLinePosition.Top)
                {
                    // Two segments are drawn: from the left margin to the caption start, and from
                    // after the caption to the right margin.
                    Point pointLine1 = new Point(rect.X + lineMargin, pointCenter);
                    Point pointLine2 = new Point(pointTextX, pointCenter);

                    Point pointLine3 = new Point(pointLineX, pointCenter);
                    Point pointLine4 = new Point(rect.Right - lineMargin, pointCenter);

                    g.DrawLine(pen, pointLine1, pointLine2);
                    g.DrawLine(pen, pointLine3, pointLine4);
                }

                else if (this.linePosition == StiLinePosition.Bottom)
                {
                    // Bottom is exclusive, so Bottom - 1 is the last visible pixel row.
                    Point pointLine1 = new Point(rect.X + lineMargin, rect.Bottom - 1);
                    Point pointLine2 = new Point(rect.Right - lineMargin, rect.Bottom - 1);

                    g.DrawLine(pen, pointLine1, pointLine2);
                }

                else if (this.linePosition == StiLinePosition.Center)
                {
                    Point pointLine1 = new Point(rect.X + lineMargin, rect.Y + rect.Height / 2 - 1);
                    Point pointLine2 = new Point(rect.Right - lineMargin, rect.Y + rect.Height / 2 - 1);

                    g.DrawLine(pen, pointLine1, pointLine2);
                }

                else if (this.linePosition == StiLinePosition.CenterVertical)
                {
                    // The vertical positions use the full height and ignore LineMargin.
                    Point pointLine1 = new Point(rect.X + rect.Width / 2 - 1, rect.Y);
                    Point pointLine2 = new Point(rect.X + rect.Width / 2 - 1, rect.Bottom);

                    g.DrawLine(pen, pointLine1, pointLine2);
                }

                else if (this.linePosition == StiLinePosition.Right)
                {
                    Point pointLine1 = new Point(rect.Right - 1, rect.Y);
                    Point pointLine2 = new Point(rect.Right - 1, rect.Bottom - 1);

                    g.DrawLine(pen, pointLine1, pointLine2);
                }
            }
        }

        if (this.Text.Length > 0)
        {
            // The caption is drawn in a fixed 16-pixel-high box at the top, 5 pixels wider than
            // the measured width.
            Rectangle rectText = new Rectangle(pointTextX, 0, (int)sizeText.Width + 5, 16);

            using (StringFormat stringFormat = new StringFormat())
            {
                // NoWrap with ellipsis trimming keeps the caption on one line, ending in "…" when
                // it is too long. HotkeyPrefix.Show underlines the character after an ampersand.
                stringFormat.FormatFlags =
                    StringFormatFlags.NoWrap;

                stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                if (this.RightToLeft == RightToLeft.Yes)
                    stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                if (this.Enabled)
                {
                    using (SolidBrush brush = new SolidBrush(this.ForeColor))
                    {
                        g.DrawString(this.Text, this.Font, brush, rectText, stringFormat);
                    }
                }
                else
                {
                    // Disabled text is drawn with the separator color instead of ForeColor.
                    ControlPaint.DrawStringDisabled(g, Text, this.Font, color, rectText, stringFormat);
                }
            }

        }

        if (this.DesignMode)
        {
            using (var pen = new Pen(StiUX.Separator))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                // In the designer only, a dashed line is drawn I12 above the bottom edge.
                g.DrawLine(pen, rect.X, rect.Bottom - StiScaleUI.I12, rect.Right, rect.Bottom - StiScaleUI.I12);
            }

        }
    }

    /// <summary>
    /// Fills the background with the color of the background fill.
    /// </summary>
    /// <param name="e">Event invoked.</param>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // The surface is cleared with the BackFill color rather than BackColor, so the background
        // follows BackFill even if BackColor was assigned something else.
        e.Graphics.Clear(StiFillHelper.GetColor(this.BackFill));
    }
    #endregion
    public StiGroupLine()
    {
        // The line coordinates depend on the client size, so the whole control is repainted on
        // every resize. AllPaintingInWmPaint and DoubleBuffer make the background clear and the
        // drawing happen in one buffered pass.
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        this.SetStyle(ControlStyles.DoubleBuffer, true);
        this.SetStyle(ControlStyles.Selectable, false);
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

        this.RefreshThemeColors();
    }
}
