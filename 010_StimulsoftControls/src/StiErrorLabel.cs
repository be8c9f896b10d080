/*
 * Shows error text in the theme's error colors, which its ForeColor and BackColor getters read
 * from StiUX on every call while their setters ignore input. Setting CornerRadius, TopMargin or
 * BottomMargin above zero switches to custom background painting. OnPaint then draws a rounded
 * error band inset by the converted margins, and the base background is left transparent. The text
 * is shifted so it centers within that band. Each of the three properties repaints only when its
 * value actually changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls;

[ToolboxItem(false)]
public class StiErrorLabel : Label, IStiVisualThemeControl
{
    #region IStiVisualThemeControl

    /// <summary>
    /// The color getters read StiUX live, so there is no stored color to update here.
    /// </summary>
    public void RefreshThemeColors()
    {
        // NO-OP. Call this method to update control's theme colors when the control has already been created.
    }
    #endregion IStiVisualThemeControl

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color ForeColor
    {
        get
        {
            return StiUX.ErrorForeground;
        }
        set
        {
            // NO-OP
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color BackColor
    {
        get
        {
            return IsBackgroundOwnerDrawn
                ? Color.Transparent
                : StiUX.ErrorBackground;
        }
        set
        {
            // NO-OP
        }
    }

    private float cornerRadius;

    [DefaultValue(0f)]
    public float CornerRadius
    {
        get => cornerRadius;
        set
        {
            if (cornerRadius == value)
                return;

            cornerRadius = value;
            Invalidate();
        }
    }

    private int topMargin;

    [DefaultValue(0)]
    public int TopMargin
    {
        get => topMargin;
        set
        {
            if (topMargin == value)
                return;

            topMargin = value;
            Invalidate();
        }
    }

    private int bottomMargin;

    [DefaultValue(0)]
    public int BottomMargin
    {
        get => bottomMargin;
        set
        {
            if (bottomMargin == value)
                return;

            bottomMargin = value;
            Invalidate();
        }
    }

    /// <summary>
    /// While this is true, BackColor returns Transparent so the base background does not cover the
    /// band drawn in OnPaint.
    /// </summary>
    private bool IsBackgroundOwnerDrawn => CornerRadius > 0f || TopMargin > 0 || BottomMargin > 0;

    protected override void OnPaint(PaintEventArgs e)
    {
        if (IsBackgroundOwnerDrawn)
        {
            // Margins go through StiScaleUI.XXI before use, so the band and the text shift use the
            // converted values rather than the raw property values.
            var top = StiScaleUI.XXI(TopMargin);
            var bottom = StiScaleUI.XXI(BottomMargin);

            // If the margins together reach or exceed Height, the band height is zero or negative
            // and no background is drawn.
            var rect = new Rectangle(0, top, Width, Height - top - bottom);
            if (rect.Height > 0)
                StiButtonHelper.DrawButtonBackground(e.Graphics, rect, StiUX.ErrorBackground, CornerRadius);

            // Moves text by half the margin difference, e.g. top 6 and bottom 2 shift it down 2;
            // integer division makes top 3 and bottom 0 shift by 1.
            var translate = (top - bottom) / 2;
            if (translate != 0)
                e.Graphics.TranslateTransform(0, translate);
        }

        base.OnPaint(e);
    }

    public StiErrorLabel()
    {
        // Without this style a Transparent BackColor is not accepted, so the area outside the
        // rounded band could not show the parent through.
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        // The control keeps the size set by layout instead of fitting its text, so the margins
        // have room inside it.
        AutoSize = false;
    }
}
