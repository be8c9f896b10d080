/*
 * A ListBoxItem that loads its theme when constructed, holds a string Text dependency property
 * alongside its normal Content, and reports the Ribbon22RecentDocumentGroupListBoxItem control ID
 * through IStiWpfV3Control.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22RecentDocumentGroupListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        /// <summary>
        /// No default is registered, so Text reads as null until assigned.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(Ribbon22RecentDocumentGroupListBoxItem));

        #region Constructors
        public Ribbon22RecentDocumentGroupListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Methods.IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22RecentDocumentGroupListBoxItem;
        }
        #endregion

        #region Properties
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        #endregion
    }
}
