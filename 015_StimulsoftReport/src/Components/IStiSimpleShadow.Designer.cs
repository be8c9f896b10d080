using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Defines the component that supports simple (without darkening at a small offset) shadow.
    /// </summary>
	public interface IStiSimpleShadow
	{
        #region Properties
        StiSimpleShadow Shadow { get; set; }
        #endregion
	}
}
