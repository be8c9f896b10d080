/*
 * Horizontal dotted separator. Outside the designer, it loads its Default-mode V2 theme and then
 * stores a tiled ImageBrush made from the CloudWindow dot-separator image in FillSeparator. In
 * design mode FillSeparator stays at its default of null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiHorizontalDotSeparator : Control, IStiWpfV2Control
    {
        #region Properties

        /// <summary>
        /// A Brush property with no default metadata. The constructor gives it a local value.
        /// </summary>
        public static readonly DependencyProperty FillSeparatorProperty =
            DependencyProperty.Register("FillSeparator", typeof(Brush), typeof(StiHorizontalDotSeparator));

        #endregion

        public StiHorizontalDotSeparator()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            var fillSeparator = new ImageBrush(StiReportWpfImages.ToReportWpfBitmapImage(StiReportWpfImages.CloudWindow.DotSeparator()))
            {
                // At scale x1 the image is drawn unscaled. At any other system scale it is
                // stretched with UniformToFill to fill each tile.
                Stretch = StiScale.Id == SystemScaleID.x1 ? Stretch.None : Stretch.UniformToFill,
                TileMode = TileMode.Tile,
                Viewport = new Rect(0, 0, 99, 1),
                ViewportUnits = BrushMappingMode.Absolute,
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top
            };

            // Set after the theme is loaded, as a local value.
            this.SetValue(FillSeparatorProperty, fillSeparator);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiHorizontalDotSeparator;
        }
    }
}
