using System.Windows;

namespace Stimulsoft.App.Setup
{
    /// <summary>
    /// The setup's questions, asked over its window.
    /// </summary>
    public static class StiMessageBox
    {
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(owner, text, caption, button, MessageBoxImage.Question);
        }
    }
}
