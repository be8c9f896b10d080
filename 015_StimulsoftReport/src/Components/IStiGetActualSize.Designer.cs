using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines method, which allows detecting actual size of the component.
	/// It can be different from the expected due to various internal processes.
	/// For example, shrinking or growing to height in accordance with the data.
	/// </summary>
    public interface IStiGetActualSize
    {
        #region Methods
        /// <summary>
        /// Gets actual size of the component.
        /// </summary>
        /// <returns>Actual size of the component.</returns>
		SizeD GetActualSize();
        #endregion
    }
}
