/*
 * Declares four empty WPF control subclasses of RadioButton, Button and GroupBox that add no
 * members; the first is hidden from design-time toolboxes.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Wizard.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public sealed class DemoThemeButton : RadioButton
    {

    }

    public class PublishButton : Button
    {
    }

    public class PublishRadioButton : RadioButton
    {
    }

    public class WizardGroupBox : GroupBox
    {
    }
}
