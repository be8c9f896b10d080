namespace Stimulsoft.Report.Units
{
    /// <summary>
    /// Centimeters: one centimeter is 100 / 2.54 hundredths of an inch.
    /// </summary>
    public class StiCentimetersUnit : StiUnit
    {
        #region Properties
        public override double Factor => 100d / 2.54d;

        public override string ShortName => "cm";

        public override double RollerStep => 1;
        #endregion
    }
}
