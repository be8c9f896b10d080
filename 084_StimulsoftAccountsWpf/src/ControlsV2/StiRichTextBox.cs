/*
 * Themed RichTextBox: outside the designer it loads the Default account theme when constructed,
 * and it reports StiRichTextBox as its control ID.
 */
using Stimulsoft.Accounts.Wpf;
using Stimulsoft.Base;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiRichTextBox : RichTextBox, IStiAccountV2Control
    {
        #region IStiAccountV2Control.override

        /// <summary>
        /// Virtual so that derived controls can report their own ID.
        /// </summary>
        public virtual StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.StiRichTextBox;

        #endregion
        #region Methods

        public StiRichTextBox()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }
        #endregion
    }
}
