/*
 * Draws a small information icon beside the text of a label, check box or radio button, and
 * attaches a body-only super tooltip to a component. The three drawing helpers follow the same
 * steps: measure the control's text, load the icon resource, and paint it at 12 by 12 pixels just
 * past the measured width. The icon is centred vertically in the Graphics clip bounds.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing.Imaging;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Win.Export.Helpers
{
public static class StiExportFormHelper
{
    public static Image ImageInfo;

    public static void LabelSetInfoImage(Label label, Graphics graphics)
    {
        StringFormat stringFormat = StringFormat.GenericTypographic;
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        // Trailing spaces are measured so that text ending in spaces still pushes the icon right.
        // The resulting width plus a 3-pixel gap becomes the icon's left edge.
        SizeF sizeSize = graphics.MeasureString(label.Text, label.Font, new PointF(0, 0), stringFormat);

        Image infoImage = Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Win", "Stimulsoft.Report.Win.Resources.Information.png");
        // Half the clip height minus 6 centres the 12-pixel icon. For a clip 20 pixels high, the
        // icon spans rows 4 to 16.
        graphics.DrawImage(infoImage, (int)sizeSize.Width + 3, (int)graphics.ClipBounds.Height / 2 - 6, 12, 12);
    }

    public static void CheckBoxSetInfoImage(CheckBox check, Graphics graphics)
    {
        StringFormat stringFormat = StringFormat.GenericTypographic;
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        SizeF sizeSize = graphics.MeasureString(check.Text, check.Font, new PointF(0, 0), stringFormat);

        Image infoImage = Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Win", "Stimulsoft.Report.Win.Resources.Information.png");
        // The check box adds 18 pixels to the text width and lifts the icon one pixel higher than
        // the label version does.
        graphics.DrawImage(infoImage, (int)sizeSize.Width + 18, (int)graphics.ClipBounds.Height / 2 - 7, 12, 12);
    }

    public static void RadioButtonSetInfoImage(RadioButton radioButton, Graphics graphics)
    {
        StringFormat stringFormat = StringFormat.GenericTypographic;
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        SizeF sizeSize = graphics.MeasureString(radioButton.Text, radioButton.Font, new PointF(0, 0), stringFormat);

        Image infoImage = Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Win", "Stimulsoft.Report.Win.Resources.Information.png");
        // The radio button version uses a 20-pixel horizontal offset.
        graphics.DrawImage(infoImage, (int)sizeSize.Width + 20, (int)graphics.ClipBounds.Height / 2 - 6, 12, 12);
    }

    public static void SetToolTipEx(SuperTooltip superToolTip, IComponent item, Graphics g, string body, eTooltipColor color)
    {
        var superTooltipInfo = new SuperTooltipInfo(string.Empty, string.Empty, body, (Image)null, (Image)null, color);
        superTooltipInfo.HeaderVisible = false;
        superTooltipInfo.FooterVisible = true;

        // The body text is measured at a width of 300. That size is padded by 40 pixels across and
        // 8 down to set the tooltip's fixed size.
        var sizeBody = superToolTip.MeasureBodyText(g, body, 300);
        superTooltipInfo.CustomSize = new Size((int)sizeBody.Width + 40, (int)sizeBody.Height + 8);

        superToolTip.SetSuperTooltip(item, superTooltipInfo);
    }
}
}
