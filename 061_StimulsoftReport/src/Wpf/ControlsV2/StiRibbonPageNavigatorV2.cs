/*
 * Builds a Win11-themed content control that exposes two template parts. A new-page button raises
 * NewPageClick when pressed, and a scroll viewer can be scrolled to its right end from code.
 * ButtonNewPageIsEnabled is offered for the template to bind to the button's enabled state.
 */
#region Using
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonPageNavigatorV2 : ContentControl, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// The default is enabled. This class only stores the value; any effect on the button comes
        /// from the template.
        /// </summary>
        public static readonly DependencyProperty ButtonNewPageIsEnabledProperty = DependencyProperty.Register("ButtonNewPageIsEnabled", typeof(bool), typeof(StiRibbonPageNavigatorV2), new PropertyMetadata(true));

        private Button buttonNewPage;
        private ScrollViewer scrollViewer;

        /// <summary>
        /// This value is always Win11, and the constructor uses it when loading the theme.
        /// </summary>
        public StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;
        #endregion

        #region Methods
        public StiRibbonPageNavigatorV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonPageNavigatorV2;
        }

        public void ScrollToRightEnd()
        {
            // Does nothing before a template has supplied PART_ScrollViewer.
            this.scrollViewer?.ScrollToRightEnd();
        }
        #endregion

        #region Properties
        public bool ButtonNewPageIsEnabled
        {
            get
            {
                return (bool)GetValue(ButtonNewPageIsEnabledProperty);
            }
            set
            {
                SetValue(ButtonNewPageIsEnabledProperty, value);
            }
        }
        #endregion

        #region Events
        public event EventHandler NewPageClick;
        #endregion

        #region Methods.override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.scrollViewer = this.GetTemplateChild("PART_ScrollViewer") as ScrollViewer;

            this.buttonNewPage = this.GetTemplateChild("PART_ButtonNewPage") as Button;
            // A template without PART_ButtonNewPage gives no way to raise NewPageClick.
            if (this.buttonNewPage != null)
                this.buttonNewPage.Click += ButtonNewPageClick;
        }
        #endregion

        #region Handlers
        private void ButtonNewPageClick(object sender, RoutedEventArgs e)
        {
            // The click is marked handled so it does not bubble past this control.
            e.Handled = true;
            this.NewPageClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
