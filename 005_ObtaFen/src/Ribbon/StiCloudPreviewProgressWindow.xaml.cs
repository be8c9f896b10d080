/*
 * A progress window that keeps the designer locked while it is open and hosts one progress control
 * at a time. Outside design mode, the constructor locks the designer and keeps the returned state,
 * which is handed back on close. A hosted control's Completed raises the bubbling NextStep event
 * so a listener can show the next control, while Cancel closes the window. Handlers are detached
 * from a control once it reports either outcome.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// Interaction logic for StiCloudPreviewProgressWindow.xaml
    /// </summary>
    internal sealed partial class StiCloudPreviewProgressWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiPanelsState windowState;
        private IStiPreviewProgressControl progressControl;

        /// <summary>
        /// Set only by FinishClose, so code reacting to the close can tell a finished run from a
        /// cancel, which closes without setting it.
        /// </summary>
        public bool IsFinish;
        #endregion

        #region Methods
        public void ShowProgressControl(IStiPreviewProgressControl control)
        {
            // Detaching the previous control first keeps a replaced control from still completing
            // or cancelling this window. The new control must not be null, since its events are
            // subscribed at once.
            if (this.progressControl != null)
            {
                this.progressControl.Cancel -= progressControlCancel;
                this.progressControl.Completed -= progressControlCompleted;
            }

            this.progressControl = null;
            this.progressControl = control;
            this.progressControl.Cancel += progressControlCancel;
            this.progressControl.Completed += progressControlCompleted;

            this.windowContent.Content = control;
        }

        public void FinishClose()
        {
            this.IsFinish = true;
            this.Close();
        }


        private void progressControlCompleted(object sender, EventArgs e)
        {
            if (this.progressControl != null)
            {
                this.progressControl.Cancel -= progressControlCancel;
                this.progressControl.Completed -= progressControlCompleted;
            }

            this.InvokeNextStep();
        }

        private void ThisClosed(object sender, EventArgs e)
        {
            this.designerControl.Unlock(this.windowState);
        }

        private void progressControlCancel(object sender, EventArgs e)
        {
            if (this.progressControl != null)
            {
                this.progressControl.Cancel -= progressControlCancel;
                this.progressControl.Completed -= progressControlCompleted;
            }

            this.Close();
        }

        private void InvokeNextStep()
        {
            // The event bubbles from this window, so a handler attached through NextStep can
            // answer by passing the next step's control to ShowProgressControl.
            this.RaiseEvent(new RoutedEventArgs(NextStepEvent));
        }
        #endregion

        #region Events
        public static readonly RoutedEvent NextStepEvent = EventManager.RegisterRoutedEvent("NextStep", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiCloudPreviewProgressWindow));

        public event RoutedEventHandler NextStep
        {
            add { AddHandler(NextStepEvent, value); }
            remove { RemoveHandler(NextStepEvent, value); }
        }
        #endregion

        public StiCloudPreviewProgressWindow(StiDesignerControl designerControl)
        {
            this.InitializeComponent();

            // In design mode no designer is locked and no state is kept.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.windowState = this.designerControl.LockAll();
        }
    }
}
