/*
 * Parameterless callback that produces a WPF ComboBoxItem.
 */
using System.Windows.Controls;

namespace ObtaFen.Helpers {
    internal delegate ComboBoxItem DelegateGetComboBoxItem();
}
