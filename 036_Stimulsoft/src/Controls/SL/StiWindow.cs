using System.Windows;

namespace Stimulsoft.Controls.SL
{
    /// <summary>The dialog window of the Silverlight controls (Show, Close, DialogResult, Title).</summary>
    public class StiWindow : Window
    {
    }
}
