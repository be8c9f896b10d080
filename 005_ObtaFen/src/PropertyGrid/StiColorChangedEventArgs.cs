#region Usings
using System;
using System.Windows.Media;
#endregion

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Represents data for a ColorChanged event.
    /// </summary>
    public class StiColorChangedEventArgs : EventArgs
    {
        #region Public fields
        /// <summary>
        /// Gets current selected color.
        /// </summary>
        public readonly Color Color;
        #endregion

        #region Constructor
        /// <summary>
        /// Create instance StiColorChangedEventArgs.
        /// </summary>
        /// <param name="color">Current selected color.</param>
        public StiColorChangedEventArgs(Color color)
        {
            // Color is a struct, so the args hold their own copy and later changes to the caller's
            // value do not show here.
            this.Color = color;
        }
        #endregion
    }
}
