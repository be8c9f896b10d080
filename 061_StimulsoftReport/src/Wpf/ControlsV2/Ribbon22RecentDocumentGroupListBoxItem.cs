/*
 * A ListBoxItem with one Text dependency property, themed in Default mode outside a designer and
 * reporting the Ribbon22RecentDocumentGroupListBoxItem id.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Группа документов в Open-Save-Recent.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class Ribbon22RecentDocumentGroupListBoxItem : ListBoxItem, IStiWpfV2Control
    {
        #region Properties

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        /// <summary>
        /// Registered without metadata, so the default is null and there is no change callback. The
        /// item keeps ListBoxItem's selection behaviour; nothing here stops a group item from being
        /// selected like any other item.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Ribbon22RecentDocumentGroupListBoxItem));
        #endregion

        #region Constructors

        public Ribbon22RecentDocumentGroupListBoxItem()
        {
            // At design time the constructor returns without a theme.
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
            return StiWpfV2ControlID.Ribbon22RecentDocumentGroupListBoxItem;
        }
        #endregion
    }
}
