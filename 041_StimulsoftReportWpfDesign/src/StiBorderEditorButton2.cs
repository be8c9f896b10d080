/*
 * A WPF button that runs the normal Button click handling and then shows a message box.
 */
namespace Stimulsoft.Report.WpfDesign
{
    #region Using
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
    #endregion

    public class StiBorderEditorButton2 : Button
    {
        #region OnClick
        protected override void OnClick()
        {
            base.OnClick();
            MessageBox.Show("123");
        }
        #endregion
    }

}
