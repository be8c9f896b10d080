/*
 * A page tab button that supports in-place renaming and starting a drag. A double click outside
 * edit mode calls InvokeProcessRename, which puts a text box into TextBoxControl and turns
 * IsEditMode on, and the property callback then focuses the box after a short timer. Enter or lost
 * focus applies the name and raises PageRename if it changed, Escape cancels, and both paths
 * finish through a second timer that leaves edit mode. Pressing and moving the mouse more than 4
 * px, except on code pages or while editing, raises StartDragDropMove.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
// ReSharper disable RedundantAssignment
// ReSharper disable RedundantNameQualifier
#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Ribbon Item
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class RibbonPageButtonV2 : RadioButton, IStiWpfV3Control
    {
        #region Events
        /// <summary>
        /// PageRename fires after Text takes a new non-empty name, and StartDragDropMove fires once
        /// per press when the drag threshold is passed.
        /// </summary>
        public event EventHandler PageRename;
        public event EventHandler StartDragDropMove;
        #endregion

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon",
            typeof(BitmapSource),
            typeof(RibbonPageButtonV2));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text",
            typeof(string),
            typeof(RibbonPageButtonV2), new PropertyMetadata(string.Empty));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Turning this on starts the rename sequence in OnIsEditModeProperty, which uses the text
        /// box that InvokeProcessRename creates.
        /// </summary>
        public static readonly DependencyProperty IsEditModeProperty =
            DependencyProperty.Register("IsEditMode",
            typeof(bool),
            typeof(RibbonPageButtonV2), new PropertyMetadata(false, new PropertyChangedCallback((obj, a) =>
            {
                ((RibbonPageButtonV2)obj).OnIsEditModeProperty(a);
            })));

        /// <summary>
        /// Holds the rename text box while editing and null otherwise.
        /// </summary>
        public static readonly DependencyProperty TextBoxControlProperty =
            DependencyProperty.Register("TextBoxControl",
            typeof(object),
            typeof(RibbonPageButtonV2), new PropertyMetadata(null));

        /// <summary>
        /// Code pages never start a drag.
        /// </summary>
        public bool IsCodePage { set; get; }

        #region Constructor
        public RibbonPageButtonV2() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonPageButtonV2;
        }
        #endregion

        #region Properties
        public BitmapSource Icon
        {
            get { return (BitmapSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public bool IsEditMode
        {
            get { return (bool)GetValue(IsEditModeProperty); }
            set { SetValue(IsEditModeProperty, value); }
        }

        public object TextBoxControl 
        { 
            get { return GetValue(TextBoxControlProperty); } 
            set { SetValue(TextBoxControlProperty, value); }
        }
        #endregion

        #region Methods.Events
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Edit-mode setup in OnIsEditModeProperty is skipped until this part is found.
            this.PART_PanelEditModeTrue = this.GetTemplateChild("PART_PanelEditModeTrue") as ContentPresenter;
        }

        /// <summary>
        /// Outside edit mode a double click is consumed and opens rename; while editing it goes to
        /// the base handler.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            if (!IsEditMode)
            {
                e.Handled = true;
                InvokeProcessRename();
            }
            else
                base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Press position for drag detection; null when no press is pending.
        /// </summary>
        private Point? dragPoint;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (!IsCodePage && !IsEditMode)
                dragPoint = e.GetPosition(this);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);

            dragPoint = null;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            dragPoint = null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!this.IsCodePage && dragPoint != null)
            {
                var pos = e.GetPosition(this);
                // Movement of more than 4 px on either axis starts the drag. Example: a press at
                // (10,10) and a move to (15,11) fires, while a move to (13,13) does not. The point
                // is cleared so the event fires once per press.
                if (Math.Abs(pos.X - dragPoint.Value.X) > 4 || Math.Abs(pos.Y - dragPoint.Value.Y) > 4)
                {
                    e.Handled = true;
                    dragPoint = null;
                    StartDragDropMove?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Rename
        public void InvokeProcessRename()
        {
            // The text box is created once and reused for later renames.
            if (textBoxRename == null)
                textBoxRename = new StiTextBox()
                {
                    TextAlignment = System.Windows.TextAlignment.Center,
                    BorderThickness = new Thickness(0),
                };

            TextBoxControl = textBoxRename;
            IsEditMode = true;
        }

        private void OnIsEditModeProperty(DependencyPropertyChangedEventArgs e)
        {
            // Runs only when edit mode turns on and the template part exists; the box gets the
            // current Text, and focusing waits 100 ms on the dispatcher.
            if ((bool)e.NewValue && this.PART_PanelEditModeTrue != null)
            {
                textBoxRename.Text = this.Text;
                var timer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(100) };
                timer.Tick += TimerShowEditTick;
                timer.Start();
            }
        }

        private ContentPresenter PART_PanelEditModeTrue;
        private TextBox textBoxRename;

        private void TimerShowEditTick(object sender, EventArgs e)
        {
            var timer = (DispatcherTimer)sender;
            // One-shot, because the timer stops itself. The caret moves to the end of the text,
            // and the end-of-edit handlers are attached only now, after focus is given.
            timer.Stop();

            textBoxRename.Focus();

            if (textBoxRename.Text.Length > 0)
                textBoxRename.Select(textBoxRename.Text.Length, 0);

            //Connect events
            textBoxRename.LostKeyboardFocus += PARTLostKeyboardFocus;
            textBoxRename.LostFocus += EditModeLostFocus;
            textBoxRename.PreviewKeyDown += PARTPreviewKeyDown;
        }

        private void PARTPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                EditModeLostFocus(false);
            }
            else if (e.Key == Key.Enter)
            {
                e.Handled = true;
                EditModeLostFocus(true);
            }
        }

        private void PARTLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            e.Handled = true;
            EditModeLostFocus(true);
        }

        private void EditModeLostFocus(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            EditModeLostFocus(true);
        }

        private void EditModeLostFocus(bool isApply)
        {
            // Ignored outside edit mode. The handlers are detached first so later focus or key
            // events from the box do not end the edit again. The result is applied 70 ms later,
            // with the apply flag carried in the timer's Tag.
            if (!IsEditMode)
                return;

            textBoxRename.LostKeyboardFocus -= PARTLostKeyboardFocus;
            textBoxRename.LostFocus -= EditModeLostFocus;
            textBoxRename.PreviewKeyDown -= PARTPreviewKeyDown;

            var timer = new DispatcherTimer() { Tag = isApply, Interval = TimeSpan.FromMilliseconds(70) };
            timer.Tick += TimerApplyNewNameTick;
            timer.Start();
        }

        private void TimerApplyNewNameTick(object sender, EventArgs e)
        {
            var timer = (DispatcherTimer)sender;
            timer.Stop();

            // Only an applied edit with a different, non-empty name changes Text and raises
            // PageRename, so an emptied box keeps the old name.
            if ((bool)timer.Tag)
            {
                if (Text != textBoxRename.Text && textBoxRename.Text.Length > 0)
                {
                    Text = textBoxRename.Text;
                    PageRename?.Invoke(this, EventArgs.Empty);
                }
            }

            // Edit mode ends and TextBoxControl is cleared whether or not the name was applied.
            IsEditMode = false;
            TextBoxControl = null;
        }
        #endregion
    }
}
