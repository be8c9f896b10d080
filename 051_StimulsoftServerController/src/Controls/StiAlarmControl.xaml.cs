/*
 * Hosts a data-sending child control and keeps the Save button enabled only while that child
 * reports unsaved changes. The child gets a back reference so it can call UpdateControlState
 * itself.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Server.Controller.Controls
{
    public partial class StiAlarmControl :UserControl
    {
        #region constructors
        public StiAlarmControl()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.dataSendingControl.AlarmControl = this;

            UpdateControlState();
        }
        #endregion

        #region method
        public void UpdateControlState()
        {
            this.buttonSave.IsEnabled = this.dataSendingControl.IsChanged;
        }
        #endregion

        #region event handlers
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // The button is disabled before saving and comes back only when UpdateControlState
            // next sees changes.
            this.buttonSave.IsEnabled = false;
            this.dataSendingControl.Save();
        }
        #endregion

    }
}
