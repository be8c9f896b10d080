namespace Stimulsoft.Report.Units
{
    /// <summary>
    /// Inches: one inch is 100 hundredths of an inch.
    /// </summary>
    public class StiInchesUnit : StiUnit
    {
        #region Properties
        public override double Factor => 100d;

        public override string ShortName => "in";

        public override double RollerStep => 1;
        #endregion
    }
}
