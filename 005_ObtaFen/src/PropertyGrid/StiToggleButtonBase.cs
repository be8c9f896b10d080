/*
 * A button base that keeps its own checked flag in a field and maps enabled, pressed, pointer and
 * checked conditions onto two visual state groups. Clicks and the Space key flip IsChecked. Unless
 * Lock is set, the setter lets a subclass refuse the change through UpdateButtonGroup; it then
 * raises CheckedChanged and refreshes the visual states. Mouse, enabled and template changes
 * re-run ChangeVisualState so the template shows the current state.
 */
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Pressed")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Disabled")]
    [TemplateVisualState(GroupName = "CheckStates", Name = "Checked")]
    [TemplateVisualState(GroupName = "CheckStates", Name = "Unchecked")]
    public abstract class StiToggleButtonBase : ButtonBase
    {
        #region Fields
        private bool isChecked;

        /// <summary>
        /// When true, the IsChecked setter skips UpdateButtonGroup, so a subclass can force a value
        /// that the group check would otherwise refuse.
        /// </summary>
        protected bool Lock;
        #endregion

        #region Properties
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // Assigning the current value does nothing: no event is raised and the visual
                // state is not touched.
                if (this.isChecked != value)
                {
                    if (!this.Lock && !this.UpdateButtonGroup(value))
                        return;

                    this.isChecked = value;
                    this.OnCheckedChanged();
                    this.ChangeVisualState(true);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returning false cancels the change; this base accepts every change.
        /// </summary>
        protected virtual bool UpdateButtonGroup(bool newValue)
        {
            return true;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // False jumps straight to the state without transitions, since the template has only
            // just been built.
            this.ChangeVisualState(false);
        }

        private void ChangeVisualState(bool state)
        {
            // Disabled wins over everything, then Pressed over MouseOver over Normal. For example,
            // an enabled button that is pressed with the pointer over it goes to Pressed.
            string group = this.IsEnabled ? "Normal" : "Disabled";
            if ((group == "Normal") && this.IsPressed)
            {
                group = "Pressed";
            }
            else if ((group == "Normal") && this.IsMouseOver)
            {
                group = "MouseOver";
            }
            VisualStateManager.GoToState(this, group, state);
            group = this.isChecked ? "Checked" : "Unchecked";
            VisualStateManager.GoToState(this, group, state);
        }

        protected override void OnClick()
        {
            // The flag flips before base.OnClick, so Click handlers already see the new value.
            this.IsChecked = !this.isChecked;
            base.OnClick();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.ChangeVisualState(true);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.ChangeVisualState(true);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            this.ChangeVisualState(true);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            this.ChangeVisualState(true);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Space toggles the flag directly and is marked handled, so here it does not go
            // through OnClick.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                this.IsChecked = !this.IsChecked;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        private void StiToggleButtonBaseIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.ChangeVisualState(true);
        }
        #endregion

        #region Events
        public event StiCheckedChangedEventHandler CheckedChanged;

        protected virtual void OnCheckedChanged()
        {
            // The event args are always null, so handlers must read IsChecked from the sender.
            CheckedChanged?.Invoke(this, null);
        }
        #endregion

        #region Constructor
        public StiToggleButtonBase()
        {
            this.IsEnabledChanged += StiToggleButtonBaseIsEnabledChanged;
        }
        #endregion
    }
}
