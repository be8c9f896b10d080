/*
 * Renders a component through the base builder, then fills its Value from the formula's string
 * before returning it.
 */
namespace Stimulsoft.Report.Engine
{
    public class StiMathFormulаV2Builder : StiComponentV2Builder
    {
        #region Methods
        public override Components.StiComponent InternalRender(Components.StiComponent masterComp)
        {
            var comp = base.InternalRender(masterComp);

            var formula = comp as Components.StiMathFormula;
            // The formula string is set on the object that base rendering returned, which is the
            // one passed back to the caller.
            formula.Value = formula.GetFormulaString();

            return formula;
        }
        #endregion
    }
}
