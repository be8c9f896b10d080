/*
 * Subclasses DropDownButton and hides it from designer toolboxes with DesignTimeVisible(false). It
 * adds no state or overrides.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class AccountDropDownButton : DropDownButton 
    {
        public AccountDropDownButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
            }
        }
    }
}
