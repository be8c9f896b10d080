/*
 * A TabItem with three group-related dependency properties: ShowGroup, GroupText and Group. The
 * class only stores them and never ties ShowGroup to whether Group or GroupText is set. Outside a
 * designer it loads its theme in Default mode, and GetV2ID reports Ribbon22LeftTabItem.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Вкладка элемента вкладки.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22LeftTabItem : TabItem, IStiWpfV2Control
    {
        #region Properties

        public Visibility ShowGroup
        {
            get
            {
                return (Visibility)GetValue(ShowGroupProperty);
            }
            set
            {
                SetValue(ShowGroupProperty, value);
            }
        }
        /// <summary>
        /// The default is Collapsed rather than Visible. Setting GroupText or Group does not change
        /// it, so callers must set ShowGroup themselves.
        /// </summary>
        public static readonly DependencyProperty ShowGroupProperty = DependencyProperty.Register("ShowGroup", typeof(Visibility), typeof(Ribbon22LeftTabItem), new PropertyMetadata(Visibility.Collapsed));

        public string GroupText
        {
            get
            {
                return (string)GetValue(GroupTextProperty);
            }
            set
            {
                SetValue(GroupTextProperty, value);
            }
        }
        public static readonly DependencyProperty GroupTextProperty = DependencyProperty.Register("GroupText", typeof(string), typeof(Ribbon22LeftTabItem));

        public object Group
        {
            get
            {
                return (object)GetValue(GroupProperty);
            }
            set
            {
                SetValue(GroupProperty, value);
            }
        }
        /// <summary>
        /// Group is typed object and defaults to null; GroupText is a string that also defaults to
        /// null.
        /// </summary>
        public static readonly DependencyProperty GroupProperty = DependencyProperty.Register("Group", typeof(object), typeof(Ribbon22LeftTabItem));
        #endregion

        #region Constructors

        public Ribbon22LeftTabItem()
        {
            // Design-time instances load no theme.
            if (DesignerProperties.GetIsInDesignMode(this))// hangs VS2012 if code excecutes
            {
                return;
            }

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control

        /// <inheritdoc/>
        public new StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.Ribbon22LeftTabItem;
        }
        #endregion
    }
}
