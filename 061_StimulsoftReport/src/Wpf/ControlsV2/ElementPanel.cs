/*
 * A content control with icon, text, checked-state and close-visibility properties that turns two
 * routed commands into plain .NET events. The static constructor binds CloseCommand and
 * CheckedChangedCommand at class level, and OnCommand routes both. CloseCommand raises Closed.
 * CheckedChangedCommand first copies the template's toggle button state into IsChecked and then
 * raises CheckedChanged. The toggle button is looked up in OnApplyTemplate, so the checked sync
 * depends on the template being applied first. The instance constructor loads the default theme
 * and, on Windows 11, switches to a scaled border, a corner radius of 2 and a scaled bottom
 * HeaderThickness.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Wpf;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class ElementPanel : ContentControl, IStiWpfV2Control
    {
        #region DependencyProperty
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius",
            typeof(CornerRadius),
            typeof(ElementPanel),
            new PropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// The default is a bottom-only thickness of 1; on Windows 11 the constructor replaces that
        /// 1 with the scaled thickness.
        /// </summary>
        public static readonly DependencyProperty HeaderThicknessProperty = DependencyProperty.Register(
            "HeaderThickness",
            typeof(Thickness),
            typeof(ElementPanel),
            new PropertyMetadata(new Thickness(0, 0, 0, 1)));

        /// <summary>
        /// Holds a Visibility value rather than a bool, and defaults to Visible.
        /// </summary>
        public static readonly DependencyProperty ShowCloseProperty = DependencyProperty.Register(
            "ShowClose",
            typeof(Visibility),
            typeof(ElementPanel),
            new FrameworkPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon",
            typeof(object),
            typeof(ElementPanel));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(ElementPanel));

        /// <summary>
        /// Registered without metadata, so it starts false; InvokeCheckedChanged overwrites it from
        /// the template's toggle button.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked",
            typeof(bool),
            typeof(ElementPanel));

        /// <summary>
        /// Defaults to false, and nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty AllowCheckProperty = DependencyProperty.Register(
            "AllowCheck",
            typeof(bool),
            typeof(ElementPanel));
        #endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.ElementPanel;
        }
        #endregion

        #region RoutedCommands
        /// <summary>
        /// Both commands are handled through the class bindings made in the static constructor, and
        /// OnQueryCommand always reports them as executable.
        /// </summary>
        public static readonly RoutedCommand CloseCommand = new RoutedCommand("CloseCommand", typeof(ElementPanel));
        public static readonly RoutedCommand CheckedChangedCommand = new RoutedCommand("CheckedChangedCommand", typeof(ElementPanel));
        #endregion

        #region Template parts
        /// <summary>
        /// The template part named buttonCheck. It is null before OnApplyTemplate runs, and also
        /// when the template has no ToggleButton with that name.
        /// </summary>
        private ToggleButton buttonChecked;
        #endregion

        #region Properties
        public object Icon
        {
            get
            {
                return GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return GetValue(TextProperty) as string;
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public bool IsChecked
        {
            get
            {
                return (bool) GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        public bool AllowCheck
        {
            get
            {
                return (bool) GetValue(AllowCheckProperty);
            }
            set
            {
                SetValue(AllowCheckProperty, value);
            }
        }
        public Visibility ShowClose
        {
            get
            {
                return (Visibility)GetValue(ShowCloseProperty);
            }
            set
            {
                SetValue(ShowCloseProperty, value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Raises Closed with empty arguments; if no handler is attached, nothing happens.
        /// </summary>
        private void InvokeClosed()
        {
            if (Closed != null)
                Closed(this, EventArgs.Empty);
        }

        /// <summary>
        /// IsChecked is set before CheckedChanged fires, so handlers read the new state. A missing
        /// template part and an indeterminate (null) toggle state both give false. For example, a
        /// three-state button sitting at null leaves IsChecked false.
        /// </summary>
        private void InvokeCheckedChanged()
        {
            this.IsChecked = (buttonChecked != null) && buttonChecked.IsChecked.GetValueOrDefault();

            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Handlers
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Read again on every template application, so a replaced template brings in its own
            // toggle button, or null.
            buttonChecked = GetTemplateChild("buttonCheck") as ToggleButton;
        }
        #endregion

        #region Command Handlers
        /// <summary>
        /// The cast holds because these bindings are registered only for ElementPanel. The two
        /// checks are separate ifs, but any one command can match only one of them.
        /// </summary>
        private static void OnCommand(object target, ExecutedRoutedEventArgs args)
        {
            var control = (ElementPanel)target;

            #region Close
            if (args.Command == CloseCommand)
            {
                control.InvokeClosed();
            }
            #endregion

            #region CheckedChanged
            if (args.Command == CheckedChangedCommand)
            {
                control.InvokeCheckedChanged();
            }
            #endregion
        }

        /// <summary>
        /// Both commands are enabled whatever the panel's state.
        /// </summary>
        private static void OnQueryCommand(Object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// Adds a class-wide binding for the given type, so its instances handle the command
        /// without per-instance CommandBindings.
        /// </summary>
        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command, ExecutedRoutedEventHandler executedRoutedEventHandler, CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler));
        }
        #endregion

        #region Events
        public event EventHandler Closed;
        public event EventHandler CheckedChanged;
        #endregion

        /// <summary>
        /// Runs once, before the first ElementPanel is used, so the bindings exist for every
        /// instance.
        /// </summary>
        static ElementPanel()
        {
            #region CommandHandlers
            RegisterCommandHandler(typeof(ElementPanel), CloseCommand, OnCommand, OnQueryCommand);
            RegisterCommandHandler(typeof(ElementPanel), CheckedChangedCommand, OnCommand, OnQueryCommand);
            #endregion
        }

        public ElementPanel()
        {
            // In the designer no theme is loaded and the Windows 11 sizing is skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            // On Windows 11 the border takes the scaled thickness, the corner radius goes from its
            // default 0 to 2, and the header bottom thickness goes from 1 to the scaled value.
            if (StiOSVersion.IsWindows11())
            {
                this.BorderThickness = new Thickness(StiScale.ScaleThickness);
                SetValue(CornerRadiusProperty, new CornerRadius(2));
                SetValue(HeaderThicknessProperty, new Thickness(0, 0, 0, StiScale.ScaleThickness));
            }
        }
    }
}
