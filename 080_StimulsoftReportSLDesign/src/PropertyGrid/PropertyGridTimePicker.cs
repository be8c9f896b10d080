using System;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The time box of a property grid row: it shows CurrentTime; a typed time (Enter or leaving the box) becomes
    /// CurrentTime and raises CurrentTimeChanged, a text that is no time brings the shown time back.
    /// </summary>
    public class PropertyGridTimePicker : PropertyGridTextBox
    {
        #region Fields
        private TimeSpan currentTime;
        #endregion

        #region Events
        public event EventHandler CurrentTimeChanged;
        #endregion

        #region Properties
        public TimeSpan CurrentTime
        {
            get { return currentTime; }
            set
            {
                currentTime = value;
                this.Text = value.ToString();
            }
        }
        #endregion

        #region Methods
        private void Commit()
        {
            if (!TimeSpan.TryParse(this.Text, out TimeSpan time))
            {
                this.Text = currentTime.ToString();
                return;
            }

            this.CurrentTime = time;
            CurrentTimeChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key != Key.Enter) return;

            e.Handled = true;
            Commit();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            Commit();
        }
        #endregion
    }
}
