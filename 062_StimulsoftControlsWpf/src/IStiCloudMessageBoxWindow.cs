/*
 * Defines a read-only MessageBoxResult that implementing windows expose to callers.
 */
#region Using

using System.Windows;

#endregion
	
namespace Stimulsoft.Controls.Wpf
{
    public interface IStiCloudMessageBoxWindow
    {
        #region Properties
        /// <summary>
        /// Get-only here, so implementers decide how it is set.
        /// </summary>
        MessageBoxResult Result { get; }
        #endregion
    }
}
