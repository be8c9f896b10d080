/*
 * A StiButton whose template holds a delete button part named PART_ButtonDelete. A click on that
 * part is marked handled and raised again as ButtonDeleteClick, so users of this button can tell a
 * delete apart from a press of the button itself. The constructor stores a delete image in
 * DeleteIcon for the template to show, and ShowDeleteButton is a Visibility value the template can
 * bind.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiSignatureCacheButton : StiButton
    {
        #region Fields
        public static readonly DependencyProperty DeleteIconProperty =
            DependencyProperty.Register("DeleteIcon", typeof(object), typeof(StiSignatureCacheButton));

        /// <summary>
        /// Registered without metadata, so its default is Visibility.Visible, the enum's zero
        /// value.
        /// </summary>
        public static readonly DependencyProperty ShowDeleteButtonProperty =
            DependencyProperty.Register("ShowDeleteButton", typeof(Visibility), typeof(StiSignatureCacheButton));
        #endregion

        #region Properties
        public Visibility ShowDeleteButton
        {
            get { return (Visibility)GetValue(ShowDeleteButtonProperty); }
            set { SetValue(ShowDeleteButtonProperty, value); }
        }
        #endregion

        #region Methods
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiSignatureCacheButton;
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var buttonDelete = GetTemplateChild("PART_ButtonDelete") as StiButton;
            if (buttonDelete != null)
                buttonDelete.Click += ButtonDelete_Click;
        }
        #endregion

        #region Events
        public event EventHandler ButtonDeleteClick;
        private void InvokeButtonDeleteClick()
        {
            ButtonDeleteClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region EventHandlers
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            // Handled stops the click from bubbling to this button's own Click handlers, so
            // deleting does not also count as pressing the button.
            e.Handled = true;
            InvokeButtonDeleteClick();
        }
        #endregion

        #region Constructors
        public StiSignatureCacheButton()
        {
            // Runs after the base StiButton constructor and, having no early return, also runs in
            // design mode; DeleteIcon has no CLR wrapper, so it is set through SetValue.
            SetValue(DeleteIconProperty, Images.StiReportWpfImages.ToReportWpfImage(Images.StiReportWpfImages.Editor.Delete()));
        }
        #endregion
    }
}
