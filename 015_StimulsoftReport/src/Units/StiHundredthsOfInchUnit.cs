namespace Stimulsoft.Report.Units
{
    /// <summary>
    /// Hundredths of an inch: the unit the engine works in.
    /// </summary>
    public class StiHundredthsOfInchUnit : StiUnit
    {
        #region Properties
        public override double Factor => 1d;

        public override string ShortName => "hi";

        public override double RollerStep => 100;
        #endregion
    }
}
