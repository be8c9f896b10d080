/*
 * A text box that carries a public IsChanged flag for the property grid to read.
 */
#region Usings
using System.Windows.Controls;
using System.ComponentModel;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridTextBox : TextBox
    {
        #region Fields
        public bool IsChanged;
        #endregion
    }
}
