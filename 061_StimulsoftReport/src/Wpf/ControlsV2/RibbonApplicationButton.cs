/*
 * Ribbon application button built on a menu item that holds the recent-files content and title,
 * plus a title and icon for an options button and an exit button, all as dependency properties.
 * Two routed commands are created once in the static constructor and bound at class level, so
 * every instance handles them without any per-instance setup. Each command handler turns execution
 * into the plain OptionsButtonClick or ExitButtonClick event on the instance. Both commands always
 * report that they can execute.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonApplicationButton : StiMenuItem
    {

        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonApplicationButton;
        #endregion

        /// <summary>
        /// Defaults to null; like every property registered here it is flagged AffectsRender, so
        /// setting a new value invalidates the control's rendering.
        /// </summary>
        public static readonly DependencyProperty RecentFilesContentProperty = DependencyProperty.Register(
            "RecentFilesContent", typeof(object), typeof(RibbonApplicationButton), new FrameworkPropertyMetadata((object)null,
                FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// The title strings default to an empty string rather than null, so a binding shows
        /// nothing until a title is set.
        /// </summary>
        public static readonly DependencyProperty RecentFilesTitleProperty = DependencyProperty.Register(
            "RecentFilesTitle", typeof(string), typeof(RibbonApplicationButton), new FrameworkPropertyMetadata("",
                FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty OptionsButtonTitleProperty = DependencyProperty.Register(
            "OptionsButtonTitle", typeof(string), typeof(RibbonApplicationButton), new FrameworkPropertyMetadata("",
                FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ExitButtonTitleProperty = DependencyProperty.Register(
            "ExitButtonTitle", typeof(string), typeof(RibbonApplicationButton), new FrameworkPropertyMetadata("",
                FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// The icons are typed object, so any content (an image element, a path, a string) can be
        /// supplied; the default is null.
        /// </summary>
        public static readonly DependencyProperty OptionsButtonIconProperty = DependencyProperty.Register(
            "OptionsButtonIcon", typeof(object), typeof(RibbonApplicationButton), new FrameworkPropertyMetadata((object)null,
                FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ExitButtonIconProperty = DependencyProperty.Register(
            "ExitButtonIcon", typeof(object), typeof(RibbonApplicationButton), new FrameworkPropertyMetadata((object)null,
                FrameworkPropertyMetadataOptions.AffectsRender));

        public object RecentFilesContent
        {
            get { return GetValue(RecentFilesContentProperty); }
            set { SetValue(RecentFilesContentProperty, value); }
        }

        public string RecentFilesTitle
        {
            get { return (string)GetValue(RecentFilesTitleProperty); }
            set { SetValue(RecentFilesTitleProperty, value); }
        }

        public string OptionsButtonTitle
        {
            get { return (string)GetValue(OptionsButtonTitleProperty); }
            set { SetValue(OptionsButtonTitleProperty, value); }
        }

        public string ExitButtonTitle
        {
            get { return (string)GetValue(ExitButtonTitleProperty); }
            set { SetValue(ExitButtonTitleProperty, value); }
        }

        /// <summary>
        /// Raised by OnOptionsButtonCommand with this button as sender and EventArgs.Empty; with no
        /// subscriber, executing the command does nothing.
        /// </summary>
        public event EventHandler OptionsButtonClick;

        public object OptionsButtonIcon
        {
            get { return GetValue(OptionsButtonIconProperty); }
            set { SetValue(OptionsButtonIconProperty, value); }
        }

        /// <summary>
        /// Raised by OnExitButtonCommand in the same way as OptionsButtonClick.
        /// </summary>
        public event EventHandler ExitButtonClick;

        public object ExitButtonIcon
        {
            get { return GetValue(ExitButtonIconProperty); }
            set { SetValue(ExitButtonIconProperty, value); }
        }

        /// <summary>
        /// Both commands are assigned only in the static constructor; a button whose Command is one
        /// of these sends its execution to the class bindings below.
        /// </summary>
        public static readonly RoutedCommand OptionsButtonCommand;
        public static readonly RoutedCommand ExitButtonCommand;

        /// <summary>
        /// Runs once before the type is first used. Each command is created before its binding is
        /// registered, because the binding holds that command instance.
        /// </summary>
        static RibbonApplicationButton()
        {
            OptionsButtonCommand = new RoutedCommand("OptionsButtonCommand", typeof(RibbonApplicationButton));

            RegisterCommandHandler(typeof(RibbonApplicationButton), OptionsButtonCommand,
                new ExecutedRoutedEventHandler(OnOptionsButtonCommand),
                new CanExecuteRoutedEventHandler(OnQueryOptionsButtonCommand));

            ExitButtonCommand = new RoutedCommand("ExitButtonCommand", typeof(RibbonApplicationButton));

            RegisterCommandHandler(typeof(RibbonApplicationButton), ExitButtonCommand,
                new ExecutedRoutedEventHandler(OnExitButtonCommand),
                new CanExecuteRoutedEventHandler(OnQueryExitButtonCommand));
        }

        /// <summary>
        /// The class binding is registered on RibbonApplicationButton, so the target is an instance
        /// of that type or a subclass and the cast holds. The event is raised only when the
        /// executed command is the options command.
        /// </summary>
        private static void OnOptionsButtonCommand(object target, ExecutedRoutedEventArgs args)
        {
            var rbutton = (RibbonApplicationButton)target;
            if (args.Command == OptionsButtonCommand)
            {
                if (rbutton.OptionsButtonClick != null)
                {
                    rbutton.OptionsButtonClick(rbutton, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// CanExecute is always true, so anything bound to the options command stays enabled even
        /// with no OptionsButtonClick subscriber.
        /// </summary>
        private static void OnQueryOptionsButtonCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// Mirrors OnOptionsButtonCommand for the exit command, raising ExitButtonClick on the
        /// target button.
        /// </summary>
        private static void OnExitButtonCommand(object target, ExecutedRoutedEventArgs args)
        {
            var rbutton = (RibbonApplicationButton)target;
            if (args.Command == ExitButtonCommand)
            {
                if (rbutton.ExitButtonClick != null)
                {
                    rbutton.ExitButtonClick(rbutton, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Always true, so the exit command is never disabled.
        /// </summary>
        private static void OnQueryExitButtonCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// This hides the inherited member of the same name.
        /// CommandManager.RegisterClassCommandBinding attaches the binding to every instance of
        /// controlType rather than to a single element, and each call adds another binding for the
        /// same type and command.
        /// </summary>
        internal new static void RegisterCommandHandler(Type controlType, RoutedCommand command,
            ExecutedRoutedEventHandler executedRoutedEventHandler,
            CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(command, executedRoutedEventHandler,
                canExecuteRoutedEventHandler));
        }
    }
}
