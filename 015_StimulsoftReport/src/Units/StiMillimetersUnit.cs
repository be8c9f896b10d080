namespace Stimulsoft.Report.Units
{
    /// <summary>
    /// Millimeters: one millimeter is 100 / 25.4 hundredths of an inch.
    /// </summary>
    public class StiMillimetersUnit : StiUnit
    {
        #region Properties
        public override double Factor => 100d / 25.4d;

        public override string ShortName => "mm";

        public override double RollerStep => 10;
        #endregion
    }
}
