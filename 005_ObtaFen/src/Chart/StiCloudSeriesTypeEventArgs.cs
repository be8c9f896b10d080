/*
 * Holds a numeric id and a chart area in read-only fields that only the constructor sets.
 */
using Stimulsoft.Report.Chart;

namespace ObtaFen.Chart
{
    public class StiCloudSeriesTypeEventArgs
    {
        #region $Zen$ Fields

        public readonly int Id;

        public readonly StiArea Area;

        #endregion


        #region $Zen$ Constructors

        public StiCloudSeriesTypeEventArgs(int id, StiArea area)
		{
			this.Id = id;
            this.Area = area;
		}

        #endregion
    }
}
