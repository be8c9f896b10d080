/*
 * Converts a transparency value on a 0 to 255 scale into a WPF opacity running from 1 down to 0.
 */
namespace Stimulsoft.Report.SL
{
	/// <summary>
	/// The class describes a opacity helper.
	/// </summary>
    public sealed class StiOpacityHelper
    {
        #region Methods
        /// <summary>
        /// Computed as (255 - transparency) / 255, so 0 gives 1, 255 gives 0, and 51 gives 204 /
        /// 255 = 0.8.
        /// </summary>
        public static double OpacityToSLOpacity(int transparency)
        {
            if (transparency == 0)
            {
                return 1;
            }
            if (transparency == 255)
            {
                return 0;
            }

            var zoom = (1.0 / 255);
            return zoom * (255 - transparency);
        }
        #endregion
    }
}
