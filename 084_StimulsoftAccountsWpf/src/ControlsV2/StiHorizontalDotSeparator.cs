/*
 * Draws a horizontal dotted line by tiling a dot image as a brush. The constructor builds the
 * brush once and stores it in FillSeparator for the control's template to paint with. Each tile is
 * 99 by 1 pixels in absolute units, anchored top-left and repeated across the control. At the base
 * system scale the image keeps its native size. At other scales it is scaled uniformly into the
 * tile. In the designer no brush is created, so FillSeparator stays null.
 */
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiHorizontalDotSeparator : Control, IStiAccountV2Control
    {
        public static readonly DependencyProperty FillSeparatorProperty =
            DependencyProperty.Register("FillSeparator", typeof(Brush), typeof(StiHorizontalDotSeparator));

        public StiHorizontalDotSeparator()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);

            var brush = new ImageBrush(StiAccountImages.ToWpfBitmapImage(StiAccountImages.CloudWindow.DotSeparator()))
            {
                Stretch = StiScale.Id == SystemScaleID.x1 ? Stretch.None : Stretch.Uniform,
                TileMode = TileMode.Tile,
                Viewport = new Rect(0, 0, 99, 1),
                ViewportUnits = BrushMappingMode.Absolute,
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top
            };

            this.SetValue(FillSeparatorProperty, brush);
        }

        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.StiHorizontalDotSeparator;
        }
    }
}
