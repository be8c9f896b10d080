/*
 * Template-styled control that carries a single text, HeaderText, as a dependency property the
 * control template can bind to; the text is set once through the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiWpfFooterColumnTableView : Control
    {
        public string HeaderText
        {
            get
            {
                return (string)GetValue(HeaderTextProperty);
            }
            set
            {
                SetValue(HeaderTextProperty, value);
            }
        }

        #region Dependency Properties
        /// <summary>
        /// Registered without metadata, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty
            = DependencyProperty.Register("HeaderText", typeof(string), typeof(StiWpfFooterColumnTableView));
        #endregion

        public StiWpfFooterColumnTableView(string text)
        {
            this.HeaderText = text;
        }
    }
}
