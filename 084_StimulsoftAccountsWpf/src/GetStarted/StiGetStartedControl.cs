using Stimulsoft.Base.Server;
using System;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    /// <summary>
    /// The get-started page that a designer shows in its start screen; the owner handle is the designer's window.
    /// </summary>
    public class StiGetStartedControl : UserControl, IStiGetStartedControl
    {
        private readonly IntPtr intPtrOwner;

        public void Localize()
        {
        }

        public void InitWinFormsMode()
        {
        }

        public void InitWpfMode()
        {
        }

        public StiGetStartedControl(IntPtr intPtrOwner)
        {
            this.intPtrOwner = intPtrOwner;
        }
    }
}
