/*
 * A content control whose expanded state lives in the IsExpanded dependency property. Each
 * effective change of that value runs OnExpandedChanged, which raises the plain CLR
 * ExpandedChanged event. The class also carries internal fields: property and event arrays, target
 * objects, a shell and an IsBuild flag. It declares them but never reads them itself, so other
 * code in the assembly gives them meaning. Unlike the Default-mode controls nearby, its theme is
 * loaded with the Win11 mode taken from its own ThemeMode property.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Раскрывающася область для свойств.
    /// </summary>
    [DesignTimeVisible(false)]
    [TemplateVisualState(Name = "Expanded", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Collapsed", GroupName = "CommonStates")]
    public sealed class PropertyGridV2Expander : ContentControl, IStiWpfV2Control
    {
        #region Properties

        /// <summary>
        /// Заголовок раскрывающейся области.
        /// </summary>
        public string Header
        {
            get
            {
                return (string)GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(PropertyGridV2Expander));

        /// <summary>
        /// True если область раскрыта.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }
        /// <summary>
        /// The default is false. WPF calls OnExpandedChanged only when the effective value changes,
        /// so setting true twice in a row raises ExpandedChanged once.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PropertyGridV2Expander), new PropertyMetadata(false, OnExpandedChanged));

        #endregion
        /// <summary>
        /// These four fields start null and are never touched by this class; they are internal so
        /// that code elsewhere in the assembly can attach build data to an expander.
        /// </summary>
        internal Stimulsoft.Report.PropertyGrid.StiPropertyObject[] BuildProperties = null;
        internal Stimulsoft.Report.PropertyGrid.StiPropertyEventId[] BuildEvents = null;
        internal object[] Objs;
        internal IPropertyGridV2Shell Shell = null;

        #region Methods

        /// <summary>
        /// Starts false, and nothing in this class sets it.
        /// </summary>
        internal bool IsBuild = false;

        #endregion

        #region Constructors

        public PropertyGridV2Expander()
        {
            // Inside a designer the constructor returns before any theme is loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) // hangs VS2012 if code excecutes
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        #endregion

        #region IStiWpfV2Control

        /// <inheritdoc/>
        public new StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2Expander;
        }

        /// <inheritdoc/>
        public StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Win11;
            }
        }

        #endregion

        #region Event

        public event RoutedEventHandler ExpandedChanged;
        public static void OnExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)d;
            // The args carry no RoutedEvent and nothing routes them through the tree; only direct
            // subscribers of ExpandedChanged hear about the change, with the expander as sender.
            expander.ExpandedChanged?.Invoke(expander, new RoutedEventArgs());
        }
        #endregion
    }
}
