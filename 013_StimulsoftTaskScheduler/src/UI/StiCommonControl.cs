/*
 * Edits a task's name, description and trigger type, and swaps in the frequency editor that
 * matches the chosen type. Choosing a type builds a new frequency control and places it in the
 * settings control's presenterFrequency. ApplyData and InitData pass the item on to whatever
 * control that presenter holds, through IStiTriggerFrequencyControl. Validate writes its messages
 * to the scheduler window's error line, and the name handler runs it on every edit with focus
 * changes held back.
 */
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.TaskScheduler.Core;
using Stimulsoft.TaskScheduler.SaveLoad;
using Stimulsoft.TaskScheduler.UI.Frequency;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

namespace Stimulsoft.TaskScheduler.UI
{
    /// <summary>
    /// Interaction logic for StiCommonControl.xaml
    /// </summary>
    public partial class StiCommonControl : UserControl
    {
        #region Fields
        private StiShedulerWindow shedulerWindow;
        private StiSettingsShedulerControl settingsControl;

        private StiOnceFrequencyControl onceFrequencyControl;
        private StiHourlyFrequencyControl hourlyFrequencyControl;
        private StiDailyFrequencyControl dailyFrequencyControl;
        private StiWeeklyFrequencyControl weeklyFrequencyControl;
        private StiMonthlyFrequencyControl monthlyFrequencyControl;

        /// <summary>
        /// True only while the name handler runs Validate, so that typing a name does not pull
        /// focus to the type list when no type is chosen yet.
        /// </summary>
        private bool suppressTypeFocus;
        #endregion

        #region Constructor
        public StiCommonControl(StiShedulerWindow shedulerWindow, StiSettingsShedulerControl settingsControl)
        {
            InitializeComponent();

            this.shedulerWindow = shedulerWindow;
            this.settingsControl = settingsControl;

            Localize();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // Each of the five types listed here has a case in ComboBoxTypeSelectionChanged.
            var items = new[]
            {
                StiQuickTriggerType.Once, StiQuickTriggerType.Hourly, StiQuickTriggerType.Daily,
                StiQuickTriggerType.Weekly, StiQuickTriggerType.Monthly
            };

            this.comboBoxType.Items.Clear();
            foreach (var item in items)
            {
                this.comboBoxType.Items.Add(item);
            }
        }

        internal bool Validate()
        {
            var taskName = textBoxName.Text;
            // Escapes the characters that Path.GetInvalidFileNameChars returns so that they can be
            // placed inside a regex character class.
            var match = System.Text.RegularExpressions.Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));

            if (System.Text.RegularExpressions.Regex.IsMatch(taskName, "[" + match + "]"))
            {
                this.shedulerWindow.error.Text = "Task names may not include any characters which are invalid for file names.";
                this.shedulerWindow.error.Visibility = Visibility.Visible;
                return false;
            }
            // Matches a period followed by zero to three valid characters at the very end of the
            // name. "Report.pdf" and "Report." are rejected, while "Report.html" passes because
            // four characters follow the period.
            if (System.Text.RegularExpressions.Regex.IsMatch(taskName, @"\.[^" + match + "]{0,3}\\z"))
            {
                this.shedulerWindow.error.Text = "Task names ending with a period followed by three or fewer characters cannot be retrieved due to a bug in the native library.";
                this.shedulerWindow.error.Visibility = Visibility.Visible;
                return false;
            }

            // A missing type shows no message; only the focus moves, unless the name handler has
            // suppressed it.
            if (comboBoxType.SelectedItem == null)
            {
                if (!suppressTypeFocus)
                    comboBoxType.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Expects Validate to have passed first: unboxing a null selection throws, and so does
        /// casting presenter content that is not a frequency control.
        /// </summary>
        internal void ApplyData(StiTaskSchedulerItem taskSchedulerItem)
        {
            taskSchedulerItem.Name = this.textBoxName.Text;
            taskSchedulerItem.Description = this.textBoxDescription.Text;
            taskSchedulerItem.TriggerType = (StiQuickTriggerType)this.comboBoxType.SelectedItem;

            ((IStiTriggerFrequencyControl)this.settingsControl.presenterFrequency.Content).ApplyData(taskSchedulerItem);
        }

        /// <summary>
        /// Loads an existing item; the name box is disabled so the name stays as loaded.
        /// </summary>
        internal void InitData(StiTaskSchedulerItem schedulerItem)
        {
            this.textBoxName.IsEnabled = false;
            this.textBoxName.Text = schedulerItem.Name;
            this.textBoxDescription.Text = schedulerItem.Description;
            // When the type differs, setting it here raises the selection change, which builds a
            // fresh frequency control before the next line fills it. If the type is unchanged, the
            // current control is reused.
            this.comboBoxType.SelectedItem = schedulerItem.TriggerType;

            (this.settingsControl.presenterFrequency.Content as IStiTriggerFrequencyControl)?.InitData(schedulerItem);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The error line is cleared on each change; a name failure shows its message again.
        /// </summary>
        private void TextBoxName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.shedulerWindow.error.Visibility = Visibility.Collapsed;
            suppressTypeFocus = true;
            Validate();
            suppressTypeFocus = false;
        }

        /// <summary>
        /// Each change builds a new frequency control, so values entered in the previous one are
        /// lost; the field for that type holds the latest instance. The once control is built
        /// without the settings control, unlike the other four.
        /// </summary>
        private void ComboBoxTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.comboBoxType.SelectedItem == null)
            {
                // Clearing the selection also empties the presenter, so ApplyData must not run in
                // that state.
                this.settingsControl.presenterFrequency.Content = null;
                return;
            }

            switch ((StiQuickTriggerType)this.comboBoxType.SelectedItem)
            {
                case StiQuickTriggerType.Once:
                    {
                        this.onceFrequencyControl = new StiOnceFrequencyControl();
                        this.settingsControl.presenterFrequency.Content = this.onceFrequencyControl;
                        break;
                    }

                case StiQuickTriggerType.Hourly:
                    {
                        this.hourlyFrequencyControl = new StiHourlyFrequencyControl(this.settingsControl);
                        this.settingsControl.presenterFrequency.Content = this.hourlyFrequencyControl;
                        break;
                    }

                case StiQuickTriggerType.Daily:
                    {
                        this.dailyFrequencyControl = new StiDailyFrequencyControl(this.settingsControl);
                        this.settingsControl.presenterFrequency.Content = this.dailyFrequencyControl;
                        break;
                    }

                case StiQuickTriggerType.Weekly:
                    {
                        this.weeklyFrequencyControl = new StiWeeklyFrequencyControl(this.settingsControl);
                        this.settingsControl.presenterFrequency.Content = this.weeklyFrequencyControl;
                        break;
                    }

                case StiQuickTriggerType.Monthly:
                    {
                        this.monthlyFrequencyControl = new StiMonthlyFrequencyControl(this.settingsControl);
                        this.settingsControl.presenterFrequency.Content = this.monthlyFrequencyControl;
                        break;
                    }

                default:
                    {
                        this.settingsControl.presenterFrequency.Content = null;
                        break;
                    }
            }
        }
        #endregion
    }
}
