/*
 * A property-grid editor for a math formula's expression. It paints a function icon as the value
 * preview and opens the formula editor dialog modally. After the dialog closes, it returns the
 * formula's LaTeX expression.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Components;

namespace Stimulsoft.Report.Components.Design
{
    public class StiMathFormulaExpressionEditor : UITypeEditor
    {
        #region Methods.static
        public static void PaintExpressionMarker(PaintValueEventArgs e)
        {
            Rectangle rect = e.Bounds;
            Graphics g = e.Graphics;

            StiDrawing.FillRectangle(g, StiUX.ItemBackground, rect);
            // The icon is drawn StiScaleUI.I4 pixels smaller than the data image size, so it fits
            // inside the preview box.
            int width = StiDataImages.ImageWidth - StiScaleUI.I4;
            int height = StiDataImages.ImageHeight - StiScaleUI.I4;

            // This centers the icon; for example, bounds 20 wide at X 0 with an icon 12 wide give
            // left 4.
            int left = rect.X + (rect.Width - width) / 2;
            int top = rect.Y + (rect.Height - height) / 2;

            Rectangle rect2 = new Rectangle(left, top, width, height);
            g.DrawImage(StiDataImages.Get("Function"), rect2);
        }
        #endregion Methods.static

        #region Methods
        public override void PaintValue(PaintValueEventArgs e)
        {
            PaintExpressionMarker(e);
        }

        /// <summary>
        /// Always true, so the grid reserves the preview box and calls PaintValue for every value.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiMathFormula formula = context.Instance as StiMathFormula;
            // An instance that is not a formula keeps the incoming value, and no dialog is shown.
            if (formula == null)
                return value;

            // The undo step is recorded before the dialog opens, even if the edit is later
            // cancelled.
            formula?.Report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Expression"), true);

            using (var form = new StiMathFormulaEditorForm(formula))
            {
                form.ShowDialog();
            }

            // The expression is read back whatever the dialog result, so the grid stores whatever
            // the form left.
            return formula.LaTexExpression;
        }
        #endregion Methods
    }
}
