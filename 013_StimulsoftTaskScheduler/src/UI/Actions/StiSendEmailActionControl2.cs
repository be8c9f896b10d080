/*
 * Stores the owning scheduler window, loads the markup, then sets the localized label text and the
 * body editor button's image.
 */
namespace Stimulsoft.TaskScheduler.UI.Actions
{
    partial class StiSendEmailActionControl
    {
        #region Constructors
        public StiSendEmailActionControl(StiSchedulerWindow schedulerWindow)
        {
            this.schedulerWindow = schedulerWindow;
            this.InitializeComponent();
            this.Localize();
            this.DoScaling();
        }
        #endregion
    }
}
