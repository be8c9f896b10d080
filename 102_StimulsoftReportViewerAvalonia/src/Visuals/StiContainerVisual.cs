/*
 * Draws a container or band: its background brush, its border, a collapse or expand marker for
 * bands with collapsing, and the base sort marker. Drawing is skipped when the rounded area is
 * under one unit in either direction. The visual is still registered by the base constructor.
 */
using Avalonia.Controls;
using Avalonia.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Avalonia;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiContainerVisual : StiComponentVisual
    {
        #region Fields
        private StiContainer comp;
        #endregion

        #region Methods
        private void PaintBandInteraction()
        {
            // The band marker appears only in interactive mode, on an engine other than EngineV1,
            // and only for a StiBandInteraction with collapsing enabled.
            if (!comp.Report.Info.ShowInteractive) return;

            if (comp.Report.EngineVersion == StiEngineVersion.EngineV1)
                return;

            var interaction = comp.Interaction as StiBandInteraction;
            if (interaction == null || !interaction.CollapsingEnabled)
                return;

            // The icon reflects whether the band is currently collapsed and sits 3 units in from
            // the top-left corner.
            var image = (StiDataBandV2Builder.IsCollapsed(comp, false)
                ? StiReportViewerImages.ComponentsPainters.Collapsed(StiImageSize.Normal)
                : StiReportViewerImages.ComponentsPainters.Expanded(StiImageSize.Normal)).ToImage();

            image.RenderTransform = new TranslateTransform(3, 3);
            this.Children.Add(image);
        }
        #endregion

        #region Constructors
        public StiContainerVisual(StiPageVisual pageVisual, StiContainer comp)
            : base(pageVisual, comp)
        {
            this.comp = comp;

            this.IsHitTestVisible = false;

            InitSize(comp, StiMargins.Empty);

            if (rectComp.Width < 1 || rectComp.Height < 1)
                return;

            // The brush sets the canvas background. The border and then the icons are added as
            // children in that order, so the icons draw over the border.
            DrawBrush(comp);
            DrawBorder(comp);            
            this.PaintBandInteraction();
            this.PaintInteraction(comp);
        }
        #endregion
    }
}
