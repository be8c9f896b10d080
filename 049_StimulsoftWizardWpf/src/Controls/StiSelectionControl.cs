/*
 * A Button subclass that adds no members and keeps all of Button's behavior.
 */
using System.Windows.Controls;
using System.Windows;

namespace Stimulsoft.Wizard.Wpf.Controls
{
    public class StiSelectionControl : Button
    {
    }
}
