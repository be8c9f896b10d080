/*
 * A CheckBox for the property grid that loads the Win11 theme outside design mode and reports its
 * own control identifier. Both checking and unchecking raise one CheckedChanged event.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
	[System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2CheckBox : CheckBox, IStiWpfV2Control
    {
        #region Events
        /// <summary>
        /// Raised after the base has handled the change, with empty arguments; the handler reads
        /// IsChecked itself.
        /// </summary>
        public event EventHandler CheckedChanged;
        #endregion

        #region Constructor
        public PropertyGridV2CheckBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // ThemeMode is a getter that always returns Win11, so it can be read safely inside the
            // constructor.
            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }
        #endregion

        #region IStiWpfV2Control.override
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2CheckBox;
        }
        #endregion

        #region Properties.Overrides
        public StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;
        #endregion

        #region Methods.Override
        /// <summary>
        /// The indeterminate state is not overridden, so moving to null raises no CheckedChanged.
        /// </summary>
        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
