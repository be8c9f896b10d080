/*
 * Warns when a user function's body is a script and the report is evaluated by interpretation.
 * ProcessCheck records the inspected object, ignores anything that isn't a user function, and
 * returns a new check instance for script-mode functions or null otherwise.
 */
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Check
{
    public class StiUserFunctionScriptAtInterpretationCheck : StiUserFunctionCheck
    {
        #region Properties.Override
        public override string ShortMessage => StiLocalizationExt.Get("StiUserFunction", "StiScriptAtInterpretationCheckShort");

        public override string LongMessage => string.Format(StiLocalizationExt.Get("StiUserFunction", "StiScriptAtInterpretationCheckLong"), this.ElementName);

        public override StiCheckStatus Status => StiCheckStatus.Warning;
        #endregion

        #region Methods.Override
        public override object ProcessCheck(StiReport report, object obj)
        {
            this.Element = obj;

            // Interpretation counts as active if the report's calculation mode says so or if the
            // global ForceInterpretationMode option is set.
            if (!(this.Element is StiUserFunction) ||
                (report.CalculationMode != StiCalculationMode.Interpretation && !StiOptions.Engine.ForceInterpretationMode))
                return null;

            var script = (this.Element as StiUserFunction);

            if (script.ScriptMode == StiFunctionScriptMode.Script)
                return new StiUserFunctionScriptAtInterpretationCheck { Element = obj };

            return null;
        }
        #endregion
    }
}
