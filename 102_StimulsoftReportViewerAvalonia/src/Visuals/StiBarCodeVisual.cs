/*
 * Draws a report barcode component as an Avalonia visual. The constructor sizes the visual from
 * the component, then draws the barcode through a temporary painter and adds the border.
 */
using Avalonia;
using Avalonia.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.BarCodes;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiBarCodeVisual : StiComponentVisual
    {
        private StiBarCode comp;

        private void DrawBarCode()
        {
            StiBarCodeDrawing barcodePainter = new StiBarCodeDrawing(this);
            // The painter is assigned only while Draw runs and reset to null afterwards, so the
            // shared barcode type does not keep this visual's painter.
            comp.BarCodeType.CustomPainter = (IStiBarCodePainter)barcodePainter;
            comp.BarCodeType.Draw(barcodePainter, comp, new global::System.Drawing.RectangleF(0f, 0f, (float)rectComp.Width, (float)rectComp.Height), 1f);
            comp.BarCodeType.CustomPainter = null;
        }

        public StiBarCodeVisual(StiPageVisual pageVisual, StiBarCode comp) : base(pageVisual, comp)
        {
            this.comp = comp;
            this.IsHitTestVisible = false;

            InitSize(comp, StiMargins.Empty);
            // A width or height under one (for example 0.5) returns early, leaving no barcode,
            // border or size handler.
            if (this.rectComp.Width < 1 || this.rectComp.Height < 1) return;

            this.DrawBarCode();
            this.DrawBorder(comp);                       
            this.SizeChanged += new EventHandler<SizeChangedEventArgs>(StiBarCodeVisual_SizeChanged);
        }

        private void StiBarCodeVisual_SizeChanged(object sender, SizeChangedEventArgs e)
        {            
        }
    }
}
