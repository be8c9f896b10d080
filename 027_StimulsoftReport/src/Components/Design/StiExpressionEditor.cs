/*
 * Property-grid editor for report expressions. It paints a function icon beside the value and,
 * when the value is opened, picks a modal text editor from the editor's own subtype and the kind
 * of object being edited. PaintValue and GetPaintValueSupported share IsShowExpression, so the
 * icon is drawn under the same condition the grid asks about. EditValue resolves the owning report
 * through GetReport, saves an undo step for the general cases, then dispatches to EditText,
 * EditExpression, EditTextExpression or EditDashboardExpression. Each helper returns the original
 * value when its dialog reports no change, and an StiExpression value is updated in place instead
 * of being replaced.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.PropertyGridInternal;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using System.Windows.Forms.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.Design
{
    public class StiExpressionEditor : UITypeEditor
    {
        #region Properties
        /// <summary>
        /// Если только такой маркер будет на данном свойстве, не показывать.
        /// </summary>
        protected virtual bool AutoExpressionMarker { get; } = false;
        #endregion

        #region Methods
        public static void PaintExpressionMarker(PaintValueEventArgs e)
        {
            // Nothing is drawn for a null value, so the cell keeps the grid's own background.
            if (e.Value == null)
                return;

            var rect = e.Bounds;
            var g = e.Graphics;

            StiDrawing.FillRectangle(g, StiUX.ItemBackground, rect);

            // The icon is shrunk by StiScaleUI.I4 in each dimension and then centered. For
            // example, a reduced icon 12 wide in a 20-wide cell gives x = rect.X + 4.
            int width = StiDataImages.ImageWidth - StiScaleUI.I4;
            int height = StiDataImages.ImageHeight - StiScaleUI.I4;

            int x = rect.X + (rect.Width - width) / 2;
            int y = rect.Y + (rect.Height - height) / 2;

            var bounds = new Rectangle(x, y, width, height);
            g.DrawImage(StiDataImages.Get("Function"), bounds);
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            // Uses the same test as GetPaintValueSupported, so painting happens exactly when the
            // grid was told painting is supported.
            if (IsShowExpression(e.Context))
                PaintExpressionMarker(e);
        }

        /// <summary>
        /// Returns true at once for editors without the auto marker. Otherwise the marker shows
        /// only when the current value, a string or an StiExpression, contains an opening or
        /// closing brace, or when an app expression is registered for this property name. For
        /// example, "Total: {Sum}" shows it, while plain "Total" shows it only if such an
        /// expression is specified.
        /// </summary>
        private bool IsShowExpression(ITypeDescriptorContext context)
        {
            if (!AutoExpressionMarker)
                return true;

            var value = context.PropertyDescriptor.GetValue(context.Instance);

            if (value is string str)
            {
                if (str.Contains("{") || str.Contains("}"))
                    return true;
            }

            if (value is StiExpression exp)
            {
                if (exp.Value.Contains("{") || exp.Value.Contains("}"))
                    return true;
            }

            if (Base.StiAppExpressionHelper.IsExpressionSpecified(context.Instance, context.PropertyDescriptor.Name))
                return true;

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the specified object supports painting a representation of an object's value
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext indicating the context in which the conversion would occur</param>
        /// <returns>Returns true, if support painting a representation of an object's value. Otherwise, false</returns>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return IsShowExpression(context);
        }

        /// <summary>
        /// Gets the editor style used by the EditValue method
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that represents the context in which the property is used</param>
        /// <returns>Editor style</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal only when there is an object being edited. With no context or instance, the
            // base style is used and no dialog is offered, so EditValue can rely on
            // context.Instance.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;
            else
                return base.GetEditStyle(context);
        }

        /// <summary>
        /// Searches the form's whole control tree for a StiDesignerControl and returns null if
        /// there is none.
        /// </summary>
        public StiDesignerControl GetDesigner(Form form)
        {
            return GetAll(form, typeof(StiDesignerControl))
                .FirstOrDefault(c => c is StiDesignerControl) as StiDesignerControl;
        }
        public IEnumerable<Control> GetAll(Control control, System.Type type)
        {
            // Recursively collects descendants first, then the direct children. It keeps only
            // controls whose exact runtime type equals the given type, so subclasses of that type
            // are not matched.
            var controls = control.Controls.Cast<Control>();
            return controls.SelectMany(ctrl => GetAll(ctrl, type)).Concat(controls).Where(c => c.GetType() == type);
        }

        private List<string> GetIdents(object instance)
        {
            // Pivot columns and rows get two extra identifiers, Index and Value, for the text
            // expression dialog; other instances get null.
            if (instance is Base.Meters.IStiPivotColumn || instance is Base.Meters.IStiPivotRow)
            {
                return new List<string>
                {
                    "Index",
                    "Value"
                };
            }
            return null;
        }

        private string[] GetHint(object instance)
        {
            // Pivot columns and rows get one fixed hint with index and value placeholders;
            // everything else gets the standard text tips.
            if (instance is Base.Meters.IStiPivotColumn || instance is Base.Meters.IStiPivotRow)
            {
                return new string[]
                {
                    "https://example.com/{index}/{value}"
                };
            }
            return Base.StiExpressionTipHelper.Get(Base.StiExpressionTip.Text, null);
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information</param>
        /// <param name="provider">A service provider object through which editing services may be obtained</param>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Order matters: the subtype checks run first, so dashboard and text expression
            // editors return before the undo step below is saved.
            object instance = context.Instance;

            StiReport report = this.GetReport(context);         

            if (this is StiDashboardExpressionEditor)
                return this.EditDashboardExpression(report, value);

            if (this is StiTextExpressionEditor)
                return this.EditTextExpression(instance, report, value);

            // Despite its name, isExpression is false for expression-parent components, data
            // parameters and calculated columns. Those go to the plain expression dialog. Other
            // instances go to the text expression dialog for an StiExpression value, or to the
            // plain text editor otherwise.
            bool isExpression = !(instance is IStiExpressionParentComponent || instance is StiDataParameter || instance is StiCalcDataColumn);
            // Saves an undo point before any dialog opens, even if the user then cancels. No step
            // is saved when no report was found.
            report?.Designer.UndoRedoSave(Loc.GetMain("Expression"), true);

            if (!isExpression)
                return this.EditExpression(report, value);

            if (value is StiExpression)
                return this.EditTextExpression(instance, report, value);

            return this.EditText(report, value);
        }

        /// <summary>
        /// Walks from the edited instance to its report through the owning parent, data source or
        /// business object. The order of the type checks decides which path wins when an instance
        /// matches more than one.
        /// </summary>
        private StiReport GetReport(ITypeDescriptorContext context)
        {
            var instance = context.Instance;

            if (instance is IStiSeries)
                return (instance as IStiSeries).Parent?.Report;

            if (instance is StiSeriesInteraction)
                return (instance as StiSeriesInteraction).ParentComponent?.Report;

            if (instance is IStiExpressionParentComponent)
                return (instance as IStiExpressionParentComponent).ParentComponent?.Report;

            if (instance is StiDataParameter)
                return (instance as StiDataParameter).DataSource.Dictionary.Report;

            if (instance is StiCalcDataColumn)
            {
                var calcColumn = (instance as StiCalcDataColumn);

                if (calcColumn.DataSource != null)
                    return calcColumn.DataSource.Dictionary.Report;

                // Reached when the calculated column has no data source, so its report is taken
                // from the business object's dictionary.
                return calcColumn.BusinessObject.Dictionary.Report;
            }

            if (instance is StiInteraction)
                return (instance as StiInteraction).ParentComponent.Report;

            // Fallback for any other instance: checks every open form and takes the designer
            // control of the last form that hosts one. Returns null when no form does.
            return Application.OpenForms.Cast<Form>().ToList().Select(f => this.GetDesigner(f)).LastOrDefault(f => f != null)?.Report;
        }

        private object EditText(StiReport report, object value)
        {            
            // A non-string value becomes null text. If the editor returns false, the original
            // value is returned unchanged.
            var text = value as string;            

            if (Stimulsoft.Report.Design.Editors.StiTextEditor.EditText(report, ref text))
                value = text;

            return value;
        }

        private object EditDashboardExpression(StiReport report, object value)
        {
            var text = value as string;
            if (Stimulsoft.Report.Design.Editors.StiTextEditor.EditDashboardExpression(report, ref text))
                value = text;

            return value;
        }

        private object EditExpression(StiReport report, object value)
        {                                    
            // Accepts either an StiExpression or a plain string. On success an StiExpression is
            // changed in place and the same object is returned, while a string is replaced by the
            // edited text.
            var text = value is StiExpression exp ? exp.Value : value as string;

            var result = Stimulsoft.Report.Design.Editors.StiTextEditor.EditExpression(report, ref text, Base.StiExpressionTip.Expression);

            if (result)
            {
                var expr = value as StiExpression;
                if (expr != null)
                    expr.Value = text;
                else
                    value = text;
            }
            return value;
        }

        private object EditTextExpression(object instance, StiReport report, object value)
        {
            var text = value is StiExpression exp ? exp.Value : value as string;

            // Identifiers and hint depend on the instance: pivot columns and rows get Index and
            // Value, while other instances pass null identifiers and the standard text tips.
            var idents = this.GetIdents(instance);
            var hint = this.GetHint(instance);

            var result = Stimulsoft.Report.Design.Editors.StiTextEditor.EditTextExpression(report, ref text, hint, false, null, idents);

            // Same write-back rule as EditExpression: an StiExpression is mutated, a string is
            // replaced.
            if (result)
            {
                var expr = value as StiExpression;
                if (expr != null)
                    expr.Value = text;
                else
                    value = text;
            }
            return value;
        }
        #endregion
    }    
}
