/*
 * Holds a name and a version string as a plain settable pair.
 */
namespace Stimulsoft.Controls.Wpf.Exceptions
{
    internal class StiInfoItem
    {
        #region Properties
        public string Name { get; set; }
        public string Version { get; set; }
        #endregion
    }
}
