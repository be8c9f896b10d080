/*
 * Stands in for a math formula component with a fixed red notice instead of rendering the formula.
 * The constructor sizes the visual without margins, turns off hit testing, skips areas under one
 * unit, enables clipping and then draws the brush, the notice text and the border.
 */
using Avalonia.Media;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiMathFormulaVisual : StiComponentVisual
    {
        #region Fields

        private readonly StiMathFormula comp;

        #endregion

        #region Methods
        private void DrawMathFormula()
        {
            if (this.rectComp.Width < 1) return;

            // The text starts 4 units in from the top-left corner with a fixed 13 font size. Its
            // width matches the component, so overflow ends in a character ellipsis, and the
            // 4-unit offset can push its right end past the clipped bounds.
            var text = new global::Avalonia.Controls.TextBlock()
            {
                RenderTransform = new TranslateTransform(this.rectComp.X + 4, this.rectComp.Y + 4),
                TextAlignment = global::Avalonia.Media.TextAlignment.Left,
                Width = this.rectComp.Width,
                TextTrimming = global::Avalonia.Media.TextTrimming.CharacterEllipsis,
                FontSize = 13,
                Foreground = global::Avalonia.Media.Brushes.Red,
                Text = "MathFormula - not supported"
            };

            Children.Add(text);
        }
        #endregion

        public StiMathFormulaVisual(StiPageVisual pageVisual, StiMathFormula comp) : base(pageVisual, comp)
        {
            this.comp = comp;

            InitSize(comp, StiMargins.Empty);

            IsHitTestVisible = false;

            if (this.rectComp.Width < 1 || this.rectComp.Height < 1) return;

            // Clipping keeps the notice inside the component area.
            ClipToBounds = true;

            DrawBrush(comp);
            DrawMathFormula();
            DrawBorder(comp);
        }
    }
}
