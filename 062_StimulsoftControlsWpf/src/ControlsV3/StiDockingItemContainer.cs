/*
 * A themed control that shows a header text and arbitrary content in its template. It also keeps a
 * link to the docking panel that holds it, which other code in the assembly can set through an
 * internal field.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDockingItemContainer : Control, IStiWpfV3Control
    {
        /// <summary>
        /// Nothing in this class assigns or reads this field; it stays null until code elsewhere in
        /// the assembly sets it.
        /// </summary>
        internal StiDockingPanel DockingPanel; 

        public StiDockingItemContainer()
        {
           StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDockingItemContainer;
        }

        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        /// <summary>
        /// Control has no Content property of its own, so this dependency property supplies one for
        /// the template to present.
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register("HeaderText", typeof(string), typeof(StiDockingItemContainer));

        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(StiDockingItemContainer));
    }

}
