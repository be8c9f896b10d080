/*
 * Exposes the window's modal ShowDialog through IStiDialogWindow and defines a filter for licensed
 * products. A product passes when its ident equals the chosen productIdent, or is Ultimate, and
 * its expiration date is not before productDate.
 */
using System;
using System.Windows;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.Publish
{
	public partial class StiPublishWindow : StiWindow, IStiPublishWindow, IStiDialogCenterWindow, IStiDialogWindow
	{
		bool? IStiDialogWindow.ShowDialog()
		{
			return ((Window)this).ShowDialog();
		}

        private sealed class ProductLicenseFilter
        {
            public StiProductIdent? productIdent;
            public DateTime productDate;
            internal bool IsValid(StiLicenseProduct p)
            {
                StiProductIdent ident = p.Ident;
                StiProductIdent? productIdent2 = this.productIdent;
                // With productIdent null only Ultimate products can match.
                if ((ident == productIdent2.GetValueOrDefault() && productIdent2 != null) || p.Ident == StiProductIdent.Ultimate)
                {
                    // Only the expiration's date part is compared.
                    return p.ExpirationDate.Date >= this.productDate;
                }
                return false;
            }
        }
    }
}
