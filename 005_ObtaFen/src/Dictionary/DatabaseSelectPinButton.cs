/*
 * A WPF button hidden from design-time toolboxes that adds nothing to the base Button's behaviour.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace ObtaFen.Dictionary
{
    [DesignTimeVisible(false)]
    public class DatabaseSelectPinButton : Button
    {
        public DatabaseSelectPinButton()
            : base()
        {
        }
    }
}
