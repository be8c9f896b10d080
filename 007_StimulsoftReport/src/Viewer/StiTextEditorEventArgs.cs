/*
 * Defines a handler delegate and routed event arguments that carry a single Control, exposed
 * through the read-only TextBox field set once in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Viewer
{
    public delegate void StiTextEditorEventHandler(object sender, StiTextEditorEventArgs e);


    #region class StiTextEditorEventArgs
    public class StiTextEditorEventArgs : RoutedEventArgs
    {
        public readonly Control TextBox;

        public StiTextEditorEventArgs(Control textBox)
        {
            this.TextBox = textBox;
        }
    }
    #endregion
}
