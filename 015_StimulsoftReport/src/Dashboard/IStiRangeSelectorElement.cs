/*
 * Contract for a range-selector control that groups data and manages three meters: value, argument
 * and series. Each meter has five members: add from a data cell, add a ready meter, get, remove
 * and create new. The initial range is held as two strings, and the numeric step is held as a
 * string as well, alongside a typed step getter. Snapping, series type and a date-time step
 * complete the settings.
 */
using Stimulsoft.Data.Helpers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard
{
	public interface IStiRangeSelectorElement : IStiControlElement, IStiGroupElement, IStiManuallyEnteredData
	{
        #region Properties
        public string InitialValue { get; set; }

        public string InitialToValue { get; set; }

        public StiRangeSelectorSnapMode SnapMode { get; set; }

        public StiRangeSelectorSeriesType SeriesType { get; set; }

        public string NumericStep { get; set; }

        public StiRangeSelectorDateTimeStep DateTimeStep { get; set; }
        #endregion

        #region Methods

        public void CreateNextMeter(IStiAppDataCell cell);

        /// <summary>
        /// Returns a nullable decimal, so callers must handle a null result before using the step.
        /// </summary>
        public decimal? GetNumericStep();

        public void AddValueMeter(IStiAppDataCell cell);

        public void AddValueMeter(IStiMeter meter);

        public IStiMeter GetValueMeter();

        public void RemoveValueMeter();

        public void CreateNewValueMeter();

        public void AddArgumentMeter(IStiAppDataCell cell);

        public void AddArgumentMeter(IStiMeter meter);

        public IStiMeter GetArgumentMeter();

        public void RemoveArgumentMeter();

        public void CreateNewArgumentMeter();

        public void AddSeriesMeter(IStiAppDataCell cell);

        public void AddSeriesMeter(IStiMeter meter);

        public IStiMeter GetSeriesMeter();

        public void RemoveSeriesMeter();

        public void CreateNewSeriesMeter();
        #endregion
    }
}
