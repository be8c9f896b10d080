/*
 * Defines the color-changed event delegate and a contract that lets callers push a new color into
 * a color button and close its popup.
 */
#region Imports
using System;
using System.Windows.Media;
#endregion


namespace Stimulsoft.Report.Wpf.ControlsV2
{
    #region EventHandler        

    public delegate void StiColorChangedEventHandler(object sender, StiColorChangedEventArgs e);
    #endregion

    #region Interface        
    public interface IStiColorButton
    {
        #region Methods
        void SetNewColor(Color color);

        void ClosePopup();
        #endregion
    }
    #endregion
}
