/*
 * Contract for a text element that groups data and keeps measure meters. The meters can be listed,
 * added, looked up by data cell, inserted or removed by index, or cleared.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using System.Collections.Generic;

namespace Stimulsoft.Report.Dashboard
{
	public interface IStiTextElement : IStiElement, IStiGroupElement
	{
        #region Properties
        public string Text { get; set; }

        public StiTextSizeMode SizeMode { get; set; }
        #endregion

        #region Methods
        public string GetSimpleText();

        /// <summary>
        /// A property, although it sits in the Methods region, as RightToLeft below does too.
        /// </summary>
        public string Style { get; set; }

        public List<IStiTextMeasureMeter> GetMeasures();

        public void AddMeasure();

        public IStiTextMeasureMeter GetMeasure(IStiAppDataCell cell);

        public void RemoveMeasure(int index);

        public void InsertMeasure(int index, IStiTextMeasureMeter meter);

        public void RemoveAllMeasures();

        public bool RightToLeft { get; set; }
        #endregion
    }
}
