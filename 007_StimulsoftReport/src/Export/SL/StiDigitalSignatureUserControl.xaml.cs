/*
 * Keeps the digital signature options in a consistent enabled state. The subject name box is
 * usable only while signing is on and the certificate is not taken from the crypto UI. The
 * constructor wires both checkbox CheckedChanged events after the XAML elements are built.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export.SL
{
	/// <summary>
	/// Interaction logic for StiDigitalSignatureUserControl.xaml
	/// </summary>
    [DesignTimeVisible(false)]
    public partial class StiDigitalSignatureUserControl : UserControl
    {
        #region Event Methods

        private void checkBoxGetCertificateFromCryptoUI_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            // An unchecked crypto UI option means the subject name must be typed, so the box is
            // enabled.
            this.textBoxSubjectNameString.IsEnabled = !this.checkBoxGetCertificateFromCryptoUI.IsChecked;
        }

        /// <summary>
        /// Signing off disables both the crypto UI checkbox and the subject box. Signing on with
        /// crypto UI checked leaves the subject box disabled. Signing on with crypto UI unchecked
        /// enables it.
        /// </summary>
        private void checkBoxUseDigitalSignature_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {            
            this.checkBoxGetCertificateFromCryptoUI.IsEnabled = this.checkBoxUseDigitalSignature.IsChecked;            
            var value = !this.checkBoxGetCertificateFromCryptoUI.IsChecked;
            if (!this.checkBoxUseDigitalSignature.IsChecked)
                value = false;   
                                                 
            this.textBoxSubjectNameString.IsEnabled = value;            
        }
        #endregion

        public StiDigitalSignatureUserControl()
		{
            InitializeComponent();            
            this.checkBoxUseDigitalSignature.CheckedChanged += new StiCheckedChangedEventHandler(checkBoxUseDigitalSignature_CheckedChanged);
            this.checkBoxGetCertificateFromCryptoUI.CheckedChanged += new StiCheckedChangedEventHandler(checkBoxGetCertificateFromCryptoUI_CheckedChanged);
		}
	}
}
